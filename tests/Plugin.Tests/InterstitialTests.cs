/*
 * Tests interstitials through Advertising, mostly with AdMob (id 3) and AppLovin (id 4) and
 * sometimes the offerwall. ShowInterstitialPriority counts calls against frequencyInterstitial and
 * walks a priority list from the static offset CurrentPriorityInterstitial when rotation is on. It
 * fetches networks that have nothing loaded, moves past a failed show, and reports "Failed:-1"
 * when none shows. Other tests cover the In and Out lists, quitting after an Out show, cancelling
 * a waiting show, and showing or fetching one network by id, including unsupported ids and being
 * offline.
 */
using System.Collections.Generic;
using Plugin;
using UnityEngine;
using Xunit;

namespace PluginTests
{
	public class InterstitialTests : Scene
	{
		readonly List<string> m_events = new List<string>();

		[Fact]
		public void PriorityShowsEveryNthCallRotatingFromTheSavedOffset()
		{
			Advertising advertising = Build(null, go => { AdMob(go); Lovin(go); });
			advertising.frequencyInterstitial = 2;
			advertising.priorityInterstital = new[] { Advertising.ADMOBILE, Advertising.APPLOVIN };
			// Frequency 2 makes the first call show nothing and the second show an ad.
			Engine.Update(Engine.FRAME);

			advertising.ShowInterstitialPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Empty(m_events);

			advertising.ShowInterstitialPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Equal(new[] { "Opened:3", "Skipped:3", "Closed:3" }, m_events);
			// AdMob at offset 0 showed, so the offset moves to 1 and the next show starts at
			// AppLovin.
			Assert.Equal(1, Advertising.CurrentPriorityInterstitial);

			m_events.Clear();
			advertising.ShowInterstitialPriority(Listener(m_events));
			// Two calls again meet frequency 2; AppLovin shows and the offset wraps from 1 back to
			// 0 on this two-entry list.
			advertising.ShowInterstitialPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Equal(new[] { "Opened:4", "Skipped:4", "Closed:4" }, m_events);
			Assert.Equal(0, Advertising.CurrentPriorityInterstitial);
		}

		[Fact]
		public void PriorityFetchesTheUnavailableMovesOnAfterFailedAndFailsWhenNoneShows()
		{
			// AppLovin fails its first load here, so it is the one with nothing loaded when the
			// show runs.
			AppLovin.NoFill = true;
			Advertising advertising = Build(null, go => { AdMob(go); Lovin(go); Wall(go); });
			advertising.frequencyInterstitial = 1;
			advertising.enableRotationInterstitial = false;
			advertising.priorityInterstital = new[] { Advertising.APPLOVIN, Advertising.OFFERWALL, Advertising.ADMOBILE };
			Engine.Update(Engine.FRAME);
			Assert.True(advertising.isAvailableInterstitial(Advertising.OFFERWALL));
			Assert.False(advertising.isAvailableInterstitial(Advertising.APPLOVIN));

			// AppLovin is asked to fetch and skipped; the offerwall fails to show; AdMob shows.
			AppLovin.NoFill = false;
			com.plugin.Offerwall.Offerwall.NoFill = true;
			advertising.ShowInterstitialPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Equal(new[] { "Opened:3", "Skipped:3", "Closed:3" }, m_events);
			// The fetch AppLovin got during the show has finished by now.
			Assert.True(advertising.isAvailableInterstitial(Advertising.APPLOVIN));

			m_events.Clear();
			// Id 2 is not supported here, so nothing can show and the listener gets one failure
			// with no network (-1).
			advertising.priorityInterstital = new[] { Advertising.HEYZAP };
			advertising.ShowInterstitialPriority(Listener(m_events));
			Engine.Update(Engine.FRAME);
			Assert.Equal(new[] { "Failed:-1" }, m_events);
		}

		[Fact]
		public void AShowEndsWhenItsAdClosesSoALaterFailureShowsNoOtherAd()
		{
			Advertising advertising = Build(null, go => { AdMob(go); Lovin(go); Wall(go); });
			advertising.frequencyInterstitial = 1;
			advertising.enableRotationInterstitial = false;
			advertising.priorityInterstital = new[] { Advertising.ADMOBILE, Advertising.APPLOVIN };
			Engine.Update(Engine.FRAME);

			advertising.ShowInterstitialPriority(Listener(m_events));
			Engine.Update(Engine.FRAME);
			// AdMob has closed and is loading again, so a show by id fails.
			advertising.ShowInterstitial(null, Advertising.ADMOBILE);
			// The events below hold no AppLovin entry, so this failure did not restart the
			// finished show.
			Engine.Update(0.3);

			// The next show moves on from the failing offerwall as before.
			com.plugin.Offerwall.Offerwall.NoFill = true;
			advertising.priorityInterstital = new[] { Advertising.OFFERWALL, Advertising.ADMOBILE };
			advertising.ShowInterstitialPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Equal(new[] { "Opened:3", "Skipped:3", "Closed:3", "Opened:3", "Skipped:3", "Closed:3" }, m_events);
		}

