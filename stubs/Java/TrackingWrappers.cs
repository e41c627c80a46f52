// Stand-ins for the plugin's Java tracking wrappers of AppsFlyer, AppNext and Supersonic: each
// records that its SDK tracks the install (AppsFlyer with its dev key).
using android.content;

namespace com.plugin.Wrappers.AppsFlyer
{
	public class AppFlyerWrappers
	{
		public static int Tracked;
		public static string DevKey;

		public static void Traking(Context ctx, string devKey)
		{
			Tracked++;
			DevKey = devKey;
		}
	}
}

namespace com.plugin.Wrappers.AppNext
{
	public class AppNextWrappers
	{
		public static int Tracked;

		public static void Traking(Context ctx)
		{
			Tracked++;
		}
	}
}

namespace com.plugin.Wrappers.Supersonic
{
	public class SupersonicWrappers
	{
		public static int Tracked;

		public static void Traking(Context ctx)
		{
			Tracked++;
		}
	}
}
