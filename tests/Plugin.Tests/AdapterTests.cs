using System.Collections.Generic;
using Plugin;
using UnityEngine;
using Xunit;

namespace PluginTests
{
	public class AdapterTests : Scene
	{
		readonly List<string> m_events = new List<string>();

		[Fact]
		public void AdMobileSkipsOrFinishesClosesAndFetchesAgain()
		{
			AdvertisingAdMobile adMobile = null;
			Build(null, go => adMobile = AdMob(go));
			Engine.Update(Engine.FRAME);

			adMobile.ShowInterstitial(Listener(m_events));
			// Two frames are needed: the show closes in the first, and the refetch it sets off
			// answers in the second, so FetchSuccess comes last.
			Engine.Update(0.2);
			Assert.Equal(new[] { "Opened:3", "Skipped:3", "Closed:3", "FetchSuccess:3" }, m_events);

			m_events.Clear();
			// The stub now raises AdLeftApplication between opened and closed, which the adapter
			// reports as Finished instead of Skipped.
			GoogleMobileAds.Api.MobileAds.LeaveApplicationOnShow = true;
			// With automatic fetching off, no FetchSuccess follows the close and the interstitial
			// stays unavailable.
			adMobile.disabledAutomaticFetchInterstitial = true;
			adMobile.ShowInterstitial(null);
			Engine.Update(0.2);
			Assert.Equal(new[] { "Opened:3", "Finished:3", "Closed:3" }, m_events);
			Assert.False(adMobile.isAvailableInterstitial());

			m_events.Clear();
			GoogleMobileAds.Api.MobileAds.NoFill = true;
			// Under NoFill, the show finds nothing loaded and fails before the frame that brings
			// the load's FetchFailed.
			adMobile.FetchInterstitial(null);
			adMobile.ShowInterstitial(null);
			Engine.Update(Engine.FRAME);
			Assert.Equal(new[] { "Failed:3", "FetchFailed:3" }, m_events);
		}

		[Fact]
		public void AdMobileWithInterstitialsOffFailsTheShowAndLoadsNothing()
		{
			AdvertisingAdMobile adMobile = null;
			Build(null, go =>
			{
				adMobile = AdMob(go);
				adMobile.enabledInterstitial = false;
			});
			Assert.False(adMobile.isAvailableInterstitial());
			Assert.False(adMobile.ShowInterstitial(Listener(m_events)));
			adMobile.FetchInterstitial(null);
			Engine.Update(Engine.FRAME);
			Assert.Equal(new[] { "Failed:3" }, m_events);
		}

		[Fact]
		public void AppLovinReadsTheEventStrings()
		{
			AdvertisingAppLovin appLovin = null;
			Build(null, go => appLovin = Lovin(go));
			Engine.Update(Engine.FRAME);

			appLovin.FetchInterstitial(Listener(m_events));
			appLovin.ShowInterstitial(null);
			Engine.Update(Engine.FRAME);
			// CLICKED between display and hide turns Skipped into Finished, and LOADINTERFAILED
			// gives FetchFailed.
			foreach (string ev in new[] { "DISPLAYEDINTER", "CLICKED", "HIDDENINTER", "LOADINTERFAILED" })
				appLovin.onAppLovinEventReceived(ev);
			Assert.Equal(new[] { "FetchSuccess:4", "Opened:4", "Skipped:4", "Closed:4", "Opened:4", "Finished:4", "Closed:4", "FetchFailed:4" }, m_events);

			List<string> video = new List<string>();
			appLovin.ShowVideo(Listener(video));
			// Display, approval and hide arrive in one frame, and the reload answers in the next.
			Engine.Update(0.2);
			Assert.Equal(new[] { "Finished:4", "Closed:4", "FetchSuccess:4" }, video);
			Assert.True(appLovin.isAvailableVideo());

			// Over the reward quota, video stays unavailable.
			video.Clear();
			GameObject.Find("Advertising").SendMessage("onAppLovinEventReceived", "REWARDOVERQUOTA");
			Assert.False(appLovin.isAvailableVideo());
			appLovin.ShowVideo(null);
			// No frame runs between the quota event and the show, so both failures are recorded at
			// once.
			Assert.Equal(new[] { "Failed:4", "Failed:4" }, video);
		}

		[Fact]
		public void AdColonyFollowsItsZone()
		{
			AdvertisingAdColony adColony = null;
			Build(null, go => adColony = Colony(go));
			Engine.Update(Engine.FRAME);

			adColony.FetchVideo(Listener(m_events));
			// Availability for a zone other than its own counts as a failed fetch.
			adColony.OnAdAvailabilityChange(true, "another zone");
			Assert.False(adColony.isAvailableVideo());
			adColony.OnAdAvailabilityChange(true, adColony.AdColonyZoneId);
			adColony.ShowVideo(null);
			Engine.Update(Engine.FRAME);
			// Called by hand with false, a video that did not play gives Failed, then Closed.
			adColony.OnVideoFinished(false);
			Assert.Equal(new[] { "FetchSuccess:7", "FetchFailed:7", "FetchSuccess:7", "Opened:7", "Finished:7", "Closed:7", "Failed:7", "Closed:7" }, m_events);
		}

		[Fact]
		public void AudienceNetworkAndOfferwallOpenCloseAndFetchAgain()
		{
			AdvertisingOfferwall offerwall = null;
			Build("{\"PRIORIDAD\":[{\"FBID\":\"42_7\"}]}", go => { AdMob(go); offerwall = Wall(go); });
			Engine.Update(0.2);
			AdvertisingAudienceNetwork facebook = SingletonDontDestroy<AdvertisingAudienceNetwork>.Instance;

			facebook.ShowInterstitial(Listener(m_events));
			offerwall.ShowInterstitial(Listener(m_events));
			// NoFill is set after both shows are queued, so they close normally and only the
			// refetches fail.
			com.plugin.Wrappers.AudienceNetwork.AudienceNetworkWrappers.NoFill = true;
			com.plugin.Offerwall.Offerwall.NoFill = true;
			Engine.Update(0.2);
			Assert.Equal(new[] { "Opened:1", "Skipped:1", "Closed:1", "Opened:0", "Closed:0", "FetchFailed:1", "FetchFailed:0" }, m_events);
			Assert.False(facebook.isAvailableInterstitial());
			Assert.False(offerwall.isAvailableInterstitial());
		}
	}
}
