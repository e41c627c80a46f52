/*
 * Queries Android connectivity through the plugin's Java Connectivity helper, using the current
 * activity as context. Each call swallows any exception: getNetworkInfo then returns a NetworkInfo
 * holding no Java object, getActiveNetworkInfo returns null, and isNetworkConnected returns false.
 */
using System;
using UnityEngine;

namespace Plugin.Utility
{
	public class Connectivity {
		private static readonly string CLASS = Plugin.PAKAGE + "Utility.Connectivity"; 
		public Connectivity(){ }
		
		/// <summary>
		/// Network type numbers for getNetworkInfo's type argument.
		/// </summary>
		public static readonly int MOBILE = 0;
		public static readonly int WIFI = 1;
		public static readonly int MOBILE_MMS = 2;
		public static readonly int MOBILE_SUPL = 3;
		public static readonly int MOBILE_DUN = 4;
		public static readonly int MOBILE_HIPRI = 5;
		public static readonly int WIMAX = 6;
		public static readonly int BLUETOOTH = 7;
		public static readonly int UMMY = 8;
		public static readonly int ETHERNET = 9;
		public static readonly int NETWORK_PREFERENCE = 1;

		public static NetworkInfo getNetworkInfo(int type)
		{
			// Starts as a wrapper around null, which logs an error, so a failed lookup still
			// returns an object rather than null; its query methods then have no Java object to
			// call.
			NetworkInfo value = new NetworkInfo(null);
			try
			{
				AndroidJavaClass jc = new AndroidJavaClass(CLASS);
				AndroidJavaObject jo_networkInfo = jc.CallStatic<AndroidJavaObject>("getNetworkInfo", type, Plugin.Instance.ActivityContext);
				if(jo_networkInfo != null)
				{
					value = new NetworkInfo(jo_networkInfo);
				}
			}
			catch(Exception)
			{
			}
			return value;
		}
		
		public static NetworkInfo getActiveNetworkInfo()
		{
			// Unlike getNetworkInfo, null is the failure result here, so callers must check for
			// it.
			NetworkInfo value = null;
			try
			{
				AndroidJavaClass jc = new AndroidJavaClass(CLASS);
				AndroidJavaObject jo_networkInfo = jc.CallStatic<AndroidJavaObject>("getActiveNetworkInfo", Plugin.Instance.ActivityContext);
				if(jo_networkInfo != null)
				{
					value = new NetworkInfo(jo_networkInfo);
				}
			}
			catch(Exception)
			{
			}
			return value;
		}
		
		public static bool isNetworkConnected()
		{
			bool value = false;
			try
			{
				AndroidJavaClass jc = new AndroidJavaClass(CLASS);
				value = jc.CallStatic<bool>("isNetworkConnected", Plugin.Instance.ActivityContext);
			}
			catch(Exception)
			{
			}
			return value;
		}
	};
}
