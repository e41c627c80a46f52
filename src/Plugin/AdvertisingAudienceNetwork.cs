/*
 * Adapts an Audience Network interstitial to IAdvertisingInterstitial. Initializate stores the
 * general listener and, when actived, creates the interstitial once, subscribes its five events
 * and may start a fetch. ShowInterstitial and FetchInterstitial store a listener that later SDK
 * events report to. A load reports FetchSuccess to both listeners, while errors, display, clicks
 * and dismissal reach only the interstitial listener. A dismissal refetches unless automatic
 * fetching is off, and reports Skipped before Closed when no click came first.
 */
using UnityEngine;

using Plugin;
using Plugin.AudienceNetwork;

namespace Plugin
{
	/// <summary>
	/// Wraps the Audience Network interstitial; the web service turns it on with its placement id
	/// (FBID).
	/// </summary>
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingAudienceNetwork : SingletonDontDestroy<AdvertisingAudienceNetwork>,
										IAdvertising,
										IAdvertisingInterstitial
	{
		// ---------------------------------------------------------
		// configuracion del AdvertisingAudienceNetwork
		[Header ("Configuration Advertising AudienceNetwork:")]
		public bool actived;

		/// <summary>
		/// Read only when Initializate first creates the interstitial; changing it afterwards
		/// leaves the existing ad on the id it had.
		/// </summary>
		public string AudienceNetworkPlacementId = "xxxxxxxxxxxxxxx_xxxxxxxxxxxxxxx";

		/// <summary>
		/// When true, neither Initializate nor a dismissal starts a fetch, so callers must call
		/// FetchInterstitial themselves.
		/// </summary>
		public bool disabledAutomaticFetchInterstitial;

		[Space (10)]
		// ---------------------------------------------------------
		[Header ("Configuration Advertising Enabled:")]
		public bool enabledInterstitial;
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		private int id = Advertising.FACEBOOK;
		/// <summary>
		/// Set by a click on the shown interstitial; on dismiss it decides between Skipped and no
		/// Skipped, then resets for the next ad.
		/// </summary>
		private bool m_finished;

		/// <summary>
		/// True after an Initializate with actived set; it implies m_interstitial exists, which
		/// isAvailableInterstitial relies on.
		/// </summary>
		private bool m_initializer;
		/// <summary>
		/// The general listener; it hears only FetchSuccess, from every load including the
		/// automatic ones.
		/// </summary>
		private AdvertisingEvent m_eventAdvertising;
		/// <summary>
		/// The listener of the last Show or Fetch call that passed one; a null argument keeps the
		/// previous listener.
		/// </summary>
		private AdvertisingEvent m_eventInterstitial;

		private InterstitialAd m_interstitial;
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public AdvertisingAudienceNetwork()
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
		public void Initializate (AdvertisingEvent e)
		{
			m_eventAdvertising = e;

			// When not actived, only the listener is stored and m_initializer stays false, so
			// availability stays false.
			if (actived)
			{
				Debug.Log ("AdvertisingAudienceNetwork::Initializate()");

				// The interstitial is created once, with the placement id known at that time.
				if (m_interstitial == null)
				{
					m_interstitial = new InterstitialAd (AudienceNetworkPlacementId);
					m_interstitial.OnAdLoaded += AdLoadedInterstitial;
					m_interstitial.OnError += AdErrorInterstitial;
					m_interstitial.OnInterstitialDisplayed += AdDisplayedInterstitial;
					m_interstitial.OnAdClicked += AdClickedInterstitial;
					m_interstitial.OnInterstitialDismissed += AdDismissedInterstitial;
				}

				m_initializer = true;

				if (!disabledAutomaticFetchInterstitial && enabledInterstitial)
				{
					FetchInterstitial (null);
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

			// Needs both a loaded ad and the SDK accepting the show. Otherwise, for example before
			// any load, the listener gets Failed and the result is false.
			if (isAvailableInterstitial () && m_interstitial.ShowInterstitiaAd ())
			{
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
			// An ad that is already loaded is not loaded again; instead the listener gets
			// FetchSuccess at once, within this call.
			if (!isAvailableInterstitial ())
			{
				m_interstitial.LoadInterstitiaAd ();
			}
			else if (m_initializer && m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
		}

		public bool isAvailableInterstitial ()
		{
			// The short circuit keeps the interstitial from being touched before Initializate has
			// created it.
			return m_initializer && m_interstitial.isAdLoaded ();
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		protected void AdLoadedInterstitial()
		{
			if (m_eventAdvertising != null && m_eventAdvertising.CallbackResult != null)
			{
				m_eventAdvertising.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
		}

		/// <summary>
		/// The error's details are not used; every error reaches the listener as FetchFailed.
		/// </summary>
		protected void AdErrorInterstitial(AdError error)
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchFailed, this));
			}
		}

		protected void AdDisplayedInterstitial()
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Opened, this));
			}
		}

		protected void AdClickedInterstitial()
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				// A click counts as Finished, and the flag tells the coming dismissal not to
				// report Skipped.
				m_finished = true;
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Finished, this));
			}
		}

		protected void AdDismissedInterstitial()
		{
			// The refetch starts before the listener hears Skipped or Closed, and it runs even
			// when enabledInterstitial is false.
			if (!disabledAutomaticFetchInterstitial) 
			{
				FetchInterstitial (null);
			}
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				// For example, a click then a dismissal gives Finished, Closed; a dismissal alone
				// gives Skipped, Closed.
				if (!m_finished)
				{
					m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Skipped, this));
				}
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Closed, this));
			}
			// Reset even when no listener is set, so a click on one ad never carries over to the
			// next.
			m_finished = false;
		}
		// ---------------------------------------------------------
	}
}
