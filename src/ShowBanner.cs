/*
 * Once the network is reported connected, configures the ADMOBILE banner unless it is already
 * configured. The banner's callback shows it on each successful fetch if it isn't already showing.
 * Start asks for an interstitial without any event callback.
 */
using Plugin;

using UnityEngine;

public class ShowBanner : MonoBehaviour
{
	AdvertisingEvent EventBanners = new AdvertisingEvent
	{
		CallbackResult = delegate(EventResult e)
		{
			switch (e.EventType)
			{
                case EventTypes.FetchSuccess:
					{
						if (!SingletonDontDestroy<Advertising>.Instance.isShowBanner(Advertising.ADMOBILE))
							SingletonDontDestroy<Advertising>.Instance.ShowBanner(Advertising.ADMOBILE);
						break;
					}
			}
		}
	};

    void Awake()
    {
		Advertising.OnNetworkConnected += () =>
		{
			if (!SingletonDontDestroy<Advertising>.Instance.isConfigurateBanner(Advertising.ADMOBILE))
			{
				if (!SingletonDontDestroy<Advertising>.Instance.ConfigurateBanner(Advertising.ADMOBILE, EventBanners))
					Debug.Log("Error Configurate Banner AdMobile");
            }
        };
    }

 	void Start()
    {
		SingletonDontDestroy<Advertising>.Instance.ShowInterstitialIn(null);
	}
}
