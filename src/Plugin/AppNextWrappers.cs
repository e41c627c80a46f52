/*
 * Calls the static Traking method on the plugin's AppNext Java wrapper with the current activity,
 * disposing the class handle right after.
 */
using UnityEngine;

namespace Plugin
{
	public class AppNextWrappers {
		
		private static readonly string CLASS = Plugin.PAKAGE + "Wrappers.AppNext.AppNextWrappers"; 

		public AppNextWrappers(){ }
		
		public static void Traking()
		{
			Debug.Log("AppNextWrappers::Traking()");
			using(AndroidJavaClass jc = new AndroidJavaClass(CLASS))
			{
				jc.CallStatic("Traking", Plugin.Instance.ActivityContext);
			}
		}
	};
}
