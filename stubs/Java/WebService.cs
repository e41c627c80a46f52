// Stand-in for the plugin's Java com.plugin.WebService.WebService: what every request sends,
// the context, the application id and the user id.
using android.content;

namespace com.plugin.WebService
{
	public class WebService
	{
		static Context s_context;
		static int s_applicationId;
		static int s_userId;

		public static void setContext(Context context) { s_context = context; }
		public static Context getContext() { return s_context; }
		public static int getApplicationId() { return s_applicationId; }
		public static void setApplicationId(int applicationId) { s_applicationId = applicationId; }
		public static int getUserId() { return s_userId; }
		public static void setUserId(int userId) { s_userId = userId; }
	}
}
