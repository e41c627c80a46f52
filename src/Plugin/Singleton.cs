/*
 * Creates one shared T on first Instance access, with double-checked locking so concurrent first
 * calls still build only one.
 */
using UnityEngine;

namespace Plugin
{
	public class Singleton<T> where T : class, new()
	{
		private static volatile T m_instance;
		private static object syncRoot = new System.Object();
		
		public static T Instance
		{
			get
			{
				if (m_instance == null)
				{
					lock (syncRoot)
					{
						if (m_instance == null)
						{
							m_instance = new T();
						}
					}
				}
				
				return m_instance;
			}
		}
	}
}
