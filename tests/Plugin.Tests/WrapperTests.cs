/*
 * Tests that the plugin's C# wrappers pass calls through to the stub native classes and report
 * their callbacks in the right order. Each test records callback names in m_calls and checks the
 * whole sequence at the end. Engine.Update advances one frame so that results from fetch, load and
 * show arrive before the next check. Static stub fields such as NoFill and the Tracked counters
 * hold state that the tests set or read directly.
 */
using System.Collections.Generic;
using Plugin;
using Plugin.AudienceNetwork;
using Plugin.Utility;
using UnityEngine;
using Xunit;
using DialogJava = com.plugin.Wrappers.AlertDialogWrapper;
using PlayerView = com.plugin.Unity.UnityPlayerResizable;

namespace PluginTests
{
	public class WrapperTests : Scene
	{
		/// <summary>
		/// Callback names in the order they fired. xUnit creates a new instance for each test, so
		/// every test starts with an empty list.
		/// </summary>
		readonly List<string> m_calls = new List<string>();

		[Fact]
		public void AlertDialogReachesTheDialogAndHearsItsButtons()
		{
			AlertDialog dialog = new AlertDialog();
			dialog.OnClickButtonPositive = () => m_calls.Add("positive");
			dialog.OnClickButtonNegative = () => m_calls.Add("negative");
			dialog.setTitle("Rate");
			dialog.setMessage("Do you like it?");
			dialog.setPositiveButton("Yes");
			dialog.setNegativeButton("No");
			dialog.setNeutralButton("Later");
			dialog.setCancelable(false);
			dialog.create();
			dialog.show();
			// Showing is the stub dialog that is currently shown. It is kept here so buttons can
			// still be pressed after the wrapper closes it.
			DialogJava java = DialogJava.Showing;
			Assert.True(java.Created);
			Assert.Contains("[dialog] Rate: Do you like it? [Yes] [No] [Later]", Log.ToString());

			// Because setCancelable(false) was called, cancel leaves the same stub showing.
			dialog.cancel();
			Assert.Same(java, DialogJava.Showing);
			java.press("Positive");
			Assert.Null(DialogJava.Showing);
			dialog.show();
			// No neutral handler is set, so this press closes the dialog and records nothing.
			java.press("Neutral");
			dialog.show();
			dialog.dismiss();
			Assert.Null(DialogJava.Showing);
			// The press still reaches the negative handler after dismiss, so the expected list
			// ends with "negative".
			java.press("Negative");
			Assert.Equal(new[] { "positive", "negative" }, m_calls);
		}

		[Fact]
		public void OfferwallFetchesShowsAndRunsEachAction()
		{
			Offerwall offerwall = new Offerwall();
			offerwall.OnFetchSuccess = () => m_calls.Add("FetchSuccess");
			offerwall.OnFetchFailed = () => m_calls.Add("FetchFailed");
			offerwall.OnFailed = () => m_calls.Add("Failed");
			offerwall.OnOpened = () => m_calls.Add("Opened");
			offerwall.OnSkipped = () => m_calls.Add("Skipped");
			offerwall.OnFinished = () => m_calls.Add("Finished");
			offerwall.OnClosed = () => m_calls.Add("Closed");

			offerwall.fetch();
			Engine.Update(Engine.FRAME);
			Assert.True(offerwall.isAvailable());
			offerwall.show();
			Engine.Update(Engine.FRAME);
			// A shown offerwall is used up, so it stays unavailable until the next successful
			// fetch.
			Assert.False(offerwall.isAvailable());
			// NoFill makes the next fetch fail, so the show that follows reports Failed instead of
			// Opened.
			com.plugin.Offerwall.Offerwall.NoFill = true;
			offerwall.fetch();
			offerwall.show();
			Engine.Update(Engine.FRAME);
			// Invoke calls the named callbacks directly, which covers Skipped and Finished without
			// a real offer.
			offerwall.Invoke("onSkipped", new object[0]);
			offerwall.Invoke("onFinished", new object[0]);
			Assert.Equal(new[] { "FetchSuccess", "Opened", "Closed", "FetchFailed", "Failed", "Skipped", "Finished" }, m_calls);
		}

