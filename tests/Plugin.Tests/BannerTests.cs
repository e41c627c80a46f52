/*
 * Drives the banner side of Advertising through AdMob (id 3) on a freshly reset scene. Configuring
 * builds a banner, one frame loads it, and only a loaded banner can be shown or hidden. The tests
 * also check that configuring again replaces a shown banner and that a failed load or refresh is
 * reported. They check that a shown banner pads the player's edge when overlap is disabled, and
 * that the ShowBanner and Test components make the same calls.
 */
using System.Collections.Generic;
using Plugin;
using UnityEngine;
using Xunit;

namespace PluginTests
{
	public class BannerTests : Scene
	{
		readonly List<string> m_events = new List<string>();

		[Fact]
		public void ConfigureFetchShowHideAndReplace()
		{
			Advertising advertising = Build(null, go => AdMob(go));
			Assert.False(advertising.isConfigurateBanner(Advertising.ADMOBILE));

			Assert.True(advertising.ConfigurateBanner(Advertising.ADMOBILE, Listener(m_events)));
			Assert.True(advertising.isConfigurateBanner(Advertising.ADMOBILE));
			// Called before any frame has run, so the banner has not loaded yet and stays hidden.
			advertising.ShowBanner(Advertising.ADMOBILE);
			Assert.False(advertising.isShowBanner(Advertising.ADMOBILE));
			Engine.Update(Engine.FRAME);
			Assert.True(advertising.isAvailableBanner(Advertising.ADMOBILE));
			// The single frame produces two fetch successes, both reported to the listener given
			// at configuration.
			Assert.Equal(new[] { "FetchSuccess:3", "FetchSuccess:3" }, m_events);

			advertising.ShowBanner(Advertising.ADMOBILE);
			Assert.True(advertising.isShowBanner(Advertising.ADMOBILE));
			advertising.HideBanner(Advertising.ADMOBILE);
			Assert.False(advertising.isShowBanner(Advertising.ADMOBILE));

			// Configuring again hides the shown banner and builds a new one.
			advertising.ShowBanner(Advertising.ADMOBILE);
			advertising.ConfigurateBanner(Advertising.ADMOBILE);
			Assert.False(advertising.isShowBanner(Advertising.ADMOBILE));
			Assert.Contains("[banner] hidden", Log.ToString());
			// The new banner loads its own ad before it can show.
			Assert.False(advertising.isAvailableBanner(Advertising.ADMOBILE));
			Engine.Update(Engine.FRAME);
			Assert.True(advertising.isAvailableBanner(Advertising.ADMOBILE));
		}

		[Fact]
		public void AShownBannerHidesAfterAnotherShowOrAFailedRefresh()
		{
			// Overlap is disabled, so showing changes the player's padding; it starts at zero to
			// check that a hide leaves it at zero.
			Advertising advertising = Build(null, go => AdMob(go).disabledOverlapBanner = true);
			Plugin.Unity.UnityPlayerResizable.setPaddingDp(0, 0, 0, 0);
			advertising.ConfigurateBanner(Advertising.ADMOBILE);
			Engine.Update(Engine.FRAME);

			advertising.ShowBanner(Advertising.ADMOBILE);
			// A second ShowBanner on a shown banner does not need a second HideBanner: one hide is
			// enough.
			advertising.ShowBanner(Advertising.ADMOBILE);
			Assert.True(advertising.isShowBanner(Advertising.ADMOBILE));
			advertising.HideBanner(Advertising.ADMOBILE);
			Assert.False(advertising.isShowBanner(Advertising.ADMOBILE));
			Assert.Equal(new[] { 0, 0, 0, 0 }, com.plugin.Unity.UnityPlayerResizable.PaddingDp);

			// A failed refresh leaves the shown banner on screen until it is hidden.
			advertising.ShowBanner(Advertising.ADMOBILE);
			GoogleMobileAds.Api.MobileAds.NoFill = true;
			// Advancing by the banner's refresh interval runs a refresh, which fails because loads
			// are unfilled.
			Engine.Update(GoogleMobileAds.Api.BannerView.REFRESH);
			Assert.False(advertising.isAvailableBanner(Advertising.ADMOBILE));
			Assert.True(advertising.isShowBanner(Advertising.ADMOBILE));
			advertising.HideBanner(Advertising.ADMOBILE);
			Assert.False(advertising.isShowBanner(Advertising.ADMOBILE));
			Assert.Equal(new[] { 0, 0, 0, 0 }, com.plugin.Unity.UnityPlayerResizable.PaddingDp);
		}

