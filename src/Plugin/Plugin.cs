/*
 * Holds the Unity player activity and its application context for the other wrappers, resolved
 * once when the singleton is first created.
 */
using UnityEngine;

namespace Plugin
{
	public class Plugin : Singleton<Plugin>
	{
		/// <summary>
		/// Prefix of every plugin Java class name; for example "Utility.Account" becomes
		/// "com.plugin.Utility.Account".
		/// </summary>
		public static readonly string PAKAGE = "com.plugin.";
		
		private AndroidJavaClass m_activityClass;
		public AndroidJavaClass  ActivityClass
		{
			get
			{
				return m_activityClass;
			}
		}
		
		private AndroidJavaObject m_activityContext;
		public AndroidJavaObject ActivityContext
		{
			get
			{
				return m_activityContext;
			}
		}
		
		private AndroidJavaObject m_applicationContext;
		public AndroidJavaObject ApplicationContext
		{
			get
			{
				return m_applicationContext;
			}
		}
		
		public Plugin()
		{
			Debug.Log("Initialization Plugin");
			m_activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			m_activityContext = m_activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			// The application context is taken from the activity, so the activity must be read
			// first.
			m_applicationContext = m_activityContext.Call<AndroidJavaObject>("getApplicationContext");
		}
	}
}
