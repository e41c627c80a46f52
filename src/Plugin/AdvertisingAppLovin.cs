/*
 * Wraps the AppLovin SDK as an interstitial and rewarded-video provider. When actived,
 * Initializate sets the SDK key and registers this GameObject's name as the listener. It also sets
 * the rewarded-video user name from Account.getGoogleAccount and starts the SDK. Then it fetches
 * each ad type that is enabled and not excluded from automatic fetching. SDK results arrive as
 * strings in onAppLovinEventReceived. That method maps them to Opened, FetchSuccess, FetchFailed,
 * Finished, Skipped, Closed or Failed on the interstitial or video event, each being the last
 * non-null event passed to a Show or Fetch call.
 */
using System;
using UnityEngine;

using Plugin;
using Plugin.Unity;
using Plugin.Utility;

namespace Plugin
{
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingAppLovin : SingletonDontDestroy<AdvertisingAppLovin>,
										IAdvertising,
										IAdvertisingInterstitial,
										IAdvertisingVideo
	{
		// ---------------------------------------------------------
		// configuracion del AdvertisingAppLovin
		[Header ("Configuration Advertising AppLovin:")]
		[Header (" * La activación del Test Mode se realiza desde la web.")]
		public bool actived;

		public string AppLovinSdkKey = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
		public string AppLovinReportKey = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";

		/// <summary>
		/// When false, the matching ad type is fetched at initialization if it is enabled, and
		/// again after each of its ads is hidden.
		/// </summary>
		public bool disabledAutomaticFetchInterstitial;
		public bool disabledAutomaticFetchVideo;

		[Space (10)]
		// ---------------------------------------------------------
		[Header ("Configuration Advertising Enabled:")]
		public bool enabledInterstitial;
		public bool enabledVideo;

        
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		private int id = Advertising.APPLOVIN;
		/// <summary>
		/// Set by a REWARDOVERQUOTA event and never cleared in this class. Once set,
		/// isAvailableVideo stays false and ShowVideo reports Failed.
		/// </summary>
		private bool m_videoOverQuota;
		
		private bool m_initializer;
		/// <summary>
		/// Set when the user clicks through an interstitial. The following HIDDENINTER reports
		/// Skipped only if it is still false, then clears it.
		/// </summary>
		private bool m_finishedInterstinal;
		/// <summary>
		/// Set when a reward is approved. HIDDENREWARDED uses it the same way to decide whether
		/// Skipped comes before Closed.
		/// </summary>
		private bool m_finishedVideo;
		private AdvertisingEvent m_eventAdvertising;
		private AdvertisingEvent m_eventInterstitial;
		private AdvertisingEvent m_eventVideo;
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public AdvertisingAppLovin()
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
		public bool DisabledAutomaticFetchVideo
		{
			get {
				return disabledAutomaticFetchVideo;
			}
			set {
				disabledAutomaticFetchVideo = value;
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
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public bool EnabledVideo
		{
			get {
				return enabledVideo;
			}
			set {
				enabledVideo = value;
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public void Initializate (AdvertisingEvent e)
		{
			m_eventAdvertising = e;

			if (actived)
			{
				Debug.Log ("AdvertisingAppLovin::Initializate()");
				
				AppLovin.SetSdkKey (AppLovinSdkKey);
				// Registers this object, by its GameObject name, as the target for the SDK's
				// listener messages.
				AppLovin.SetUnityAdListener (gameObject.name);
				AppLovin.SetRewardedVideoUsername (Account.getGoogleAccount ());
				AppLovin.InitializeSdk ();

				// Set before the automatic fetches below, because their availability checks
				// require it.
				m_initializer = true;

				if (!disabledAutomaticFetchInterstitial && enabledInterstitial)
				{
					FetchInterstitial (null);
				}
				if (!disabledAutomaticFetchVideo && enabledVideo)
				{
					FetchVideo (null);
				}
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

			// When nothing is ready, Failed is reported at once and no preload is started.
			if (isAvailableInterstitial ())
			{
				AppLovin.ShowInterstitial ();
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
			// Preloads when nothing is ready and otherwise reports FetchSuccess immediately. A
			// preload reports later through LOADEDINTER or LOADINTERFAILED.
			if (!isAvailableInterstitial ())
			{
				AppLovin.PreloadInterstitial ();
			}
			else if (m_initializer && m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
		}

		public bool isAvailableInterstitial ()
		{
			return m_initializer && AppLovin.HasPreloadedInterstitial ();
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public bool ShowVideo(AdvertisingEvent e = null)
		{
			if (e != null)
			{
				m_eventVideo = e;
			}

			if (isAvailableVideo ())
			{
				AppLovin.ShowRewardedInterstitial ();
				return true;
			}
			else if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
			{
				m_eventVideo.CallbackResult (new EventResult (EventTypes.Failed, this));
			}

			return false;
		}

		public void FetchVideo (AdvertisingEvent e = null)
		{
			if (e != null)
			{
				m_eventVideo = e;
			}
			// Loads a rewarded ad when none is usable, including while over quota. When one is
			// ready, FetchSuccess goes to both the initialization event and the video event.
			if (!isAvailableVideo ())
			{
				AppLovin.LoadRewardedInterstitial ();
			}
			else
			{
				// fix AppLovin ADS not allowed
				if (m_eventAdvertising != null && m_eventAdvertising.CallbackResult != null)
				{
					m_eventAdvertising.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
				}
				// fix AppLovin ADS not allowed
				if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
				{
					m_eventVideo.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
				}
			}
		}

		public bool isAvailableVideo ()
		{
			// Example: after REWARDOVERQUOTA this returns false even when the SDK reports a ready
			// ad.
			return m_initializer && !m_videoOverQuota && AppLovin.IsIncentInterstitialReady ();
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public void onAppLovinEventReceived(string ev)
		{
			// Each check below is independent rather than else-if, so one string can trigger
			// several branches. Most match by substring, while LOADINTERFAILED and CLICKED must
			// match exactly.
			if (ev.Contains ("DISPLAYEDINTER"))
			{
				if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
				{
					m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Opened, this));
				}
			}
			if (ev.Contains ("HIDDENINTER"))
			{
				// The next interstitial is preloaded before the caller hears about the close.
				if (!disabledAutomaticFetchInterstitial) 
				{
					FetchInterstitial (null);
				}
				if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
				{
					if (!m_finishedInterstinal)
					{
						m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Skipped, this));
					}
					m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Closed, this));
				}
				m_finishedInterstinal = false;
			}
			if (ev.Contains ("LOADEDINTER"))
			{
				if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
				{
					m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
				}
			}
			if (string.Equals (ev, "LOADINTERFAILED"))
			{
				if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
				{
					m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchFailed, this));
				}
			}
			if (string.Equals (ev, "CLICKED"))
			{
				if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
				{
					// A click counts as finishing the interstitial, but the flag is set only when
					// a caller event exists.
					m_finishedInterstinal = true;
					m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Finished, this));
				}
			}
			if (ev.Contains ("REWARDOVERQUOTA"))
			{
				// The flag is set even without a caller event; Failed is reported only if one
				// exists.
				m_videoOverQuota = true;
				if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
				{
					m_eventVideo.CallbackResult (new EventResult (EventTypes.Failed, this));
				}
			}
			if (ev.Contains ("REWARDAPPROVEDINFO"))
			{
				if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
				{
					m_finishedVideo = true;
					m_eventVideo.CallbackResult (new EventResult (EventTypes.Finished, this));
				}
			}
			if (ev.Contains ("LOADEDREWARDED"))
			{
				if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
				{
					m_eventVideo.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
				}
			}
			if (ev.Contains ("LOADREWARDEDFAILED"))
			{
				if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
				{
					m_eventVideo.CallbackResult (new EventResult (EventTypes.FetchFailed, this));
				}
			}
			if (ev.Contains ("HIDDENREWARDED"))
			{
				if (!disabledAutomaticFetchVideo) 
				{
					// Fetching after a hide ignores enabledVideo and depends only on the
					// automatic-fetch flag.
					FetchVideo (null);
				}
				if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
				{
					if (!m_finishedVideo)
					{
						m_eventVideo.CallbackResult (new EventResult (EventTypes.Skipped, this));
					}
					m_eventVideo.CallbackResult (new EventResult (EventTypes.Closed, this));
				}
				m_finishedVideo = false;
			}
		}
		// ---------------------------------------------------------
	}
}
