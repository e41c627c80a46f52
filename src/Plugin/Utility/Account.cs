/*
 * Asks the plugin's Java Account helper for the device's Google account string, passing the
 * current activity.
 */
using UnityEngine;

namespace Plugin.Utility
{
	public class Account {
		private static readonly string CLASS = Plugin.PAKAGE + "Utility.Account"; 
		public Account(){ }
		public static string getGoogleAccount()
		{
			AndroidJavaClass jc = new AndroidJavaClass(CLASS);
			return jc.CallStatic<string>("getGoogleAccount", Plugin.Instance.ActivityContext);
		}
	};
}
