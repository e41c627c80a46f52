// Stand-in for the plugin's Java com.plugin.Offerwall.Offerwall: fetch and show answer a frame
// later through the IOfferwallListener methods. NoFill makes fetches and shows fail.
using android.content;
using UnityEngine;

namespace com.plugin.Offerwall
{
	public class Offerwall
	{
		public static bool NoFill;

		readonly AndroidJavaProxy m_listener;
		bool m_available;

		public Offerwall(AndroidJavaProxy listener, Context ctx)
		{
			m_listener = listener;
		}

		public void fetch()
		{
			Engine.Later(() =>
			{
				m_available = !NoFill;
				m_listener.Invoke(m_available ? "onFetchSuccess" : "onFetchFailed", new object[0]);
			});
		}

		public bool isAvailable()
		{
			return m_available;
		}

		public void show()
		{
			bool shown = m_available && !NoFill;
			m_available = false;
			Engine.Later(() =>
			{
				if (!shown)
				{
					m_listener.Invoke("onFailed", new object[0]);
					return;
				}
				m_listener.Invoke("onOpened", new object[0]);
				m_listener.Invoke("onClosed", new object[0]);
			});
		}
	}
}
