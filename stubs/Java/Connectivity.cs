// Stand-in for the plugin's Java com.plugin.Utility.Connectivity, over the device's network:
// Wi-Fi connected at start; SetNetwork("wifi" | "mobile" | "off") switches it. The device has a
// mobile (type 0) and a Wi-Fi (type 1) network and no other.
using System;
using android.content;
using android.net;

namespace com.plugin.Utility
{
	public class Connectivity
	{
		static NetworkInfo s_active = new NetworkInfo(1, "WIFI", true);

		public static void SetNetwork(string state)
		{
			switch (state)
			{
				case "wifi": s_active = new NetworkInfo(1, "WIFI", true); break;
				case "mobile": s_active = new NetworkInfo(0, "MOBILE", true); break;
				case "off": s_active = null; break;
				default: throw new ArgumentException("network off|wifi|mobile: " + state);
			}
		}

		public static bool isNetworkConnected(Context ctx)
		{
			return s_active != null && s_active.isConnected();
		}

		public static NetworkInfo getActiveNetworkInfo(Context ctx)
		{
			return s_active;
		}

		public static NetworkInfo getNetworkInfo(int type, Context ctx)
		{
			if (s_active != null && s_active.getType() == type)
				return s_active;
			if (type > 1)
				return null;
			return new NetworkInfo(type, type == 1 ? "WIFI" : "MOBILE", false);
		}
	}
}
