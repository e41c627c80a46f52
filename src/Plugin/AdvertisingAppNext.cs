/*
 * Registers AppNext as a tracking-only provider. Initializate does nothing; the work happens in
 * InitializateTracking, which runs only when the given Tracking object accepts this provider. It
 * starts the AppNext tracking wrapper, then sends a RequestInitializateTracking web request whose
 * success or failure is only logged. isInitializer returns false in every case, so callers never
 * see this provider as an initialized ad source.
 */
using UnityEngine;

using Plugin;
using Plugin.Utility;

namespace Plugin
{
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingAppNext : SingletonDontDestroy<AdvertisingAppNext>,
										IAdvertising,
										IAdvertisingTracking
	{
		[Header ("Configuration Advertising AppNext:")]
		[Header (" * AppNext se activa según el WebService.")]
		protected bool actived;

		// ---------------------------------------------------------
		private int id = Advertising.APPNEXT;
		
		private bool m_initializer;
		private AdvertisingEvent m_eventAdvertising;
		private AdvertisingEvent m_event;
		// ---------------------------------------------------------
		
		// ---------------------------------------------------------
		public AdvertisingAppNext()
		{
		}

		public int Id
		{
			get {
				return id;
			}
		}

		public string TrackingCode
		{
			get {
				return "AN2";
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
		public void Initializate (AdvertisingEvent e)
		{
		}

		public void InitializateTracking (Tracking tracking)
		{
			if (tracking.IsTracking (this))
			{
				Debug.Log ("AdvertisingAppNext::Initializate()");
				
				AppNextWrappers.Traking ();

				// The request result has no effect beyond the log lines in RequestSucces and
				// RequestFailed.
				RequestInitializateTracking request = new RequestInitializateTracking (new RequestListener (RequestSucces, RequestFailed));
				request.execute ();
			}
		}

		public bool isInitializer ()
		{
			return false;
		}
		// ---------------------------------------------------------
		
		// ---------------------------------------------------------
		protected void RequestSucces(string json)
		{
			Debug.Log ("WebService::RequestAppNextSucces() > " + json);
		}

		protected void RequestFailed(int code)
		{
			Debug.Log ("WebService::RequestAppNextFailed() > http web service error : " + code);
		}
		// ---------------------------------------------------------
	}
}
