/*
 * Drives the Advertising singleton from public methods, one per network and ad kind, and most of
 * them share one event object that only logs results. Awake registers banner setup for when the
 * network connects. ShowOrHideBannerAdMobile then toggles that banner once it is configured.
 * Methods that pass null get no event callbacks.
 */
using UnityEngine;

using Plugin;

public class Test : MonoBehaviour
{
	/// <summary>
	/// Shared by every show method that passes a callback; each case logs the event type with the
	/// advertising id, padded so the ids line up.
	/// </summary>
	AdvertisingEvent EventInterstitinal = new AdvertisingEvent
	{
		CallbackResult = delegate(EventResult e)
		{
			switch (e.EventType)
			{
				case EventTypes.FetchFailed:
					{
						Debug.Log("EventTypes.FetchFailed   id(" + e.Advertising.Id + ")");
						break;
					}
				case EventTypes.FetchSuccess:
					{
						Debug.Log("EventTypes.FetchSuccess  id(" + e.Advertising.Id + ")");
						break;
					}
				case EventTypes.Failed:
					{
						Debug.Log("EventTypes.Failed        id(" + e.Advertising.Id + ")");
						break;
					}
				case EventTypes.Opened:
					{
						Debug.Log("EventTypes.Opened        id(" + e.Advertising.Id + ")");
                        break;
                    }
				case EventTypes.Skipped:
					{
						Debug.Log("EventTypes.Skipped       id(" + e.Advertising.Id + ")");
						break;
					}
                case EventTypes.Finished:
					{
						Debug.Log("EventTypes.Finished      id(" + e.Advertising.Id + ")");
						break;
					}
                case EventTypes.Closed:
					{
						Debug.Log("EventTypes.Closed        id(" + e.Advertising.Id + ")");
						break;
					}
            }
        }
    };

    /// <summary>
    /// Same logging as EventInterstitinal but with no Skipped case, so a Skipped banner event logs
    /// nothing.
    /// </summary>
    AdvertisingEvent EventBanners = new AdvertisingEvent
    {
        CallbackResult = delegate (EventResult e)
        {
            switch (e.EventType)
            {
                case EventTypes.FetchFailed:
                    {
                        Debug.Log("EventTypes.FetchFailed   id(" + e.Advertising.Id + ")");
                        break;
                    }
                case EventTypes.FetchSuccess:
                    {
                        Debug.Log("EventTypes.FetchSuccess  id(" + e.Advertising.Id + ")");
                        break;
                    }
                case EventTypes.Failed:
                    {
                        Debug.Log("EventTypes.Failed        id(" + e.Advertising.Id + ")");
                        break;
                    }
                case EventTypes.Opened:
                    {
                        Debug.Log("EventTypes.Opened        id(" + e.Advertising.Id + ")");
                        break;
                    }
                case EventTypes.Finished:
                    {
                        Debug.Log("EventTypes.Finished      id(" + e.Advertising.Id + ")");
                        break;
                    }
                case EventTypes.Closed:
                    {
                        Debug.Log("EventTypes.Closed        id(" + e.Advertising.Id + ")");
                        break;
                    }
            }
        }
    };

	void Awake()
    {
        // Registers the connection handler here, so it is in place before Start runs.
        InitializateBanners();
    }

	/// <summary>
	/// Empty; all setup happens in Awake.
	/// </summary>
	void Start()
	{
    }

    public void ShowInterestinal()
	{
        // Names no network, unlike the calls below that each pass an Advertising id.
        SingletonDontDestroy<Advertising>.Instance.ShowInterstitialPriority(EventInterstitinal);
	}

	public void ShowInterestinalAdModile()
	{
        // Each named-network call passes an Advertising id constant together with the shared
        // logging callback.
        SingletonDontDestroy<Advertising>.Instance.ShowInterstitial(EventInterstitinal, Advertising.ADMOBILE);
    }