		[Fact]
		public void AFailedLoadLeavesItUnavailable()
		{
			// Set before Build so the very first load fails.
			GoogleMobileAds.Api.MobileAds.NoFill = true;
			Advertising advertising = Build(null, go => AdMob(go));
			advertising.ConfigurateBanner(Advertising.ADMOBILE, Listener(m_events));
			Engine.Update(Engine.FRAME);
			advertising.ShowBanner(Advertising.ADMOBILE);
			Assert.False(advertising.isAvailableBanner(Advertising.ADMOBILE));
			Assert.False(advertising.isShowBanner(Advertising.ADMOBILE));
			Assert.Equal(new[] { "FetchFailed:3" }, m_events);
		}

		[Fact]
		public void AShownBannerPadsThePlayerOnItsEdge()
		{
			AdvertisingAdMobile adMobile = null;
			Advertising advertising = Build(null, go =>
			{
				adMobile = AdMob(go);
				adMobile.disabledOverlapBanner = true;
				adMobile.positionBanner = BannerPosition.Top;
			});
			// Padding is four values; the Top banner changes the second and BottomRight the
			// fourth, while the others keep 5 and 6.
			Plugin.Unity.UnityPlayerResizable.setPaddingDp(5, 0, 6, 7);
			advertising.ConfigurateBanner(Advertising.ADMOBILE);
			Engine.Update(Engine.FRAME);

			advertising.ShowBanner(Advertising.ADMOBILE);
			Assert.Equal(new[] { 5, 50, 6, 7 }, com.plugin.Unity.UnityPlayerResizable.PaddingDp);
			advertising.HideBanner(Advertising.ADMOBILE);
			Assert.Equal(new[] { 5, 0, 6, 7 }, com.plugin.Unity.UnityPlayerResizable.PaddingDp);

			adMobile.positionBanner = BannerPosition.BottomRight;
			advertising.ShowBanner(Advertising.ADMOBILE);
			// The fourth value goes from 7 to 50 on show, and the hide sets it to 0, not back to
			// 7.
			Assert.Equal(new[] { 5, 0, 6, 50 }, com.plugin.Unity.UnityPlayerResizable.PaddingDp);
			advertising.HideBanner(Advertising.ADMOBILE);
			Assert.Equal(new[] { 5, 0, 6, 0 }, com.plugin.Unity.UnityPlayerResizable.PaddingDp);

			// With overlap allowed, a shown banner leaves the padding as it is.
			adMobile.disabledOverlapBanner = false;
			advertising.ShowBanner(Advertising.ADMOBILE);
			Assert.Equal(new[] { 5, 0, 6, 0 }, com.plugin.Unity.UnityPlayerResizable.PaddingDp);
		}

		[Fact]
		public void ShowBannerConfiguresOnceAndShowsWhenLoaded()
		{
			// Added before Build, so the ShowBanner component is in the scene when Advertising
			// starts; the banner is already configured once Build returns and shows after one
			// frame.
			new GameObject("ShowBanner").AddComponent<ShowBanner>();
			Advertising advertising = Build(null, go => AdMob(go));
			Assert.True(advertising.isConfigurateBanner(Advertising.ADMOBILE));
			Engine.Update(Engine.FRAME);
			Assert.True(advertising.isShowBanner(Advertising.ADMOBILE));

			Network("off");
			Engine.Update(2.5);
			Network("wifi");
			Engine.Update(2.5);
			Assert.True(advertising.isShowBanner(Advertising.ADMOBILE));
			// Splitting on the log text gives two pieces, so configure ran once even though the
			// network went off and came back.
			Assert.Equal(2, Log.ToString().Split("Advertising::ConfigurateBanner()").Length);
		}

		[Fact]
		public void TestTogglesTheBannerOnceConfigured()
		{
			Test test = new GameObject("Test").AddComponent<Test>();
			// Offline from the start, so the toggle below must not reach ShowBanner.
			Network("off");
			Advertising advertising = Build(null, go => AdMob(go));
			test.ShowOrHideBannerAdMobile();
			Assert.DoesNotContain("Advertising::ShowBanner()", Log.ToString());

			Network("wifi");
			Engine.Update(2.5);

			test.ShowOrHideBannerAdMobile();
			Assert.True(advertising.isShowBanner(Advertising.ADMOBILE));
			test.ShowOrHideBannerAdMobile();
			Assert.False(advertising.isShowBanner(Advertising.ADMOBILE));
		}
	}
}
