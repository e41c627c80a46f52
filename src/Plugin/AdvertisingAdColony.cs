/*
 * Wraps the AdColony SDK as a video-only advertising provider for a single configured zone. When
 * actived is set, Initializate configures the SDK with the version, app id and zone id, then
 * subscribes this object to the SDK's availability and playback events. ShowVideo and FetchVideo
 * store a caller's AdvertisingEvent in m_event. The SDK callbacks then report Opened, Finished or
 * Failed, Closed, FetchSuccess or FetchFailed through that event. A video counts as available only
 * when three things agree: the initialized flag, the last availability callback for this zone and
 * the SDK's own check.
 */
using UnityEngine;

using Plugin;
using Plugin.Utility;

namespace Plugin
{
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingAdColony : SingletonDontDestroy<AdvertisingAdColony>,
										IAdvertising,
										IAdvertisingVideo
	{
		// ---------------------------------------------------------
		// configuracion del AdvertisingAdColony
		public bool actived;
		public string AdColonyVersion = "version:1.0,store:google";
		public string AdColonyAppId = "appxxxxxxxxxxxxxxxxx";
		public string AdColonyZoneId = "vzxxxxxxxxxxxxxxxxxx";
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		private int id = Advertising.ADCOLONY;
		/// <summary>
		/// Holds the last availability reported by OnAdAvailabilityChange for AdColonyZoneId; a
		/// report for any other zone clears it.
		/// </summary>
		private bool m_available;
		/// <summary>
		/// Set only by Initializate when actived is true; isAvailableVideo and FetchVideo both
		/// require it.
		/// </summary>
		private bool m_initializer;
		private AdvertisingEvent m_eventAdvertising;
		/// <summary>
		/// Receives the video results. Any non-null event passed to ShowVideo or FetchVideo
		/// replaces it, and calls without an event keep it, so later calls report to the last one
		/// given.
		/// </summary>
		private AdvertisingEvent m_event;
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public AdvertisingAdColony()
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
		public bool DisabledAutomaticFetchVideo
		{
			get {
				// Automatic fetching always reads as disabled, and the setter ignores its value.
				return true;
			}
			set {
				// imposible desactivar en AdColony
			}
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public bool EnabledVideo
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
		public void Initializate (AdvertisingEvent e)
		{
			m_eventAdvertising = e;

			if (actived)
			{
				Debug.Log ("AdvertisingAdColony::Initializate()");

				// Only AdColonyZoneId is configured, and ShowVideo and the availability checks use
				// that same id.
				AdColony.Configure (AdColonyVersion, AdColonyAppId, new string[] { AdColonyZoneId });
				AdColony.OnAdAvailabilityChange += OnAdAvailabilityChange;
				AdColony.OnVideoStarted += OnVideoStarted;
				AdColony.OnVideoFinished += OnVideoFinished;
				AdColony.OnVideoFinishedWithInfo += OnVideoFinishedWithInfo;

				m_initializer = true;
			}
		}

		public bool isInitializer ()
		{
			return m_initializer;
		}
		// ---------------------------------------------------------

		// ---------------------------------------------------------
		public bool ShowVideo(AdvertisingEvent e = null)
		{
			if (e != null)
			{
				m_event = e;
			}

			if (isAvailableVideo ())
			{
				AdColony.ShowVideoAd (AdColonyZoneId);
				return true;
			}
			else if (m_event != null && m_event.CallbackResult != null)
			{
				m_event.CallbackResult (new EventResult (EventTypes.Failed, this));
			}

			return false;
		}

		public void FetchVideo (AdvertisingEvent e = null)
		{
			if (e != null)
			{
				m_event = e;
			}
			// Nothing is requested here. FetchSuccess is reported only when a video is already
			// available; otherwise the method stays silent and leaves later changes to
			// OnAdAvailabilityChange.
			if (m_initializer && m_event != null && m_event.CallbackResult != null && isAvailableVideo ())
			{
				m_event.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
			}
		}

		public bool isAvailableVideo ()
		{
			return m_initializer && m_available && AdColony.IsVideoAvailable (AdColonyZoneId);
		}
		// ---------------------------------------------------------
		
		// ---------------------------------------------------------
		public void OnVideoFinishedWithInfo (AdColonyAd ad_shown)
		{
		}

		public void OnVideoFinished (bool ad_shown)
		{
			if (m_event != null && m_event.CallbackResult != null)
			{
				// Finished or Failed is chosen from ad_shown, and Closed is always sent after it.
				if (ad_shown)
					m_event.CallbackResult (new EventResult (EventTypes.Finished, this));
				else
					m_event.CallbackResult (new EventResult (EventTypes.Failed, this));

				m_event.CallbackResult (new EventResult (EventTypes.Closed, this));
			}
		}

		public void OnVideoStarted ()
		{
			if (m_event != null && m_event.CallbackResult != null)
			{
				m_event.CallbackResult (new EventResult (EventTypes.Opened, this));
			}
		}

		public void OnAdAvailabilityChange (bool availability, string zoneId)
		{
			// Example: availability true for a different zone id gives false here, so FetchFailed
			// is reported even though that other zone has a video.
			m_available = availability && zoneId == AdColonyZoneId;

			if (m_event != null && m_event.CallbackResult != null)
			{
				if (m_available)
					m_event.CallbackResult (new EventResult (EventTypes.FetchSuccess, this));
				else
					m_event.CallbackResult (new EventResult (EventTypes.FetchFailed, this));
			}
		}
		// ---------------------------------------------------------
	}
}