    public void ShowInterestinalHeyzap()
    {
        SingletonDontDestroy<Advertising>.Instance.ShowInterstitial(EventInterstitinal, Advertising.HEYZAP);
    }

    public void ShowVideoHeyzap()
    {
        // Heyzap, AdColony, AppLovin and Pollfish are requested through ShowVideo rather than
        // ShowInterstitial.
        SingletonDontDestroy<Advertising>.Instance.ShowVideo(EventInterstitinal, Advertising.HEYZAP);
    }

    public void ShowVideoAdColony()
    {
        SingletonDontDestroy<Advertising>.Instance.ShowVideo(EventInterstitinal, Advertising.ADCOLONY);
    }


    public void ShowInterestinalUntityAds()
    {
        SingletonDontDestroy<Advertising>.Instance.ShowInterstitial(EventInterstitinal, Advertising.UNITYADS);
    }

    public void ShowInterestinalAppLovin()
    {
        SingletonDontDestroy<Advertising>.Instance.ShowInterstitial(EventInterstitinal, Advertising.APPLOVIN);
    }

    public void ShowVideoAppLovin()
    {
        SingletonDontDestroy<Advertising>.Instance.ShowVideo(EventInterstitinal, Advertising.APPLOVIN);
    }

    public void ShowInterestinalStartApp()
    {
        SingletonDontDestroy<Advertising>.Instance.ShowInterstitial(EventInterstitinal, Advertising.STARTAPP);
    }

    public void ShowInterestinalFacebook()
    {
        SingletonDontDestroy<Advertising>.Instance.ShowInterstitial(EventInterstitinal, Advertising.FACEBOOK);
    }

    public void ShowInterestinalVungle()
    {
        // Despite the method name, Vungle is requested through ShowVideo.
        SingletonDontDestroy<Advertising>.Instance.ShowVideo(EventInterstitinal, Advertising.VUNGLE);
    }

    public void ShowVideoPollfish()
    {
        SingletonDontDestroy<Advertising>.Instance.ShowVideo(EventInterstitinal, Advertising.POLLFISH);
    }

    public void ShowOfferwall()
    {
        // The offerwall is requested through ShowInterstitial with the OFFERWALL id, so its events
        // arrive in EventInterstitinal.
        SingletonDontDestroy<Advertising>.Instance.ShowInterstitial(EventInterstitinal, Advertising.OFFERWALL);
    }


    public void ShowInterstitalAndQuit()
    {
        // Passes null, so no event callback is attached.
        SingletonDontDestroy<Advertising>.Instance.ShowInterstitialOutAndQuit(null);
    }

    public void ShowVideo()
	{
        // Also passes null; no events are reported back here.
        SingletonDontDestroy<Advertising>.Instance.ShowVideoPriority(null);
	}




    protected void InitializateBanners()
    {
        // Unlike ShowBanner, configures without first checking isConfigurateBanner, so each run of
        // this handler calls ConfigurateBanner again and logs when it returns false.
        Advertising.OnNetworkConnected += () =>
        {
            if (!SingletonDontDestroy<Advertising>.Instance.ConfigurateBanner(Advertising.ADMOBILE, EventBanners))
            {
                Debug.Log("Error ConfigurateBanner AdMobile");
            }
        };
    }

    public void ShowOrHideBannerAdMobile()
    {
        // Does nothing until the banner is configured; after that each call flips it between shown
        // and hidden.
        if (SingletonDontDestroy<Advertising>.Instance.isConfigurateBanner(Advertising.ADMOBILE))
        {
            if (SingletonDontDestroy<Advertising>.Instance.isShowBanner(Advertising.ADMOBILE))
                SingletonDontDestroy<Advertising>.Instance.HideBanner(Advertising.ADMOBILE);
            else
                SingletonDontDestroy<Advertising>.Instance.ShowBanner(Advertising.ADMOBILE);
        }
    }
}
