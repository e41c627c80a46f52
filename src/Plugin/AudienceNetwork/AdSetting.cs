/*
 * Static helpers over Audience Network's AdSettings Java class for registering test devices and
 * checking test mode; each call opens a fresh class handle, and isTestMode also needs the Plugin
 * singleton's activity.
 */
using UnityEngine;

namespace Plugin.AudienceNetwork
{
	public class AdSetting {
		private static readonly string CLASS = "com.facebook.ads.AdSettings";
		
		public static void addTestDevice(string id)
		{
			AndroidJavaClass jc = new AndroidJavaClass(CLASS);
			jc.CallStatic("addTestDevice", id);
		}
		
		public static void clearTestDevices()
		{
			AndroidJavaClass jc = new AndroidJavaClass(CLASS);
			jc.CallStatic("clearTestDevices");
		}
		
		public static bool isTestMode()
		{
			AndroidJavaClass jc = new AndroidJavaClass(CLASS);
			return jc.CallStatic<bool>("isTestMode", Plugin.Instance.ActivityContext);
		}
	};
}
