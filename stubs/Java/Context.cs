// Stand-in for android.content.Context: the activity, or the application it belongs to.
namespace android.content
{
	public class Context
	{
		readonly Context m_application;

		public Context(Context application)
		{
			m_application = application;
		}

		public Context getApplicationContext()
		{
			return m_application ?? this;
		}
	}
}
