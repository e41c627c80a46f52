/*
 * Adapts the plugin's Offerwall to IAdvertisingInterstitial. Initializate keeps the general
 * listener and, when actived, creates the Offerwall once, subscribes its seven events and may
 * start a fetch. ShowInterstitial and FetchInterstitial keep a listener that later events report
 * to. A fetch success reaches both listeners; every other offerwall event reaches only that
 * listener, as the matching EventTypes. A close refetches before Closed is reported, unless
 * automatic fetching is off.
 */
using UnityEngine;

using Plugin;

namespace Plugin
{
	/// <summary>
	/// Wraps the plugin's offerwall as an interstitial with the OFFERWALL id; each event of the
	/// offerwall is raised as the EventTypes of the same name.
	/// </summary>
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingOfferwall : SingletonDontDestroy<AdvertisingOfferwall>,
										IAdvertising,
										IAdvertisingInterstitial
	{
		// ---------------------------------------------------------
		// configuracion del AdvertisingOfferwall
		[Header ("Configuration Advertising Offerwall:")]
		public bool actived;

		/// <summary>
		/// When true, fetches start only through FetchInterstitial and never after Initializate or
		/// a close.
		/// </summary>
		public bool disabledAutomaticFetchInterstitial;

		[Space (10)]
		// ---------------------------------------------------------
		[Header ("Configuration Advertising Enabled:")]
		public bool enabledInterstitial;
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		private int id = Advertising.OFFERWALL;
		/// <summary>
		/// True after an Initializate with actived set; it implies m_offerwall exists, which
		/// isAvailableInterstitial relies on.
		/// </summary>
		private bool m_initializer;
		/// <summary>
		/// The general listener; it hears only FetchSuccess.
		/// </summary>
		private AdvertisingEvent m_eventAdvertising;
		/// <summary>
		/// The listener of the last Show or Fetch call that passed one; a null argument keeps it.
		/// </summary>
		private AdvertisingEvent m_eventInterstitial;

		private Offerwall m_offerwall;
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public AdvertisingOfferwall()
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

			// When not actived, only the listener is kept and the offerwall counts as unavailable.
			if (actived)
			{
				Debug.Log ("AdvertisingOfferwall::Initializate()");

				// The offerwall is created once.
				if (m_offerwall == null)
				{
					m_offerwall = new Offerwall ();
					m_offerwall.OnFetchSuccess += FetchSuccessOfferwall;
					m_offerwall.OnFetchFailed += FetchFailedOfferwall;
					m_offerwall.OnFailed += FailedOfferwall;
					m_offerwall.OnOpened += OpenedOfferwall;
					m_offerwall.OnSkipped += SkippedOfferwall;
					m_offerwall.OnFinished += FinishedOfferwall;
					m_offerwall.OnClosed += ClosedOfferwall;
				}

				m_initializer = true;

				// The automatic fetch needs both flags: automatic fetching left on and the
				// interstitial enabled.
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

			// show() returns no result, so true means only that a show was started; a later
			// failure comes back as Failed through FailedOfferwall.
			if (isAvailableInterstitial ())
			{
				m_offerwall.show ();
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
			// An offerwall that is already available is not fetched again; the listener gets
			// FetchSuccess at once, within this call.
			if (!isAvailableInterstitial ())
			{
				m_offerwall.fetch ();
			}
			else if (m_initializer && m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
		}

		public bool isAvailableInterstitial ()
		{
			// The short circuit keeps the offerwall from being touched before Initializate has
			// created it.
			return m_initializer && m_offerwall.isAvailable ();
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		protected void FetchSuccessOfferwall()
		{
			// The general listener hears every fetch success, including refetches after a close.
			if (m_eventAdvertising != null && m_eventAdvertising.CallbackResult != null)
			{
				m_eventAdvertising.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
		}

		protected void FetchFailedOfferwall()
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.FetchFailed, this));
			}
		}

		protected void FailedOfferwall()
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Failed, this));
			}
		}

		protected void OpenedOfferwall()
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Opened, this));
			}
		}

		/// <summary>
		/// Skipped and Finished come straight from the offerwall, not worked out here as in the
		/// Audience Network wrapper.
		/// </summary>
		protected void SkippedOfferwall()
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Skipped, this));
			}
		}

		protected void FinishedOfferwall()
		{
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Finished, this));
			}
		}

		protected void ClosedOfferwall()
		{
			// The refetch is started before the listener hears Closed.
			if (!disabledAutomaticFetchInterstitial) 
			{
				FetchInterstitial (null);
			}
			if (m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult (new EventResult (EventTypes.Closed, this));
			}
		}
		// ---------------------------------------------------------
	}
}
