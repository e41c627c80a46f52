/*
 * Follows Advertising from activation through Start and network changes: only active networks are
 * initialised, the first connect happens on Start and fetches, and each later change of network
 * raises the connected or disconnected event.
 */
using Plugin;
using UnityEngine;
using Xunit;

namespace PluginTests
{
	public class StartUpTests : Scene
	{
		[Fact]
		public void InitialisesOnAwakeThenFollowsTheNetwork()
		{
			int connected = 0, disconnected = 0;
			Advertising.OnNetworkConnected += () => connected++;
			Advertising.OnNetworkDisconnected += () => disconnected++;
			AdvertisingAdMobile adMobile = null;
			AdvertisingAppLovin appLovin = null;
			Stubs.WebServer.SetPriority(APP, "{\"PRIORIDAD\":[{\"OC\":5}]}");
			GameObject go = new GameObject("Advertising");
			go.SetActive(false);
			go.AddComponent<WebService>().ApplicationId = APP;
			Advertising advertising = go.AddComponent<Advertising>();
			adMobile = AdMob(go);
			adMobile.disabledAutomaticFetchInterstitial = true;
			appLovin = Lovin(go);
			// AppLovin is turned off, so it is not initialised and getAdvertising returns null for
			// it.
			appLovin.actived = false;

			go.SetActive(true);
			Assert.True(adMobile.isInitializer());
			Assert.False(appLovin.isInitializer());
			Assert.Equal(0, connected);

			// Start connects: the networks are fetched, the web service's OC lands.
			Engine.Update(0.3);
			Assert.Equal(1, connected);
			Assert.True(adMobile.isAvailableInterstitial());
			Assert.Equal(5, advertising.frequencyInterstitial);
			Assert.Same(adMobile, advertising.getAdvertising(Advertising.ADMOBILE));
			Assert.Null(advertising.getAdvertising(Advertising.APPLOVIN));

			// Moving from Wi-Fi to mobile data counts as a second connect, not a disconnect.
			Network("mobile");
			Engine.Update(2.5);
			Assert.Equal(2, connected);
			Network("off");
			Engine.Update(2.5);
			Assert.Equal(1, disconnected);
			Network("wifi");
			Engine.Update(2.5);
			// Coming back online is the third connect, and AdMob is still the registered network.
			Assert.Equal(3, connected);
			Assert.Same(adMobile, advertising.getAdvertising(Advertising.ADMOBILE));
		}
	}
}
