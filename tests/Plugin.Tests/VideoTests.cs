/*
 * Tests videos through Advertising with AdColony (id 7) and AppLovin (id 4). ShowVideoPriority
 * counts calls against frequencyVideo, keeps its own rotation offset apart from the interstitial
 * one, and moves past a video that fails to play. The other tests check show and fetch by id,
 * reloading after a close, and unsupported ids and offline calls.
 */
using System.Collections.Generic;
using Plugin;
using UnityEngine;
using Xunit;

namespace PluginTests
{
	public class VideoTests : Scene
	{
		readonly List<string> m_events = new List<string>();

		[Fact]
		public void PriorityShowsEveryNthCallWithItsOwnRotationAndFailsWhenNoneShows()
		{
			Advertising advertising = Build(null, go => { AdMob(go); Lovin(go); Colony(go); });
			advertising.frequencyVideo = 2;
			advertising.enableRotationVideo = true;
			advertising.priorityVideo = new[] { Advertising.ADCOLONY, Advertising.APPLOVIN };
			Engine.Update(Engine.FRAME);

			advertising.ShowVideoPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Empty(m_events);
			advertising.ShowVideoPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Equal(new[] { "Opened:7", "Finished:7", "Closed:7" }, m_events);
			Assert.Equal(1, Advertising.CurrentPriorityVideo);
			// The video show moved only CurrentPriorityVideo; the interstitial offset stays 0.
			Assert.Equal(0, Advertising.CurrentPriorityInterstitial);

			m_events.Clear();
			// With frequency 0 the very next call shows; AppLovin, at offset 1, reports no Opened
			// event, only Finished and Closed, and the offset wraps to 0.
			advertising.frequencyVideo = 0;
			advertising.ShowVideoPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Equal(new[] { "Finished:4", "Closed:4" }, m_events);
			Assert.Equal(0, Advertising.CurrentPriorityVideo);

			m_events.Clear();
			advertising.priorityVideo = new[] { Advertising.VUNGLE };
			advertising.ShowVideoPriority(Listener(m_events));
			// Vungle is not supported, so the failure arrives during the call, before any Update.
			Assert.Equal(new[] { "Failed:-1" }, m_events);
		}

		[Fact]
		public void AShowEndsWhenItsVideoClosesSoALaterFailureShowsNoOtherVideo()
		{
			Advertising advertising = Build(null, go => { Lovin(go); Colony(go); });
			advertising.priorityVideo = new[] { Advertising.ADCOLONY, Advertising.APPLOVIN };
			Engine.Update(Engine.FRAME);

			advertising.ShowVideoPriority(Listener(m_events));
			Engine.Update(Engine.FRAME);
			// AdColony has closed and has no video yet, so a show by id fails.
			advertising.ShowVideo(null, Advertising.ADCOLONY);
			Engine.Update(0.3);
			// AdColony has reloaded by now and shows again; no AppLovin entry means the failed
			// show by id did not reopen the first show.
			advertising.ShowVideoPriority(Listener(m_events));
			Engine.Update(0.3);
			Assert.Equal(new[] { "Opened:7", "Finished:7", "Closed:7", "Opened:7", "Finished:7", "Closed:7" }, m_events);

			// A video that fails to play closes too, and the show moves on.
			m_events.Clear();
			AdColony.NoFill = true;
			advertising.ShowVideoPriority(Listener(m_events));
			Engine.Update(0.3);
			// AdColony reports Closed for its failed video, then AppLovin plays.
			Assert.Equal(new[] { "Closed:7", "Finished:4", "Closed:4" }, m_events);
		}

		[Fact]
		public void ShowAndFetchById()
		{
			Advertising advertising = Build(null, go => { Lovin(go); Colony(go); });
			Engine.Update(Engine.FRAME);

			foreach (int id in new[] { Advertising.ADCOLONY, Advertising.APPLOVIN })
			{
				List<string> events = new List<string>();
				advertising.ShowVideo(Listener(events), id);
				Engine.Update(Engine.FRAME);
				Assert.Equal(new[] { "Finished:" + id, "Closed:" + id }, events.GetRange(events.Count - 2, 2));
				// Right after a close the video is unavailable; one more frame reloads it.
				Assert.False(advertising.isAvailableVideo(id));
				Engine.Update(Engine.FRAME);
				Assert.True(advertising.isAvailableVideo(id));
			}

			// AdColony loads by itself; AppLovin is fetched only while it has no video.
			AppLovin.NoFill = true;
			// With loads unfilled, AppLovin has no video after this show, so the FetchVideo below
			// does load one.
			advertising.ShowVideo(null, Advertising.APPLOVIN);
			Engine.Update(0.2);
			AppLovin.NoFill = false;
			advertising.FetchVideo(Listener(m_events), Advertising.APPLOVIN);
			Engine.Update(Engine.FRAME);
			Assert.Equal(new[] { "FetchSuccess:4" }, m_events);

			m_events.Clear();
			advertising.ShowVideo(Listener(m_events), Advertising.VUNGLE);
			Network("off");
			advertising.ShowVideo(Listener(m_events), Advertising.ADCOLONY);
			advertising.FetchVideo(Listener(m_events), Advertising.APPLOVIN);
			Engine.Update(0.3);
			Assert.Empty(m_events);
			// Vungle (id 8) is unsupported, and both offline calls are refused; none of them
			// reaches the listener.
			Assert.Contains("Advertising::ShowVideo() > Not support video '8'", Log.ToString());
			Assert.Contains("Advertising::FetchVideo() > Disconnect Network.", Log.ToString());
		}
	}
}
