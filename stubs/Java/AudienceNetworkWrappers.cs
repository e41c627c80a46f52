// Stand-in for the plugin's Java com.plugin.Wrappers.AudienceNetwork.AudienceNetworkWrappers: one
// interstitial that loads and shows a frame later, answering through the InterstitialAdListener
// methods. NoFill makes loads fail with a no-fill AdError.
using android.content;
using com.facebook.ads;
using UnityEngine;

namespace com.plugin.Wrappers.AudienceNetwork
{
	public class AudienceNetworkWrappers
	{
		public static bool NoFill;

		readonly AndroidJavaProxy m_listener;
		bool m_loaded;
		bool m_destroyed;

		public AudienceNetworkWrappers(string placementId, AndroidJavaProxy listener, Context ctx)
		{
			m_listener = listener;
		}

		public void LoadInterstitiaAd()
		{
			Engine.Later(() =>
			{
				if (m_destroyed)
					return;
				m_loaded = !NoFill;
				if (m_loaded)
					m_listener.Invoke("onAdLoaded", new object[] { this });
				else
					m_listener.Invoke("onError", new object[] { this, new AdError(1001, "No fill") });
			});
		}

		public bool ShowInterstitiaAd()
		{
			if (!m_loaded)
				return false;
			m_loaded = false;
			Engine.Later(() =>
			{
				m_listener.Invoke("onInterstitialDisplayed", new object[] { this });
				m_listener.Invoke("onInterstitialDismissed", new object[] { this });
			});
			return true;
		}

		public bool isAdLoaded()
		{
			return m_loaded;
		}

		public void DestroyInterstitiaAd()
		{
			m_loaded = false;
			m_destroyed = true;
		}
	}
}