		[Fact]
		public void InAndOutShowByTheOutPriority()
		{
			Advertising advertising = Build(null, go => { AdMob(go); Lovin(go); });
			advertising.enableRotationInterstitial = false;
			advertising.priorityInterstital = new[] { Advertising.ADMOBILE };
			advertising.priorityInterstitalOut = new[] { Advertising.APPLOVIN };
			Engine.Update(Engine.FRAME);

			// Both calls show AppLovin (id 4) from priorityInterstitalOut, although
			// priorityInterstital names AdMob.
			advertising.ShowInterstitialIn(Listener(m_events));
			Engine.Update(0.3);
			advertising.ShowInterstitialOut(Listener(m_events));
			Engine.Update(0.3);
			Assert.Equal(new[] { "Opened:4", "Skipped:4", "Closed:4", "Opened:4", "Skipped:4", "Closed:4" }, m_events);
		}

		[Fact]
		public void OutAndQuitQuitsAtOnceOfflineElseWhenTheAdEnds()
		{
			int quits = 0;
			System.Action quit = () => quits++;
			// Counts Application.quitting; the finally removes the handler so no later test sees
			// it.
			Application.quitting += quit;
			try
			{
				Advertising advertising = Build(null, go => { AdMob(go); Lovin(go); });
				advertising.priorityInterstitalOut = new[] { Advertising.APPLOVIN };
				Engine.Update(Engine.FRAME);

				advertising.ShowInterstitialOutAndQuit(Listener(m_events));
				// No quit yet: with a network the quit waits for the ad to end.
				Assert.Equal(0, quits);
				Engine.Update(0.3);
				// The AppLovin re-fetch after the close is passed on too.
				Assert.Equal(new[] { "Opened:4", "Skipped:4", "Closed:4", "FetchSuccess:4" }, m_events);
				Assert.True(quits > 0);

				quits = 0;
				Network("off");
				// Offline, the quit happens at once and exactly once, with no listener needed.
				advertising.ShowInterstitialOutAndQuit(null);
				Assert.Equal(1, quits);
			}
			finally
			{
				Application.quitting -= quit;
			}
		}

		[Fact]
		public void OutAndQuitQuitsWhenNothingHasLoaded()
		{
			int quits = 0;
			System.Action quit = () => quits++;
			Application.quitting += quit;
			try
			{
				// No load ever fills, so there is nothing to show: one failure event and one quit.
				GoogleMobileAds.Api.MobileAds.NoFill = true;
				Advertising advertising = Build(null, go => AdMob(go));
				Engine.Update(Engine.FRAME);

				advertising.ShowInterstitialOutAndQuit(Listener(m_events));
				Engine.Update(Engine.FRAME);
				Assert.Equal(new[] { "Failed:-1" }, m_events);
				Assert.Equal(1, quits);
			}
			finally
			{
				Application.quitting -= quit;
			}
		}

		[Fact]
		public void CancelEndsAShowWaitingForTheFirstFetch()
		{
			GoogleMobileAds.Api.MobileAds.NoFill = true;
			Advertising advertising = Build(null, go => AdMob(go));
			advertising.frequencyInterstitial = 1;
			Engine.Update(Engine.FRAME);

			advertising.ShowInterstitialPriority(Listener(m_events));
			// Cancelled while the show waits, since AdMob's first fetch failed.
			advertising.CancelInterstitial();
			GoogleMobileAds.Api.MobileAds.NoFill = false;
			advertising.FetchInterstitial(null, Advertising.ADMOBILE);
			Engine.Update(0.3);
			// The later successful fetch reaches no listener because the waiting show was
			// cancelled.
			Assert.Empty(m_events);
			Assert.Contains("Cancel ShowInterstitial", Log.ToString());

			// Nothing waits now: cancel does nothing and the next show goes on.
			advertising.CancelInterstitial();
			advertising.ShowInterstitialPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Equal(new[] { "Opened:3", "Skipped:3", "Closed:3" }, m_events);
		}

		[Fact]
		public void ShowAndFetchById()
		{
			// The FBID key turns on Facebook, so all four ids in the loop can fetch and show.
			Advertising advertising = Build("{\"PRIORIDAD\":[{\"FBID\":\"42_7\"}]}", go => { AdMob(go); Lovin(go); Wall(go); });
			Engine.Update(0.2);

			foreach (int id in new[] { Advertising.ADMOBILE, Advertising.APPLOVIN, Advertising.FACEBOOK, Advertising.OFFERWALL })
			{
				List<string> events = new List<string>();
				advertising.FetchInterstitial(Listener(events), id);
				Assert.Equal(new[] { "FetchSuccess:" + id }, events);
				advertising.ShowInterstitial(Listener(events), id);
				Engine.Update(Engine.FRAME);
				// Only the second and last events are fixed; what lies between them is not
				// checked.
				Assert.Equal("Opened:" + id, events[1]);
				Assert.Equal("Closed:" + id, events[events.Count - 1]);
			}

			m_events.Clear();
			advertising.ShowInterstitial(Listener(m_events), Advertising.HEYZAP);
			Network("off");
			advertising.ShowInterstitial(Listener(m_events), Advertising.ADMOBILE);
			advertising.FetchInterstitial(Listener(m_events), Advertising.ADMOBILE);
			Engine.Update(0.3);
			// HEYZAP (id 2) is unsupported and the two AdMob calls are offline, so none of the
			// three calls reaches the listener; only the log shows why.
			Assert.Empty(m_events);
			Assert.Contains("Advertising::ShowInterstitial() > Not support interstitial '2'", Log.ToString());
			Assert.Contains("Advertising::ShowInterstitial() > Disconnect Network.", Log.ToString());
		}
	}
}
