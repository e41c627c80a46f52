/*
 * Gives a MonoBehaviour type one persistent instance: Instance finds an existing component or adds
 * one to a new unsaved GameObject, and Awake claims the slot for the first component or destroys
 * any later duplicate's GameObject.
 */
using UnityEngine;

namespace Plugin
{
	public class SingletonDontDestroy<T> : MonoBehaviour where T : Component
	{
		private static volatile T m_instance = null;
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
							m_instance = FindObjectOfType<T>();
							if (m_instance == null)
							{
								var singleton = new GameObject();
								singleton.hideFlags = HideFlags.DontSave;
								m_instance = singleton.AddComponent<T>();
							}
						}
					}
				}
				
				// Runs on every access, so the instance survives scene loads even when it was
				// found rather than created.
				DontDestroyOnLoad(m_instance);
				return m_instance;
			}
		}
		
		public virtual void Awake(){
			if (m_instance == null)
			{
				lock (syncRoot)
				{
					if (m_instance == null) 
					{ 
						m_instance = this as T;
						DontDestroyOnLoad(this);
					}
				}
			}
			else if (m_instance != this)
			{
				DestroyImmediate(this.gameObject);
			}
		}
	}
}
