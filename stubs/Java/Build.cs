// Stand-in for android.os.Build: the device's Android version.
namespace android.os
{
	public class Build
	{
		public class VERSION
		{
			public static int SDK_INT = 23;
		}
	}
}
