// Stand-in for the Audience Network SDK's com.facebook.ads.AdSettings: the test devices; the
// SDK is in test mode while there is one.
using System.Collections.Generic;
using android.content;

namespace com.facebook.ads
{
	public class AdSettings
	{
		static readonly List<string> s_testDevices = new List<string>();

		public static void addTestDevice(string id)
		{
			s_testDevices.Add(id);
		}

		public static void clearTestDevices()
		{
			s_testDevices.Clear();
		}

		public static bool isTestMode(Context ctx)
		{
			return s_testDevices.Count > 0;
		}
	}
}
