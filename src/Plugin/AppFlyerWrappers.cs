/*
 * Forwards an AppsFlyer dev key and the current activity to a static method on the plugin's Java
 * wrapper class, disposing the class handle after the single call.
 */
using UnityEngine;

namespace Plugin
{
	public class AppFlyerWrappers {
		private static readonly string CLASS = Plugin.PAKAGE + "Wrappers.AppsFlyer.AppFlyerWrappers"; 
		public AppFlyerWrappers(){ }
		
		public static void Traking(string devKey)
		{
			Debug.Log("AppFlyerWrappers::Traking()");
			using(AndroidJavaClass jc = new AndroidJavaClass(CLASS))
			{
				jc.CallStatic("Traking", Plugin.Instance.ActivityContext, devKey);
			}
		}
	};
}
