// Stand-in for the plugin's Java com.plugin.Utility.Account: the device's Google account.
using android.content;

namespace com.plugin.Utility
{
	public class Account
	{
		public static string GoogleAccount = "player@gmail.com";

		public static string getGoogleAccount(Context ctx)
		{
			return GoogleAccount;
		}
	}
}
