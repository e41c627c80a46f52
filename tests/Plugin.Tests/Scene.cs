using System;
using System.IO;
using Plugin;
using UnityEngine;
using Xunit;

// The engine, the device and the SDK stand-ins are static, as in one app: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PluginTests
{
	/// <summary>
	/// Each test starts the app anew: an empty scene, nothing saved, Wi-Fi on, every load filled,
	/// no web-service configuration, and what the app prints caught in Log.
	/// </summary>
	public abstract class Scene : IDisposable
	{
		public const int APP = 5;

		protected readonly StringWriter Log = new StringWriter();
		readonly TextWriter m_console = Console.Out;

		protected Scene()
		{
			Engine.Clear();
			PlayerPrefs.DeleteAll();
			Network("wifi");
			GoogleMobileAds.Api.MobileAds.NoFill = false;
			GoogleMobileAds.Api.MobileAds.LeaveApplicationOnShow = false;
			AdColony.NoFill = false;
			AppLovin.NoFill = false;
			com.plugin.Offerwall.Offerwall.NoFill = false;
			com.plugin.Wrappers.AudienceNetwork.AudienceNetworkWrappers.NoFill = false;
			Advertising.OnNetworkConnected = null;
			Advertising.OnNetworkDisconnected = null;
			Stubs.WebServer.SetPriority(APP, null);
			Console.SetOut(Log);
		}

		public void Dispose()
		{
			Console.SetOut(m_console);
		}

		protected static void Network(string state)
		{
			com.plugin.Utility.Connectivity.SetNetwork(state);
		}

		/// <summary>
		/// The "Advertising" GameObject as a scene holds it: built inactive with WebService,
		/// Advertising and the networks that add puts on it, then activated, and one frame runs
		/// (Start, the first connect); the web service answers with priority a frame later.
		/// </summary>
		protected static Advertising Build(string priority, Action<GameObject> add)
		{
			Stubs.WebServer.SetPriority(APP, priority);
			GameObject go = new GameObject("Advertising");
			go.SetActive(false);
			go.AddComponent<WebService>().ApplicationId = APP;
			Advertising advertising = go.AddComponent<Advertising>();
			add(go);
			go.SetActive(true);
			Engine.Update(Engine.FRAME);
			return advertising;
		}

		protected static AdvertisingAdMobile AdMob(GameObject go)
		{
			AdvertisingAdMobile adMobile = go.AddComponent<AdvertisingAdMobile>();
			adMobile.actived = true;
			adMobile.enabledInterstitial = true;
			adMobile.enabledBanner = true;
			return adMobile;
		}

		protected static AdvertisingAppLovin Lovin(GameObject go)
		{
			AdvertisingAppLovin appLovin = go.AddComponent<AdvertisingAppLovin>();
			appLovin.actived = true;
			appLovin.enabledInterstitial = true;
			appLovin.enabledVideo = true;
			return appLovin;
		}

		protected static AdvertisingAdColony Colony(GameObject go)
		{
			AdvertisingAdColony adColony = go.AddComponent<AdvertisingAdColony>();
			adColony.actived = true;
			return adColony;
		}

		protected static AdvertisingOfferwall Wall(GameObject go)
		{
			AdvertisingOfferwall offerwall = go.AddComponent<AdvertisingOfferwall>();
			offerwall.actived = true;
			offerwall.enabledInterstitial = true;
			return offerwall;
		}

		/// <summary>
		/// A listener that writes down each event as "Type:id" (id -1 for no advertising).
		/// </summary>
		protected static AdvertisingEvent Listener(System.Collections.Generic.List<string> events)
		{
			return new AdvertisingEvent
			{
				CallbackResult = e => events.Add(e.EventType + ":" + (e.Advertising == null ? -1 : e.Advertising.Id))
			};
		}
	}
}
