/*
 * Registers AppsFlyer as a tracking-only provider with the same flow as AppNext: Initializate is
 * empty, and all work happens in InitializateTracking. When the given Tracking object accepts this
 * provider, it starts the AppsFlyer wrapper with AppsFlyerDevKey and sends a
 * RequestInitializateTracking web request. The request outcome is only written to the log, and
 * isInitializer returns false whatever happens.
 */
using UnityEngine;

using Plugin;
using Plugin.Utility;

namespace Plugin
{
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingAppsFlyer : SingletonDontDestroy<AdvertisingAppsFlyer>,
										IAdvertising,
										IAdvertisingTracking
	{
		[Header ("Configuration Advertising AppsFlyer:")]
		[Header (" * AppsFlyer se activa según el WebService.")]
		protected bool actived;

		/// <summary>
		/// Passed unchanged to the AppsFlyer wrapper when tracking starts and used nowhere else.
		/// </summary>
		public string AppsFlyerDevKey = "xxxxxxxxxxxxxxxxx";

		// ---------------------------------------------------------
		private int id = Advertising.APPSFLYER;
		
		private bool m_initializer;
		private AdvertisingEvent m_eventAdvertising;
		private AdvertisingEvent m_event;
		// ---------------------------------------------------------
		
		// ---------------------------------------------------------
		public AdvertisingAppsFlyer()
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
				return "AF2";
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
				Debug.Log ("AdvertisingAppsFlyer::Initializate()");
				
				// The wrapper starts before the web request is sent, and nothing here depends on
				// how that request ends.
				AppFlyerWrappers.Traking (AppsFlyerDevKey);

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
			Debug.Log ("WebService::RequestAppsFlyerSucces() > " + json);
		}

		protected void RequestFailed(int code)
		{
			Debug.Log ("WebService::RequestAppsFlyerFailed() > http web service error : " + code);
		}
		// ---------------------------------------------------------
	}
}
