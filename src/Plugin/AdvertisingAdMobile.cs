/*
 * Wraps the Google Mobile Ads SDK as a banner and interstitial provider. When actived,
 * Initializate builds one shared AdRequest.Builder (adding test devices if asked), marks the
 * provider initialized and creates the interstitial if it is enabled. Every later LoadAd builds
 * its request from that builder, so Initializate must run first. The banner is created separately
 * by ConfigurateBanner, which must be called before any banner fetch or show. Interstitial and
 * banner results go to their own AdvertisingEvent, each being the last non-null event passed in.
 * The event given to Initializate only hears interstitial loads. Showing or hiding the banner
 * adjusts the player's padding through updateOverlap.
 */
using System;
using UnityEngine;

using Plugin;
using Plugin.Utility;

using GoogleMobileAds.Api;

using UnityPlayer = Plugin.Unity.UnityPlayerResizable;

namespace Plugin
{
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingAdMobile : SingletonDontDestroy<AdvertisingAdMobile>,
										IAdvertising,
										IAdvertisingBanner,
                                        IAdvertisingInterstitial
	{
		// ---------------------------------------------------------
		// configuracion del AdvertisingAdMobile
		[Header ("Configuration Advertising AdMobile:")]
		public bool actived;
		public string AdMobileBannerId = "ca-app-pub-xxxxxxxxxxxxxxxx/hhhhhhhhhh";
		public string AdMobileInterstitialId = "ca-app-pub-xxxxxxxxxxxxxxxx/hhhhhhhhhh";
		/// <summary>
		/// When false, the interstitial is fetched as soon as it is created and again after each
		/// close or leave-application event.
		/// </summary>
		public bool disabledAutomaticFetchInterstitial;
		/// <summary>
		/// When false, ConfigurateBanner fetches the new banner immediately.
		/// </summary>
		public bool disabledAutomaticFetchBanner;

		/// <summary>
		/// When true, a shown banner pushes the player's padding on its side out by the banner
		/// height instead of drawing over the game.
		/// </summary>
		public bool disabledOverlapBanner;

		/// <summary>
		/// Cast directly to AdPosition when the banner is built; updateOverlap handles only the Top
		/// and Bottom variants.
		/// </summary>
		public BannerPosition positionBanner;

		[Space (10)]
		// ---------------------------------------------------------
		[Header ("Configuration Advertising Enabled:")]
		public bool enabledInterstitial;
		public bool enabledBanner;

		[Space (10)]
		// ---------------------------------------------------------
		[Header ("Configuration Test Device:")]
		public bool AdMobileEnabledTestDevice;
		/// <summary>
		/// Used only when AdMobileEnabledTestDevice is set; each entry is added after the simulator
		/// test id.
		/// </summary>
		public string[] AdMobileTestDevices;
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		private int id = Advertising.ADMOBILE;
		/// <summary>
		/// Set when the user leaves the app from the interstitial. AdClosedInterstitial reads it to
		/// decide whether Skipped is sent, then clears it.
		/// </summary>
		private bool m_finished;

		private bool m_initializer;
		private AdvertisingEvent m_eventAdvertising;

		private AdvertisingEvent m_eventInterstitial;
		private AdvertisingEvent m_eventBanner;

		/// <summary>
		/// Read by isAvailableBanner, so ShowBanner refuses until a load has succeeded.
		/// </summary>
		private bool m_availableBanner;
		/// <summary>
		/// Tracks whether the banner is currently displayed, which decides the padding
		/// updateOverlap applies.
		/// </summary>
		private bool m_showBanner;

		private BannerView m_banner;
		private InterstitialAd m_interstitial;
		/// <summary>
		/// Every interstitial and banner load calls Build on this one builder, so the test-device
		/// settings apply to all requests.
		/// </summary>
		private AdRequest.Builder m_adMobileBuilder;
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public AdvertisingAdMobile()
		{
		}

		public int Id
		{
			get {
				return id;
			}
		}

		public bool Actived 
		{
			get {
				return actived;
			}
			set {
				actived = value;
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public bool DisabledAutomaticFetchInterstitial
		{
			get {
				return disabledAutomaticFetchInterstitial;
			}
			set {
				disabledAutomaticFetchInterstitial = value;
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------	
		public bool DisabledAutomaticFetchBanner
		{
			get {
				return disabledAutomaticFetchBanner;
			}
			set {
				disabledAutomaticFetchBanner = value;
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------	
		public bool DisabledOverlapBanner 
		{
			get {
				return disabledOverlapBanner;
			}
			set {
				disabledOverlapBanner = value;
				// Reapplies padding at once, so toggling the setting affects a banner already on
				// screen.
				updateOverlap ();
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public bool EnabledInterstitial
		{
			get {
				return enabledInterstitial;
			}
			set {
				enabledInterstitial = value;
				// Creates the interstitial lazily when it is enabled after initialization. The
				// null check prevents a second instance and duplicate handler subscriptions.
				if (actived && enabledInterstitial && m_initializer && m_interstitial == null)
				{
					InitializateInterestinal ();
				}
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public bool EnabledBanner
		{
			get {
				return enabledBanner;
			}
			set {
				enabledBanner = value;
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public void Initializate (AdvertisingEvent e)
		{
			m_eventAdvertising = e;
			if (actived)
			{
	            Debug.Log ("AdvertisingAdMobile::Initializate()");
				// preparation to AdMobile advertising
				m_adMobileBuilder = new AdRequest.Builder ();
				// If you are running on an emulator,
				if (AdMobileEnabledTestDevice)
				{
					// 'SIMULATOR' required when using Unity editor iPhone Simulator
					m_adMobileBuilder.AddTestDevice (AdRequest.TestDeviceSimulator);
					foreach (string testDevice in AdMobileTestDevices) {
						m_adMobileBuilder.AddTestDevice(testDevice);
					}
				}

				m_initializer = true;

				// Interstitial creation comes after the builder exists, because its automatic
				// fetch builds a request straight away.
				if (enabledInterstitial)
				{
					InitializateInterestinal ();
				}
			}
		}

		protected void InitializateInterestinal ()
		{
			// inicializate interstitial
			m_interstitial = new InterstitialAd(AdMobileInterstitialId);				
			// Handlers are attached before the automatic fetch below, so that fetch's result
			// reaches them.
			m_interstitial.AdOpened += AdOpenedInterstitial;
			m_interstitial.AdFailedToLoad += AdFailedToLoadInterstitial;					
			m_interstitial.AdLoaded += AdLoadedInterstitial;
			m_interstitial.AdClosed += AdClosedInterstitial;
			m_interstitial.AdLeftApplication += AdLeftApplicationInterstitial;
			if (!disabledAutomaticFetchInterstitial) {
				FetchInterstitial (null);
			}
		}

		public bool isInitializer ()
		{
			return m_initializer;
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public bool ShowInterstitial(AdvertisingEvent e = null)
		{
			if (e != null)
			{
				m_eventInterstitial = e;
			}

			// Only a loaded interstitial is shown. Otherwise Failed is reported at once and
			// nothing is requested, so the caller must fetch again.
			if (m_initializer && m_interstitial != null && m_interstitial.IsLoaded ())
			{
				m_interstitial.Show ();
				return true;
			}
			else if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Failed, this));
			}

			return false;
		}

		public void FetchInterstitial (AdvertisingEvent e = null)
		{
			if (e != null)
			{
				m_eventInterstitial = e;
			}
			// Before the interstitial exists, the event is still stored, but no request is made
			// and no callback fires.
			if (m_interstitial == null)
			{
				return;
			}
			// An already loaded ad is not reloaded; FetchSuccess is reported at once instead. A
			// new load reports later through AdLoadedInterstitial or AdFailedToLoadInterstitial.
			if (!isAvailableInterstitial ())
			{
				m_interstitial.LoadAd(m_adMobileBuilder.Build ());
			}
			else if (m_initializer && m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
		}

		public bool isAvailableInterstitial ()
		{
			return m_initializer && m_interstitial != null && m_interstitial.IsLoaded ();
		}
		// ---------------------------------------------------------
	
		// ---------------------------------------------------------
		public  bool ConfigurateBanner (AdvertisingEvent e = null)
		{
			try
			{
				if (e != null)
				{
					m_eventBanner = e;
				}

				// Any previous banner is hidden if shown, then destroyed, before its replacement
				// is made.
				if (m_banner != null)
				{
					if (m_showBanner)
					{
						m_banner.Hide();	
					}
					m_banner.Destroy ();
				}
				// Both flags are reset before updateOverlap, so the padding on the banner's side
				// is cleared while the replacement starts hidden and unloaded.
				m_showBanner = false;
				m_availableBanner = false;
				updateOverlap ();
				m_banner = new BannerView (AdMobileBannerId, AdSize.Banner, (AdPosition)positionBanner);
				m_banner.AdOpened += AdOpenedBanner;
				m_banner.AdFailedToLoad += AdFailedToLoadBanner;
				m_banner.AdLoaded += AdLoadedBanner;
				m_banner.AdClosed += AdClosedBanner;
				m_banner.AdLeftApplication += AdLeftApplicationBanner;
				// The new banner is hidden straight away. ShowBanner is the only path that shows
				// it, and only after a load sets the availability flag.
				m_banner.Hide();

				if (!disabledAutomaticFetchBanner) 
				{
					FetchBanner();
				}
				
				return true;
			} 
			catch (Exception){}
			m_banner = null;
			return false;
		}

		public bool isConfigurateBanner ()
		{
			return m_banner != null;
		}

		private void updateOverlap()
		{
			// When the banner is shown and overlap is allowed, padding is left untouched.
			if (m_showBanner)
			{
				if (!disabledOverlapBanner)
				{
					return;
				}
				switch (positionBanner) {
				case BannerPosition.Bottom:
				case BannerPosition.BottomLeft:
				case BannerPosition.BottomRight:
					// Example: a shown Bottom banner with overlap disabled keeps the current left,
					// top and right padding and sets the bottom to AdSize.Banner.Height; hiding it
					// sets the bottom back to 0. Positions outside these six cases leave padding
					// unchanged.
					UnityPlayer.setPaddingDp (UnityPlayer.PaddingDpLeft, UnityPlayer.PaddingDpTop, UnityPlayer.PaddingDpRight, getHeightBanner ());
					break;
				case BannerPosition.Top:
				case BannerPosition.TopLeft:
				case BannerPosition.TopRight:
					UnityPlayer.setPaddingDp (UnityPlayer.PaddingDpLeft, getHeightBanner (), UnityPlayer.PaddingDpRight, UnityPlayer.PaddingDpBottom);
					break;
				}
			}
			else
			{
				switch (positionBanner) {
				case BannerPosition.Bottom:
				case BannerPosition.BottomLeft:
				case BannerPosition.BottomRight:
					UnityPlayer.setPaddingDp (UnityPlayer.PaddingDpLeft, UnityPlayer.PaddingDpTop, UnityPlayer.PaddingDpRight, 0);
					break;
				case BannerPosition.Top:
				case BannerPosition.TopLeft:
				case BannerPosition.TopRight:
					UnityPlayer.setPaddingDp (UnityPlayer.PaddingDpLeft, 0, UnityPlayer.PaddingDpRight, UnityPlayer.PaddingDpBottom);
					break;
				}
			}
		}

		public bool ShowBanner ()
		{
			// Needs a configured, loaded banner that is not already shown; a second call returns
			// false without touching it.
			if (m_banner != null && !m_showBanner && isAvailableBanner())
			{
				m_banner.Show ();
				m_showBanner = true;

				updateOverlap ();

				return true;
			}
			return false;
		}

		public void HideBanner ()
		{
			if (m_banner != null && m_showBanner)
			{
				m_banner.Hide ();
				m_showBanner = false;

				updateOverlap ();
			}
		}

		public bool isShowBanner ()
		{
			return m_banner != null && m_showBanner;
		}

		public void FetchBanner ()
		{
			if (m_banner != null)
			{
				// Loads when nothing is loaded and otherwise reports FetchSuccess right away.
				// Without a configured banner nothing happens.
				if(!isAvailableBanner())
				{
					m_banner.LoadAd(m_adMobileBuilder.Build ());
				}
				else if (m_eventBanner != null && m_eventBanner.CallbackResult != null)
				{
					m_eventBanner.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
				}
			}
		}

		public bool isAvailableBanner ()
		{
			return m_banner != null && m_availableBanner;
		}

		public int getHeightBanner()
		{
			if (m_banner != null)
			{
				// Gives the fixed standard banner height whenever a banner exists, loaded or shown
				// or not; 0 means there is no banner.
				return AdSize.Banner.Height;
			}

			return 0;
		}
		// ---------------------------------------------------------
		
		// ---------------------------------------------------------
		protected void AdOpenedInterstitial(object sender, EventArgs args)
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Opened, this));
			}
		}

		protected void AdLoadedInterstitial(object sender, EventArgs args)
		{
			// Interstitial loads also notify the event given to Initializate, unlike every other
			// callback here.
			if (m_eventAdvertising != null && m_eventAdvertising.CallbackResult != null)
			{
				m_eventAdvertising.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
		}
		
		protected void AdFailedToLoadInterstitial(object sender, AdFailedToLoadEventArgs args)
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchFailed, this));
			}
		}
		
		protected void AdClosedInterstitial(object sender, EventArgs args)
		{
			// The next interstitial is requested before the caller is told about the close.
			if (!disabledAutomaticFetchInterstitial) 
			{
				FetchInterstitial (null);
			}
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				// Skipped is sent only when no leave-application event came first; Closed follows
				// in both cases.
				if (!m_finished)
				{
					m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Skipped, this));
				}
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Closed, this));
			}
			m_finished = false;
		}
		