		[Fact]
		public void AudienceNetworkInterstitialAndSettings()
		{
			InterstitialAd interstitial = new InterstitialAd("42_7");
			interstitial.OnAdLoaded = () => m_calls.Add("loaded");
			interstitial.OnInterstitialDisplayed = () => m_calls.Add("displayed");
			interstitial.OnInterstitialDismissed = () => m_calls.Add("dismissed");
			interstitial.OnError = error => m_calls.Add(error.getErrorCode() + " " + error.getErrorMessage());

			interstitial.LoadInterstitiaAd();
			Engine.Update(Engine.FRAME);
			Assert.True(interstitial.isAdLoaded());
			Assert.True(interstitial.ShowInterstitiaAd());
			Engine.Update(Engine.FRAME);
			// The first show used up the loaded ad, so a second show without a new load returns
			// false.
			Assert.False(interstitial.ShowInterstitiaAd());
			com.plugin.Wrappers.AudienceNetwork.AudienceNetworkWrappers.NoFill = true;
			interstitial.LoadInterstitiaAd();
			Engine.Update(Engine.FRAME);
			// The no-fill error reaches OnError as its code plus the message "No fill".
			Assert.Equal(new[] { "loaded", "displayed", "dismissed", AdError.NO_FILL_ERROR_CODE + " No fill" }, m_calls);
			interstitial.DestroyInterstitiaAd();
			Assert.False(interstitial.isAdLoaded());

			AdSetting.addTestDevice("device");
			Assert.True(AdSetting.isTestMode());
			AdSetting.clearTestDevices();
			Assert.False(AdSetting.isTestMode());
		}

		[Fact]
		public void ConnectivityReadsTheDevicesNetwork()
		{
			// Network sets the stub device's network type; "off" leaves it with no active network.
			Network("mobile");
			Assert.True(Connectivity.isNetworkConnected());
			Assert.Equal(Connectivity.MOBILE, Connectivity.getActiveNetworkInfo().getType());
			Assert.True(Connectivity.getNetworkInfo(Connectivity.MOBILE).isConnected());
			Assert.False(Connectivity.getNetworkInfo(Connectivity.WIFI).isConnected());
			Assert.Equal("WIFI", Connectivity.getNetworkInfo(Connectivity.WIFI).getTypeName());

			Network("off");
			Assert.False(Connectivity.isNetworkConnected());
			Assert.Null(Connectivity.getActiveNetworkInfo());
		}

		[Fact]
		public void UnityPlayerResizableReachesThePlayerView()
		{
			Plugin.Unity.UnityPlayerResizable.setPaddingDp(1, 2, 3, 4);
			Plugin.Unity.UnityPlayerResizable.setPaddingPx(5, 6, 7, 8);
			// Dp and px paddings are stored separately, each in the order passed, and the bottom
			// value is the fourth.
			Assert.Equal(new[] { 1, 2, 3, 4 }, PlayerView.PaddingDp);
			Assert.Equal(new[] { 5, 6, 7, 8 }, PlayerView.PaddingPx);
			Assert.Equal(4, Plugin.Unity.UnityPlayerResizable.PaddingDpBottom);
			Assert.Equal(8, Plugin.Unity.UnityPlayerResizable.PaddingPxBottom);

			Plugin.Unity.UnityPlayerResizable.setBackgroundColor(new Color(1, 0, 0, 1));
			// The colour is packed as RGBA bytes, so red with full alpha gives 0xFF0000FF. That
			// value is above int.MaxValue and needs an unchecked cast.
			Assert.Equal(unchecked((int)0xFF0000FF), PlayerView.BackgroundColor);
			Plugin.Unity.UnityPlayerResizable.setBackgroundColor(new Color(0, 0, 1, 0));
			Assert.Equal(0x0000FF00, PlayerView.BackgroundColor);
		}

		[Fact]
		public void TheTrackingWrappersStartTheirSdk()
		{
			// The counters are static and may already be nonzero, so each is read first and
			// checked for an increase of one.
			int appsFlyer = com.plugin.Wrappers.AppsFlyer.AppFlyerWrappers.Tracked;
			int appNext = com.plugin.Wrappers.AppNext.AppNextWrappers.Tracked;
			int supersonic = com.plugin.Wrappers.Supersonic.SupersonicWrappers.Tracked;
			AppFlyerWrappers.Traking("key");
			AppNextWrappers.Traking();
			SupersonicWrapper.Traking();
			Assert.Equal(appsFlyer + 1, com.plugin.Wrappers.AppsFlyer.AppFlyerWrappers.Tracked);
			Assert.Equal("key", com.plugin.Wrappers.AppsFlyer.AppFlyerWrappers.DevKey);
			Assert.Equal(appNext + 1, com.plugin.Wrappers.AppNext.AppNextWrappers.Tracked);
			Assert.Equal(supersonic + 1, com.plugin.Wrappers.Supersonic.SupersonicWrappers.Tracked);
		}
	}
}
