/*
 * Tests the tracking networks AppsFlyer and AppNext. The web service's AF2 and AN2 values decide
 * which are turned on. Tracking.IsTracking allows one tracking per build unless forced, and, given
 * values, only an install whose share falls in that range. The range parses the same under a
 * comma-decimal culture, and Advertising.Tracking works only while connected.
 */
using Plugin;
using UnityEngine;
using Xunit;
using AppsFlyerJava = com.plugin.Wrappers.AppsFlyer.AppFlyerWrappers;
using AppNextJava = com.plugin.Wrappers.AppNext.AppNextWrappers;

namespace PluginTests
{
	public class TrackingTests : Scene
	{
		[Fact]
		public void TheWebServiceTurnsOnTheTrackingItNames()
		{
			AdvertisingAppsFlyer appsFlyer = null;
			AdvertisingAppNext appNext = null;
			// The Tracked counters are static and not reset between tests, so the checks compare
			// against these starting values.
			int flyerTracked = AppsFlyerJava.Tracked, nextTracked = AppNextJava.Tracked;
			// AF2 "1" turns AppsFlyer on and AN2 "0" leaves AppNext off.
			Build("{\"PRIORIDAD\":[{\"BV\":3,\"AF2\":\"1\",\"AN2\":\"0\"}]}", go =>
			{
				appsFlyer = go.AddComponent<AdvertisingAppsFlyer>();
				appsFlyer.AppsFlyerDevKey = "dev-key";
				appNext = go.AddComponent<AdvertisingAppNext>();
			});
			Engine.Update(Engine.FRAME);
			Assert.True(appsFlyer.Actived);
			Assert.Equal(flyerTracked + 1, AppsFlyerJava.Tracked);
			Assert.Equal("dev-key", AppsFlyerJava.DevKey);
			Assert.False(appNext.Actived);
			Assert.Equal(nextTracked, AppNextJava.Tracked);

			// The web service hears of it, and its answer is logged.
			Engine.Update(Engine.FRAME);
			int[] tracking = Stubs.WebServer.Trackings[Stubs.WebServer.Trackings.Count - 1];
			Assert.Equal(new[] { APP, WebService.getUserId(), 0 }, tracking);
			Assert.Contains("WebService::RequestAppsFlyerSucces() > {\"result\"", Log.ToString());
		}

		[Fact]
		public void TracksOnceABuildUnlessForcedAndOnlyItsShareOfInstalls()
		{
			GameObject go = new GameObject("Advertising");
			AdvertisingAppNext appNext = go.AddComponent<AdvertisingAppNext>();
			AdvertisingAppsFlyer appsFlyer = go.AddComponent<AdvertisingAppsFlyer>();

			// The second build-2 check for AppNext is false because that build is already tracked,
			// while AppsFlyer's first build-2 check is still true.
			Assert.True(new Tracking { build = 2 }.IsTracking(appNext));
			Assert.False(new Tracking { build = 2 }.IsTracking(appNext));
			Assert.True(new Tracking { build = 2 }.IsTracking(appsFlyer));
			// A lower build is refused unless force is set; a higher build is allowed.
			Assert.False(new Tracking { build = 1 }.IsTracking(appNext));
			Assert.True(new Tracking { build = 1, force = true }.IsTracking(appNext));
			Assert.True(new Tracking { build = 3 }.IsTracking(appNext));

			// The install's share lies in one half or the other, and stays there.
			bool low = new Tracking { build = 10, values = new[] { 0f, 0.5f } }.IsTracking(appNext);
			bool high = new Tracking { build = 11, values = new[] { 0.5f, 1f } }.IsTracking(appNext);
			Assert.NotEqual(low, high);
			Assert.Equal(low, new Tracking { build = 12, values = new[] { 0f, 0.5f } }.IsTracking(appNext));
			Assert.True(new Tracking { build = 13, values = new[] { 0f, 1f } }.IsTracking(appNext));
			Assert.False(new Tracking { build = 14, values = new[] { 1f, 2f } }.IsTracking(appNext));
		}

		[Fact]
		public void TheRangeReadsTheSameInADeviceLanguageWithADecimalComma()
		{
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			// es-ES writes decimals with a comma, so "0.5,1" must still split into 0.5 and 1.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
			try
			{
				// This install's share is 0.75, in the range [0.5, 1).
				PlayerPrefs.SetFloat("Tracking_share", 0.75f);
				int tracked = AppNextJava.Tracked;
				Build("{\"PRIORIDAD\":[{\"AN2\":\"0.5,1\"}]}", go => go.AddComponent<AdvertisingAppNext>());
				Engine.Update(Engine.FRAME);
				Assert.Equal(tracked + 1, AppNextJava.Tracked);
			}
			finally
			{
				System.Globalization.CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void AdvertisingTracksForACallerWhenConnected()
		{
			AdvertisingAppsFlyer appsFlyer = null;
			Advertising advertising = Build(null, go => { AdMob(go); appsFlyer = go.AddComponent<AdvertisingAppsFlyer>(); });
			int tracked = AppsFlyerJava.Tracked;

			advertising.Tracking(new Tracking { force = true }, Advertising.APPSFLYER);
			Assert.True(appsFlyer.Actived);
			Assert.Equal(tracked + 1, AppsFlyerJava.Tracked);

			// Tracking for AdMob adds no AppsFlyer tracking, and offline the AppsFlyer call is
			// dropped, so the count stays one above the start.
			advertising.Tracking(new Tracking { force = true }, Advertising.ADMOBILE);
			Network("off");
			advertising.Tracking(new Tracking { force = true }, Advertising.APPSFLYER);
			Assert.Equal(tracked + 1, AppsFlyerJava.Tracked);
		}
	}
}