		protected void AdLeftApplicationInterstitial(object sender, EventArgs args)
		{
			// Leaving the app counts as finishing. m_finished is set only when a caller event
			// exists, and then the close that follows reports Closed without Skipped.
			if (!disabledAutomaticFetchInterstitial) 
			{
				FetchInterstitial (null);
			}
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_finished = true;
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Finished, this));
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		protected void AdOpenedBanner(object sender, EventArgs args)
		{
			if (m_eventBanner != null && m_eventBanner.CallbackResult != null)
			{
				m_eventBanner.CallbackResult (new EventResult (EventTypes.Opened, this));
			}
		}
		
		protected void AdLoadedBanner(object sender, EventArgs args)
		{
			// The banner's availability flag is set by these load callbacks and cleared when a new
			// banner is configured, never by Hide.
			m_availableBanner = true;
			if (m_eventBanner != null && m_eventBanner.CallbackResult != null)
			{
				m_eventBanner.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
		}
		
		protected void AdFailedToLoadBanner(object sender, AdFailedToLoadEventArgs args)
		{
			// A failed load clears availability, so ShowBanner refuses until a later load
			// succeeds.
			m_availableBanner = false;
			if (m_eventBanner != null && m_eventBanner.CallbackResult != null)
			{
				m_eventBanner.CallbackResult (new EventResult (EventTypes.FetchFailed, this));
			}
		}
		
		protected void AdClosedBanner(object sender, EventArgs args)
		{
			if (m_eventBanner != null && m_eventBanner.CallbackResult != null)
			{
				m_eventBanner.CallbackResult (new EventResult (EventTypes.Closed, this));
			}
		}
		
		protected void AdLeftApplicationBanner(object sender, EventArgs args)
		{
			if (m_eventBanner != null && m_eventBanner.CallbackResult != null)
			{
				m_eventBanner.CallbackResult (new EventResult (EventTypes.Finished, this));
			}
		}
		// ---------------------------------------------------------
	}
}
