/*
 * Coordinates several ad network components attached to the same GameObject, sorting them into
 * lookup tables by the formats they report and routing interstitial, rewarded video, banner and
 * tracking calls to them by numeric id. Interstitials and videos are shown by walking a priority
 * list of ids, optionally starting from a rotation index kept in PlayerPrefs, with coroutines that
 * wait on flags set by the networks' event callbacks. A connectivity poll started in Start
 * rebuilds the tables whenever the device connects or changes network type, then prefetches
 * missing ads and asks a web service for a priority configuration. That configuration arrives as
 * JSON in RequestPrioritySucces and overwrites the inspector settings, priority lists and tracking
 * setup. The static-looking event handlers reach this shared state through the singleton Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Plugin;
using Plugin.Utility;

namespace Plugin
{
	public class Advertising : SingletonDontDestroy<Advertising>
	{
		#region Constantes

		/// <summary>
		/// Never assigned, so it is 0, the same value as the default advertisingId parameter of the
		/// Show and Fetch methods; none of the default priority lists contains it.
		/// </summary>
		public static readonly int OFFERWALL;

		/// <summary>
		/// Network ids used as keys in the format tables and as entries of the priority lists; a
		/// list entry reaches a network only if that component's Id reports the same number. The
		/// comma-separated priority strings from the web service are parsed into these same ids.
		/// </summary>
		public static readonly int FACEBOOK   = 1;
		public static readonly int HEYZAP     = 2;
		public static readonly int ADMOBILE   = 3;
		public static readonly int APPLOVIN   = 4;
		public static readonly int UNITYADS   = 5;
		public static readonly int STARTAPP   = 6;
		public static readonly int ADCOLONY   = 7;
		public static readonly int VUNGLE     = 8;
		public static readonly int CHARTBOOST = 9;
		public static readonly int SUPERSONIC = 10;
		public static readonly int APPNEXT    = 11;
		public static readonly int APPSFLYER  = 12;
		public static readonly int POLLFISH   = 13;

		#endregion

		#region Main Configurations

		/// <summary>
		/// Sustituya las configuraciones del servicio web para cada anuncio.
		/// </summary>
		[Header ("Configuration Advertising:")]
		public bool           useWebService             = true;
		/// <summary>
		/// Actualice el estado de la conexión a la red.
		/// </summary>
		public float          updateStateNetwork        = 2f;

		/// <summary>
		/// Habilitar automáticamente la rotación del vídeo.
		/// </summary>
		public bool           enableRotationVideo       = false;
		/// <summary>
		/// Enable automatic rotation interstitial
		/// </summary>
		public bool           enableRotationInterstitial = true;

		/// <summary>
		/// Establece la frecuencia en la que un intertitial se muestra en función de su prioridad seleccionado.
		/// </summary>
		public int frequencyInterstitial    = 3;
		/// <summary>
		/// Set the frecuency in that a video is showed with this priority selected.
		/// </summary>
		public int frequencyVideo;

		/// <summary>
		/// Call counters for the frequency gates in ShowInterstitialPriority and ShowVideoPriority;
		/// they live only in memory and restart at 0 each run, unlike the rotation index saved in
		/// PlayerPrefs.
		/// </summary>
		private int m_frequencyInterstitial = 0;
		private int m_frequencyVideo        = 0;

		/// <summary>
		/// Habilitar la oferta en la pared.
		/// </summary>
		[Header ("Configuration default:")]
		public bool             enableOfferwall      = true;

		/// <summary>
		/// Overwritten by the BGV flag of the web configuration, where any nonzero number means
		/// true.
		/// </summary>
		public bool             enableBannerGameplay = true;

		/// <summary>
		/// Prioridad por defecto
		/// </summary>
		public int[]         priorityInterstital    = new int[] {FACEBOOK, HEYZAP, ADMOBILE, APPLOVIN, UNITYADS, STARTAPP, ADCOLONY, VUNGLE};
		/// <summary>
		/// Order walked by ShowInterstitialIn, ShowInterstitialOut and ShowInterstitialOutAndQuit;
		/// the ES list of the web configuration replaces it, as PRIORIDAD replaces
		/// priorityInterstital.
		/// </summary>
		public int[]         priorityInterstitalOut = new int[] {FACEBOOK, HEYZAP, APPLOVIN, UNITYADS, STARTAPP, ADCOLONY, VUNGLE};
		/// <summary>
		/// Video order for ShowVideoPriority, replaced by the PV list; ids with no video network in
		/// the table are skipped when walked.
		/// </summary>
		public int[]         priorityVideo          = new int[] {UNITYADS, HEYZAP, POLLFISH, APPLOVIN, ADCOLONY, VUNGLE};


		[Header ("Configuration debug:")]
		public bool	debugRequestPriority = false;
		/// <summary>
		/// JSON text passed straight to RequestPrioritySucces on every Initializate while
		/// debugRequestPriority is set, in place of the web request; in that mode parse exceptions
		/// are also logged.
		/// </summary>
		[Multiline(20)] public string requestPriority = string.Empty;

		#endregion

		#region Events Listener 

		/// <summary>
		/// Raised by the connectivity poll on a connect or network-type change, after the tables
		/// have been rebuilt; OnNetworkDisconnected fires when a connected state turns
		/// disconnected.
		/// </summary>
		public static Action OnNetworkConnected;
		public static Action OnNetworkDisconnected;

		#endregion

		#region Members    

		/// <summary>
		/// Obtener la lista de todos los anuncios generales.
		/// </summary>
		public Dictionary<int, IAdvertising> Advertisings 
		{
			// Returns the live table, not a copy; Initializate assigns a new dictionary on each
			// run, so a reference kept across a reconnect no longer reflects the current tables.
			// The same holds for the other table properties.
			get
			{
				return m_advertisings;
			}
		}

		/// <summary>
		/// Obtener la lista de los vídeos de todos los anuncios.
		/// </summary>
		public Dictionary<int, IAdvertisingVideo> AdvertisingsVideo 
		{
			get
			{
				return m_advertisingsVideo;
			}
		}

		/// <summary>
		/// Obtener la lista de interstitials de todos los anuncios.
		/// </summary>
		public Dictionary<int, IAdvertisingInterstitial> AdvertisingInterstitial
		{
			get
			{
				return m_advertisingsInterstitial;
			}
		}

		/// <summary>
		/// Obtener la lista de banners de todos los anuncios.
		/// </summary>
		public Dictionary<int, IAdvertisingBanner> AdvertisingBanner
		{
			get
			{
				return m_advertisingsBanner;
			}
		}

		/// <summary>
		/// Obtener la lista de los anuncios para el seguimiento.
		/// </summary>
		public Dictionary<int, IAdvertisingTracking> AdvertisingTracking
		{
			// Unlike the other tables, this one holds every tracking component, active or not;
			// they are switched on later by the web configuration or by Tracking().
			get
			{
				return m_advertisingsTracking;
			}
		}

		/// <summary>
		/// Rotation start index for interstitials, persisted in PlayerPrefs so it survives
		/// restarts; the first read writes 0 when the key is missing, and the setter saves at once,
		/// one save per shown ad.
		/// </summary>
		public static int CurrentPriorityInterstitial
		{
			get
			{
				if (!PlayerPrefs.HasKey (ADVERTISING_CURRENT_PRIORITY_INTERSTITAL))
				{
					PlayerPrefs.SetInt (ADVERTISING_CURRENT_PRIORITY_INTERSTITAL, 0);
					PlayerPrefs.Save ();
				}
				
				return PlayerPrefs.GetInt (ADVERTISING_CURRENT_PRIORITY_INTERSTITAL);
			}
			set
			{
				PlayerPrefs.SetInt (ADVERTISING_CURRENT_PRIORITY_INTERSTITAL, value);
				PlayerPrefs.Save ();
			}
		}

		/// <summary>
		/// Same persistence as CurrentPriorityInterstitial under its own key; it is read and
		/// advanced only while enableRotationVideo is on.
		/// </summary>
		public static int CurrentPriorityVideo
		{
			get
			{
				if (!PlayerPrefs.HasKey (ADVERTISING_CURRENT_PRIORITY_VIDEO))
				{
					PlayerPrefs.SetInt (ADVERTISING_CURRENT_PRIORITY_VIDEO, 0);
					PlayerPrefs.Save ();
				}
				
				return PlayerPrefs.GetInt (ADVERTISING_CURRENT_PRIORITY_VIDEO);
			}
			set
			{
				PlayerPrefs.SetInt (ADVERTISING_CURRENT_PRIORITY_VIDEO, value);
				PlayerPrefs.Save ();
			}
		}

		#endregion

		#region Sistema Core

		/// <summary>
		/// Calls the base Awake before Initializate, so any singleton setup it performs happens
		/// before the networks are initialized.
		/// </summary>
		public override void Awake ()
		{           
			base.Awake();

			Initializate ();
		}

		private void Start ()
		{
			// Starts the endless connectivity poll; when the device is online, its first pass sees
			// m_connection still false, treats it as a connect and calls Initializate a second
			// time.
			StartCoroutine (UpdateConnectedNetwork());
		}

		/// <summary>
		/// Rebuilds all five tables from the components on this GameObject, starting each from an
		/// empty dictionary, so it can run again on every reconnect. Interstitial and video tables
		/// keep only networks that are active, enabled for that format and initialized; banners
		/// need only active and enabled. Two components reporting the same Id make Dictionary.Add
		/// throw an ArgumentException.
		/// </summary>
		protected void Initializate()
		{
			Debug.Log("Advertising::Initializate()");

			// Obtener la lista de los anuncios.
			m_advertisings = new Dictionary<int, IAdvertising>();

			IAdvertising[] advertising = GetComponents<IAdvertising>();
			foreach (var item in advertising)
			{
				// A network is initialized only once. Every active network that reports initialized
				// is kept, since Initializate on the network can fail.
				if (item.Actived && !item.isInitializer())
				{
					item.Initializate (EventInterstitialPriority);
				}

				if (item.Actived && item.isInitializer())
				{
					m_advertisings.Add(item.Id,item);
				}
			}

			// Obtener la lista de anuncios interstitial.
			m_advertisingsInterstitial = new Dictionary<int, IAdvertisingInterstitial>();

			IAdvertisingInterstitial[] advertisingInterstitial = GetComponents<IAdvertisingInterstitial>();
			foreach (var item in advertisingInterstitial)
			{
				if (item.Actived && item.EnabledInterstitial && item.isInitializer())
				{
					m_advertisingsInterstitial.Add(item.Id,item);
				}
			}

			// Obtener la lista de anuncios de vídeo.
			m_advertisingsVideo = new Dictionary<int, IAdvertisingVideo>();

			IAdvertisingVideo[] advertisingVideo = GetComponents<IAdvertisingVideo>();
			foreach (var item in advertisingVideo)
			{
				if (item.Actived && item.EnabledVideo && item.isInitializer())
				{
					m_advertisingsVideo.Add(item.Id,item);
				}
			}

			// Obtener la lista de anuncios de banner.
			m_advertisingsBanner = new Dictionary<int, IAdvertisingBanner>();

			IAdvertisingBanner[] advertisingBanner = GetComponents<IAdvertisingBanner>();
			foreach (var item in advertisingBanner)
			{
				if (item.Actived && item.EnabledBanner)
				{
					m_advertisingsBanner.Add(item.Id,item);
				}
			}

			// Obtener la lista de Tracking Event.
			m_advertisingsTracking = new Dictionary<int, IAdvertisingTracking>();

			IAdvertisingTracking[] advertisingTracking = GetComponents<IAdvertisingTracking>();
			foreach (var item in advertisingTracking)
			{
				// Added with no Actived or isInitializer check.
				m_advertisingsTracking.Add(item.Id,item);
			}

			// The request object is built once, only with web service use on and debug off; later
			// reconnects reuse it, and while it is null the prefetch and request step of
			// UpdateConnectedNetwork never runs.
			if (!debugRequestPriority && useWebService && m_requestPriority == null) {
				m_requestPriority = new RequestPriority (WebService.VERSION, new RequestListener (
					new RequestListenerSucces (RequestPrioritySucces),
					new RequestListenerFailure (RequestPriorityFailed)));
			}

			if (debugRequestPriority) {
				// Runs synchronously, so each reconnect reapplies the debug JSON as well.
				RequestPrioritySucces (requestPriority);
			}

			// Stays true once set; it is one of the gates for the prefetch in
			// UpdateConnectedNetwork.
			m_initializate = true;
		}

		/// <summary>
		/// Asks each interstitial and video network in the tables that has nothing loaded to fetch,
		/// passing null so no per-call listener is attached.
		/// </summary>
		protected void AutomaticAllFetch ()
		{
			foreach (var	item in m_advertisingsInterstitial)
			{
				if (!item.Value.isAvailableInterstitial())
				{
					item.Value.FetchInterstitial(null);
				}
			}

			foreach (var item in m_advertisingsVideo)
			{
				if (!item.Value.isAvailableVideo())
				{
					item.Value.FetchVideo (null);
				}
			}
		}

		/// <summary>
		/// Applies the web configuration: the root must hold a PRIORIDAD array whose first object
		/// carries the settings, and later elements are ignored. Each key is optional and only
		/// overwrites its own field. Integers are cast through long, so a value of another type
		/// throws and the catch stops parsing, leaving keys already applied in place. Example:
		/// {"PRIORIDAD":[{"OC":2,"PV":"5,2"}]} sets frequencyInterstitial to 2 and priorityVideo to
		/// {5, 2}.
		/// </summary>
		protected void RequestPrioritySucces (string json)
		{
			Debug.Log ("Advertising::RequestPrioritySucces() > " + json);

			try
			{
				// True only while this method runs and cleared on both exit paths;
				// UpdateConnectedNetwork skips its prefetch and request while it is set.
				m_request = true;

				// A root that is not a JSON object leaves result null, so ContainsKey throws and
				// the catch absorbs it.
				Dictionary<string, object> result = Json.Deserialize(json) as Dictionary<string, object>;

				if (result.ContainsKey ("PRIORIDAD"))
				{
					List<object> priority = result["PRIORIDAD"] as List<object>;
					if (priority.Count > 0)
					{
						Dictionary<string, object> config = priority[0] as Dictionary<string, object>;

						if (config.ContainsKey ("OC")) {
							frequencyInterstitial = (int)(long)config["OC"];
						}

						if (config.ContainsKey ("OW")) {
							// Any nonzero number enables the flag, so 2 or -1 both read as true.
							enableOfferwall = (long)config["OW"] == 0 ?	false : true;
						}

						if (config.ContainsKey ("CA")) {
							enableRotationInterstitial = (long)config["CA"] == 0 ? false : true;
						}

						if (config.ContainsKey ("CAV")) {
							enableRotationVideo = (long)config["CAV"] == 0 ? false : true;
						}

						if (config.ContainsKey ("PRIORIDAD")) {
							// Comma-separated ids, e.g. "3,1,4" becomes {3, 1, 4}; an empty or
							// non-numeric entry makes int.Parse throw, ending the parse with this
							// list unchanged.
							priorityInterstital = Array.ConvertAll(((string)config["PRIORIDAD"]).Split(','), 
								new Converter<string, int>(s => int.Parse(s))); 
						}

						if (config.ContainsKey ("ES")) {
							priorityInterstitalOut = Array.ConvertAll(((string)config["ES"]).Split(','), 
								new Converter<string, int>(s => int.Parse(s))); 
						}

						if (config.ContainsKey ("PV")) {
							priorityVideo = Array.ConvertAll(((string)config["PV"]).Split(','), 
								new Converter<string, int>(s => int.Parse(s))); 
						}

						if (config.ContainsKey ("BGV")) {
							enableBannerGameplay = (long)config["BGV"] == 0 ? 
								false : true;
						}

						// Versión con los nuevos tracking
						switch (WebService.VERSION)
						{
							// Only version 2 reads per-network tracking: each tracking component
							// looks for a key equal to its TrackingCode, and an absent key leaves
							// that network untouched.
							case 2:
								foreach (var item in m_advertisingsTracking)
								{	
									if (config.ContainsKey (item.Value.TrackingCode))
									{
										Tracking tracking = new Tracking ();

										string s = (string)config[item.Value.TrackingCode];
										// "0" skips the network without activating it. A single
										// other character sets force only when it is "1"; a longer
										// string is read as comma-separated floats with invariant
										// culture and force stays false. Example: "1" gives force
										// true and no values, "0.5,2" gives values {0.5, 2} and
										// force false.
										if (s == "0"){
											continue;
										}

										if (config.ContainsKey ("BV")) {
											// BV, when present, is copied into tracking.build of
											// every activated tracking entry.
											tracking.build = (int)(long)config["BV"];
										}

										tracking.force = s.Length  == 1  ? s == "1" ? true : false : false;
										if (s.Length > 1) {
											tracking.values = Array.ConvertAll (s.Split(','), 
												new Converter<string, float>(s1 => float.Parse(s1, System.Globalization.CultureInfo.InvariantCulture))); 
										}

										// The network is switched on before InitializateTracking,
										// whatever its inspector state was.
										item.Value.Actived = true;
										item.Value.InitializateTracking (tracking);
									}
								}
								break;
						}

						// Facebook ID
						if (config.ContainsKey ("FBID") && (string)config["FBID"] != String.Empty)
						{
							// A non-empty FBID switches the Audience Network component on as an
							// interstitial network with that placement id and initializes it with
							// the same listener the other networks get. It joins the interstitial
							// table only if it reports initialized right after Initializate
							// returns.
							AdvertisingAudienceNetwork.Instance.Actived					= true;
							AdvertisingAudienceNetwork.Instance.AudienceNetworkPlacementId = (string)config["FBID"];
							AdvertisingAudienceNetwork.Instance.EnabledInterstitial		= true;

							AdvertisingAudienceNetwork.Instance.Initializate (EventInterstitialPriority);

							if (AdvertisingAudienceNetwork.Instance.Actived && AdvertisingAudienceNetwork.Instance.EnabledInterstitial && AdvertisingAudienceNetwork.Instance.isInitializer())
							{
								m_advertisingsInterstitial.Add(AdvertisingAudienceNetwork.Instance.Id, AdvertisingAudienceNetwork.Instance);
							}
						}
					}
				}

				m_request = false;
			}
			catch (Exception e) {
				// Exceptions are swallowed and logged only in debug mode; m_request is still
				// cleared so the next connect can run the request again.
				if(debugRequestPriority) {
					Debug.LogException (e);
				}
				m_request = false;
			}

		}

		/// <summary>
		/// Only logs the HTTP code; settings already in effect stay, and the next connect event
		/// executes the request again.
		/// </summary>
		protected void RequestPriorityFailed(int code)
		{
			Debug.Log("Advertising Request http web service error : " + code);
		}

		#endregion

		#region API Reclamos

		public void ShowInterstitialIn(AdvertisingEvent events = null)
		{
			Debug.Log ("ShowInterstitialIn");

			// Stores events as the caller listener and walks priorityInterstitalOut with
			// EventInterstitialPriority, the same path ShowInterstitialOut takes. Replacing
			// m_eventShowInterstitial while an earlier show is running redirects that show's
			// callbacks to the new listener.
			m_eventShowInterstitial = events;
			StartCoroutine (RoutineShowInterstital (EventInterstitialPriority, priorityInterstitalOut));
		}

		public void ShowInterstitialOut(AdvertisingEvent events = null)
		{
			Debug.Log ("ShowInterstitialOut");

			m_eventShowInterstitial = events;
			StartCoroutine (RoutineShowInterstital (EventInterstitialPriority, priorityInterstitalOut));
		}

		public void ShowInterstitialOutAndQuit(AdvertisingEvent events = null)
		{
			Debug.Log ("ShowInterstitialOutAndQuit");

			m_eventShowInterstitial = events;
			// Offline, the app quits at once without calling events. Online, the quit-time handler
			// ends the app after the ad fails, is skipped, finishes or closes, and the routine
			// quits too if no network could show.
			if (isConnectedNetwork ()) {
				StartCoroutine (RoutineShowInterstital (EventInterstitialOutAndQuit, priorityInterstitalOut));
			} else {
				Application.Quit ();
			}
		}

		/// <summary>
		/// Muestra automítico, antepone la prioridad
		/// </summary>
		/// <param name="events">Events.</param>
		public void ShowInterstitialPriority(AdvertisingEvent events = null)
		{
			m_eventShowInterstitial = events;
			// Frequency gate: with frequencyInterstitial 3, calls one and two only count up to 1
			// and 2, and the third starts the show and resets to 0. A setting of 0 or 1 shows on
			// every call. Calls that are gated out never invoke events.
			m_frequencyInterstitial++;
			if (m_frequencyInterstitial >= frequencyInterstitial) {			
				StartCoroutine (RoutineShowInterstital (EventInterstitialPriority, priorityInterstital));
				m_frequencyInterstitial = 0;
			} else {
				Debug.Log ("Advertising::Show() > '" + m_frequencyInterstitial + "'");		
			}
		}

		/// <summary>
		/// Field initializers cannot use "this", so the handler goes through the singleton
		/// Instance. FetchSuccess releases the fetch wait and Failed moves the rotation on. The
		/// other event types are forwarded to the caller's listener when there is one, and Closed
		/// also ends the show.
		/// </summary>
		AdvertisingEvent EventInterstitialPriority    = new AdvertisingEvent {CallbackResult = (e) => {
			switch (e.EventType)
		    {
				case EventTypes.FetchSuccess   : SingletonDontDestroy<Advertising>.Instance.FethInterstitial (); break;
				case EventTypes.Failed  : SingletonDontDestroy<Advertising>.Instance.NextInterstitial (); break;

				case EventTypes.Opened  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.Opened, e.Advertising)); break;
				case EventTypes.Skipped  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.Skipped, e.Advertising)); break;
				case EventTypes.Finished  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.Finished, e.Advertising)); break;
				case EventTypes.Closed  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.Closed, e.Advertising)); SingletonDontDestroy<Advertising>.Instance.CloseInterstitial (); break;
		    }
		}};

		/// <summary>
		/// Handler for the quit-time show: it forwards every event to the caller's listener, then
		/// quits after Failed, Skipped, Finished and Closed. FetchSuccess and Opened only forward,
		/// and FetchSuccess does not release the fetch wait, which this path skips anyway.
		/// </summary>
		AdvertisingEvent EventInterstitialOutAndQuit    = new AdvertisingEvent {CallbackResult = (e) => {
			switch (e.EventType)
			{
				case EventTypes.FetchSuccess   : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.FetchSuccess, e.Advertising)); break;

				case EventTypes.Failed  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.Failed, e.Advertising)); Application.Quit(); break;
				case EventTypes.Opened  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.Opened, e.Advertising)); break;
				case EventTypes.Skipped  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.Skipped, e.Advertising)); Application.Quit(); break;
				case EventTypes.Finished  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.Finished, e.Advertising)); Application.Quit(); break;
				case EventTypes.Closed  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowInterstitial.CallbackResult(new EventResult (EventTypes.Closed, e.Advertising)); Application.Quit(); break;
			}
		}};

		/// <summary>
		/// Caller listener of the current interstitial or video show; there is one slot per format,
		/// so overlapping shows of the same format share it.
		/// </summary>
		private AdvertisingEvent m_eventShowInterstitial = null;
		private AdvertisingEvent m_eventShowVideo = null;

		/// <summary>
		/// Flags the coroutines poll each frame: the Feth flags record that an ad loaded, the Next
		/// flags report a failure asking for the next network, and the Close flags report a closed
		/// ad that ends the show. The event handlers set them through Instance.
		/// </summary>
		private bool m_cancel         = false;
		private bool m_fethInterstitial = false;
		private bool m_nextInterstitial = false;
		private bool m_closeInterstitial = false;
		private bool m_isWaitFechInterstitial = false;
		private bool m_fethVideo = false;
		private bool m_nextVideo = false;
		private bool m_closeVideo = false;

		/// <summary>
		/// Acts only while a show is blocked in WaitFetchInterstitial and does nothing otherwise.
		/// It sets m_cancel and releases the wait, and the routine then clears m_cancel and exits
		/// without showing. Since this sets the fetch flag for good, later shows no longer wait for
		/// a fetch.
		/// </summary>
		public void CancelInterstitial()
		{
			if (!m_isWaitFechInterstitial)
				return;
			
			m_cancel = true;
			FethInterstitial();
		}

		/// <summary>
		/// Walks list once, trying networks in turn. With rotation on it starts at the saved index:
		/// for a list of 7 and saved index 3 it tries positions 3, 4, 5, 6, 0, 1, 2 and saves 4
		/// once any of them is shown. Unsupported ids are skipped, and supported ids with nothing
		/// loaded get a fetch and are passed over. Reaching the end of the list reports Failed with
		/// a null network.
		/// </summary>
		IEnumerator RoutineShowInterstital(AdvertisingEvent listener, int[] list) 
		{
			// Every show first blocks until some interstitial reports FetchSuccess through
			// EventInterstitialPriority. m_fethInterstitial is never reset in this class, so after
			// the first success this wait passes at once. The quit-time ad does not wait, so the app
			// still quits when nothing has loaded.
			if (listener != EventInterstitialOutAndQuit)
				yield return StartCoroutine (WaitFetchInterstitial());

			if (m_cancel) {
				Debug.Log ("Cancel ShowInterstitial");
				m_cancel = false;
				yield break;
			}

			for (int i = 0; i < list.Length; i++) 
			{
				// With rotation off, index is just i, so the list is tried from its head every
				// time.
				int index = enableRotationInterstitial ? (i + CurrentPriorityInterstitial) % list.Length : i;

				Debug.Log ("> ShowInterstitial >> " + index);

				if (isSupportInterstitial (list [index]) == false)
					continue;

				if (isAvailableInterstitial (list [index]))
				{
					if (enableRotationInterstitial)
						CurrentPriorityInterstitial = (CurrentPriorityInterstitial + 1) % list.Length;
					
					Debug.Log ("  ShowInterstitial >> " + index);
					// Both flags are cleared before showing so a result left over from an earlier
					// ad cannot end the wait below.
					m_nextInterstitial = false;
					m_closeInterstitial = false;
					ShowInterstitial (listener, list [index]);
				} else {
					Debug.Log ("  FetchInterstitial >> " + index);
					FetchInterstitial (null, list [index]);
					continue;
				}

				// Waits for a Failed event (NextInterstitial) before trying the next network; once
				// the shown ad closes, the show is over.
				yield return StartCoroutine (WaitNextInterstitial());
				if (m_closeInterstitial)
					yield break;
			}

			// Reached once every entry was skipped, left loading or failed in turn.
			if (m_eventShowInterstitial != null && m_eventShowInterstitial.CallbackResult != null) {
				m_eventShowInterstitial.CallbackResult (new EventResult (EventTypes.Failed, null));
			}

			if (listener == EventInterstitialOutAndQuit) {
				Application.Quit ();
			}
		}

		/// <summary>
		/// Polls once per frame; it consumes m_nextInterstitial but leaves m_closeInterstitial set,
		/// so the caller can tell a close from a failure.
		/// </summary>
		private IEnumerator WaitNextInterstitial()
		{
			while (!m_nextInterstitial && !m_closeInterstitial) {
				yield return 0;
			}

			m_nextInterstitial = false;
		}

		/// <summary>
		/// Marks the routine as waiting so CancelInterstitial can act; it returns at once if a
		/// fetch succeeded earlier.
		/// </summary>
		private IEnumerator WaitFetchInterstitial()
		{
			m_isWaitFechInterstitial = true;
			while (!m_fethInterstitial) {
				yield return 0;
			}

			m_isWaitFechInterstitial = false;
		}

		void NextInterstitial(){
			m_nextInterstitial = true;
		}

		void FethInterstitial(){
			m_fethInterstitial = true;
		}

		// A close that follows a failure still moves the rotation on.
		void CloseInterstitial(){
			m_closeInterstitial = !m_nextInterstitial;
		}

		#endregion

		#region Video rewarded

		/// <summary>
		/// Same per-frame polling as WaitNextInterstitial, on the video flags.
		/// </summary>
		private IEnumerator WaitNextVideo()
		{
			while (!m_nextVideo && !m_closeVideo) {
				yield return 0;
			}

			m_nextVideo = false;
		}

		void NextVideo(){
			m_nextVideo = true;
		}

		void FethVideo(){
			m_fethVideo = true;
		}

		void CloseVideo(){
			m_closeVideo = !m_nextVideo;
		}

		public void ShowVideoPriority(AdvertisingEvent events = null)
		{
	        m_eventShowVideo = events;
	        // frequencyVideo has no initializer and no web configuration key, so unless set in the
	        // inspector it is 0 and every call starts a show.
	        m_frequencyVideo++;

			if (m_frequencyVideo >= frequencyVideo) {			
				StartCoroutine (RoutineShowVideo(EventVideoPriority, priorityVideo));
				m_frequencyVideo = 0;
			} else {
				Debug.Log ("Advertising::ShowVideoPriority() > '" + m_frequencyVideo + "'");		
			}
		}

		/// <summary>
		/// Video counterpart of EventInterstitialPriority: FetchSuccess sets m_fethVideo, Failed
		/// asks for the next network, other events go to m_eventShowVideo, and Closed also ends the
		/// show.
		/// </summary>
		AdvertisingEvent EventVideoPriority    = new AdvertisingEvent {CallbackResult = (e) => {
			switch (e.EventType)
			{
				case EventTypes.FetchSuccess   : SingletonDontDestroy<Advertising>.Instance.FethVideo (); break;
				case EventTypes.Failed  : SingletonDontDestroy<Advertising>.Instance.NextVideo (); break;

				case EventTypes.Opened  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo.CallbackResult(new EventResult (EventTypes.Opened, e.Advertising)); break;
				case EventTypes.Skipped  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo.CallbackResult(new EventResult (EventTypes.Skipped, e.Advertising)); break;
				case EventTypes.Finished  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo.CallbackResult(new EventResult (EventTypes.Finished, e.Advertising)); break;
				case EventTypes.Closed  : if (SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo != null && SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo.CallbackResult != null) SingletonDontDestroy<Advertising>.Instance.m_eventShowVideo.CallbackResult(new EventResult (EventTypes.Closed, e.Advertising)); SingletonDontDestroy<Advertising>.Instance.CloseVideo (); break;
			}
		}};

		/// <summary>
		/// Same walk as RoutineShowInterstital over video networks, using CurrentPriorityVideo and
		/// enableRotationVideo, but with no fetch wait, no cancel and no quit case. When nothing is
		/// loaded yet it starts fetches and reports Failed in the same frame.
		/// </summary>
		IEnumerator RoutineShowVideo(AdvertisingEvent listener, int[] list) 
		{
			for (int i = 0; i < list.Length; i++) 
			{
				int index = enableRotationVideo ? (i + CurrentPriorityVideo) % list.Length : i;

				Debug.Log ("> ShowVideo >> " + index);

				if (isSupportVideo (list [index]) == false)
					continue;

				if (isAvailableVideo (list [index])) 
				{
					if (enableRotationVideo)
						CurrentPriorityVideo = (CurrentPriorityVideo + 1) % list.Length;

					Debug.Log ("  ShowVideo >> " + index);
					m_nextVideo = false;
					m_closeVideo = false;
					ShowVideo (listener, list [index]);
				} else {
					Debug.Log ("  FetchInterstitial >> " + index);
					FetchVideo (null, list [index]);
					continue;
				}

				// Waits for Failed through EventVideoPriority before trying the next video
				// network; once the shown video closes, the show is over.
				yield return StartCoroutine (WaitNextVideo());
				if (m_closeVideo)
					yield break;
			}
		
			if (m_eventShowVideo != null && m_eventShowVideo.CallbackResult != null) {
				m_eventShowVideo.CallbackResult (new EventResult (EventTypes.Failed, null));
			}
		}

		#endregion

		#region Interfaces

		/// <summary>
		/// Does nothing offline or for an id missing from the interstitial table. Entries were
		/// added only after reporting initialized, so the fetch branch runs only if a network later
		/// reports otherwise. The events passed here go to the network, not to
		/// m_eventShowInterstitial.
		/// </summary>
		public void ShowInterstitial(AdvertisingEvent events = null, int advertisingId = 0)
		{
			Debug.Log ("Advertising::ShowInterstitial() > '" + advertisingId + "'");

			if (isConnectedNetwork ())
			{
				if (isSupportInterstitial (advertisingId))
				{
					IAdvertisingInterstitial advertising = m_advertisingsInterstitial [advertisingId];
					if (advertising.isInitializer ())
					{
						advertising.ShowInterstitial (events);
					} else {
						Debug.Log ("Advertising::ShowInterstitial() > Not available advertising '" + advertisingId + "'");

						if (!advertising.DisabledAutomaticFetchInterstitial) {
							advertising.FetchInterstitial (events);
						}
					}
				} else {
					Debug.Log ("Advertising::ShowInterstitial() > Not support interstitial '" + advertisingId + "'");
				}
			} else {
				Debug.Log ("Advertising::ShowInterstitial() > Disconnect Network.");
			}
		}

		/// <summary>
		/// Fetches for any initialized network without checking whether an ad is already loaded,
		/// unlike FetchVideo.
		/// </summary>
		public void FetchInterstitial(AdvertisingEvent events = null, int advertisingId = 0){
			
			Debug.Log ("Advertising::FetchInterstitial() > '" + advertisingId + "'");

			if (isConnectedNetwork ()) {
				if (isSupportInterstitial (advertisingId)) {
					IAdvertisingInterstitial advertising = m_advertisingsInterstitial [advertisingId];
					if (advertising.isInitializer ()) {
						advertising.FetchInterstitial (events);
					}
				} else {
					Debug.Log ("Advertising::FetchInterstitial() > Not support interstitial '" + advertisingId + "'");
				}
			} else {
				Debug.Log ("Advertising::FetchInterstitial() > Disconnect Network.");
			}
		}

		public void ShowVideo(AdvertisingEvent events = null, int advertisingId = 0)
		{
			Debug.Log ("Advertising::ShowVideo() > '" + advertisingId + "'");

			if (isConnectedNetwork ())
			{
				if (isSupportVideo (advertisingId))
				{
					IAdvertisingVideo advertising = m_advertisingsVideo [advertisingId];

					if (advertising.isInitializer ()) {
						advertising.ShowVideo (events);
					} else {
						Debug.Log ("Advertising::ShowVideo() > Not available advertising '" + advertisingId + "'");

						if (!advertising.DisabledAutomaticFetchVideo) {
							advertising.FetchVideo (events);
						}
					}
				} else {
					Debug.Log ("Advertising::ShowVideo() > Not support video '" + advertisingId + "'");
				}
			} else {
				Debug.Log ("Advertising::ShowVideo() > Disconnect Network.");
			}
		}

		/// <summary>
		/// Skips the fetch while a video is already loaded, so repeated calls through here do not
		/// request again.
		/// </summary>
		public void FetchVideo(AdvertisingEvent events = null, int advertisingId = 0)
		{
			Debug.Log ("Advertising::FetchVideo() > '" + advertisingId + "'");

			if (isConnectedNetwork ())
			{
				if (isSupportVideo (advertisingId)) {
					IAdvertisingVideo advertising = m_advertisingsVideo [advertisingId];

					if (advertising.isInitializer () && !advertising.isAvailableVideo ()) {
						advertising.FetchVideo (events);
					}
				} else {
					Debug.Log ("Advertising::FetchVideo() > Not support video '" + advertisingId + "'");
				}
			} else {
				Debug.Log ("Advertising::FetchVideo() > Disconnect Network.");
			}
		}

		public bool isConfigurateBanner(int advertisingId)
		{
			if (isSupportBanner (advertisingId)) 
			{
				IAdvertisingBanner advertising = m_advertisingsBanner[advertisingId];
				return advertising.isConfigurateBanner ();
			}

			return false;
		}

		/// <summary>
		/// Returns the network's own result, or false for an id missing from the banner table.
		/// </summary>
		public bool ConfigurateBanner(int advertisingId, AdvertisingEvent events = null)
		{
			Debug.Log ("Advertising::ConfigurateBanner() > '" + advertisingId + "'");

			if (isSupportBanner (advertisingId)) 
			{
				IAdvertisingBanner advertising = m_advertisingsBanner[advertisingId];
				return advertising.ConfigurateBanner (events);
			} else {
				Debug.Log ("Advertising::ShowBanner() > Not support banner '" + advertisingId + "'");
			}

			return false;
		}

		public void FetchBanner(int advertisingId = 0)
		{
			Debug.Log ("Advertising::FetchBanner() > '" + advertisingId + "'");

			if (isConnectedNetwork ())
			{
				if (isSupportBanner (advertisingId)) {
					IAdvertisingBanner advertising = m_advertisingsBanner [advertisingId];

					// A banner must be configured first, and one that has already loaded is not
					// fetched again.
					if (advertising.isConfigurateBanner () && !advertising.isAvailableBanner ()) {
						advertising.FetchBanner ();
					}
				} else {
					Debug.Log ("Advertising::FetchBanner() > Not support banner '" + advertisingId + "'");
				}
			} else {
				Debug.Log ("Advertising::FetchBanner() > Disconnect Network.");
			}
		}

		/// <summary>
		/// Shows only a configured banner that has loaded. Otherwise it starts a fetch unless
		/// automatic fetching is disabled, even for an unconfigured banner, and this call does not
		/// show the banner once it loads.
		/// </summary>
		public void ShowBanner(int advertisingId = 0)
		{
			Debug.Log("Advertising::ShowBanner() > '" + advertisingId + "'");

			if (isConnectedNetwork ())
			{
				if (isSupportBanner (advertisingId))
				{
					IAdvertisingBanner advertising = m_advertisingsBanner [advertisingId];
					if (advertising.isConfigurateBanner () && advertising.isAvailableBanner ())
					{
						advertising.ShowBanner ();
					} else {
						Debug.Log ("Advertising::ShowBanner() > Not available advertising '" + advertisingId + "'");

						if (!advertising.DisabledAutomaticFetchBanner) {
							advertising.FetchBanner ();
						}
					}
				} else {
					Debug.Log ("Advertising::ShowBanner() > Not support banner '" + advertisingId + "'");
				}
			} else {
				Debug.Log ("Advertising::ShowBanner() > Disconnect Network.");
			}
		}

		/// <summary>
		/// Works offline, unlike ShowBanner; an unconfigured banner is only logged.
		/// </summary>
		public void HideBanner(int advertisingId = 0)
		{
			if (isSupportBanner (advertisingId)) 
			{
				IAdvertisingBanner advertising = m_advertisingsBanner[advertisingId];
				if (advertising.isConfigurateBanner()) 
				{	
					advertising.HideBanner ();
				} else {
					Debug.Log("Advertising::ShowBanner() > Not support banner '" + advertisingId + "'");
				}
			} else {
				Debug.Log("Advertising::ShowBanner() > Not support banner '" + advertisingId + "'");
			}
		}

		/// <summary>
		/// Online only; ids missing from the tracking table are ignored without a log. The network
		/// is switched on before its tracking is set up, as the web configuration does.
		/// </summary>
		public void Tracking(Tracking tracking, int advertisingId = 0)
		{
			if (isConnectedNetwork () && isSupportTracking (advertisingId))
			{
				IAdvertisingTracking advertising = m_advertisingsTracking[advertisingId];

				advertising.Actived = true;
				advertising.InitializateTracking (tracking);
			}
		}

		#endregion

		#region Is

		/// <summary>
		/// Negative ids such as -1, or a null table, give false; the Show, Fetch and isAvailable
		/// methods check this first, so they never index a missing key.
		/// </summary>
		public bool isSupportInterstitial(int advertisingId)
		{
			
			if (m_advertisingsInterstitial != null &&  advertisingId >= 0) {
				return m_advertisingsInterstitial.ContainsKey (advertisingId);
			}

			return false;
		}

		public bool isSupportVideo(int advertisingId)
		{
			if (m_advertisingsVideo != null && advertisingId >= 0) {
				return m_advertisingsVideo.ContainsKey (advertisingId);
			}

			return false;
		}

		public bool isSupportBanner(int advertisingId)
		{
			if(m_advertisingsBanner != null && advertisingId >= 0) {
				return m_advertisingsBanner.ContainsKey (advertisingId);
			}
				
			return false;
		}

		public bool isSupportTracking(int advertisingId)
		{
			if (m_advertisingsTracking != null && advertisingId >= 0) {
				return m_advertisingsTracking.ContainsKey (advertisingId);
			}

			return false;
		}

		/// <summary>
		/// False for unsupported ids, so callers need no separate support check.
		/// </summary>
		public bool isAvailableInterstitial(int advertisingId)
		{
			if (isSupportInterstitial(advertisingId)) {
				return m_advertisingsInterstitial [advertisingId].isAvailableInterstitial ();
			}

			return false;
		}

		public bool isAvailableVideo(int advertisingId)
		{
			if (isSupportVideo(advertisingId)) {
				return m_advertisingsVideo [advertisingId].isAvailableVideo ();
			}

			return false;
		}
			
		public bool isAvailableBanner(int advertisingId)
		{
			if (isSupportBanner (advertisingId)) {
				return m_advertisingsBanner [advertisingId].isAvailableBanner ();
			}

			return false;
		}

		public bool isShowBanner(int advertisingId)
		{
			if (isSupportBanner (advertisingId)) {
				return m_advertisingsBanner [advertisingId].isShowBanner ();
			}

			return false;
		}

		#endregion

		#region Get

		/// <summary>
		/// Looks in the general table, which holds active initialized networks of any format; an
		/// unknown id returns null instead of throwing.
		/// </summary>
		public IAdvertising getAdvertising (int advertisingId)
		{
			if (m_advertisings.ContainsKey (advertisingId)) {
				return m_advertisings[advertisingId];
			}

			return null;
		}

		#endregion

		#region Connectivity events

		/// <summary>
		/// Events handling while connectivity changes
		/// </summary>
		public IEnumerator UpdateConnectedNetwork()
		{
			while(true)
			{
				int type = 0;
				bool connection = isConnectedNetworkAndType(out type);

				// A connect is either a change from offline to online, or staying online while the
				// reported type differs from the previous poll.
				if(!m_connection && connection || connection && type != m_connectionType)
				{
					Debug.Log("Advertising::UpdateConnectedNetwork() > Event Connected/Change Network");

					// Each connect rebuilds every table, which also initializes networks that were
					// not initialized on earlier passes.
					Initializate();

					// Prefetch and request need a finished Initializate, no parse in progress and
					// a request object; in debug mode or with useWebService off that object is
					// null, so no prefetch happens on connect.
					if (m_initializate && !m_request && m_requestPriority != null)
					{
						AutomaticAllFetch ();

						if (useWebService && m_requestPriority != null) {
							m_requestPriority.execute ();
						}
					}

					if (OnNetworkConnected != null) {
						OnNetworkConnected ();
					}

				} else if (m_connection && !connection)
				{
					Debug.Log("Advertising::UpdateConnectedNetwork() > Event Disconnect Network");

					// Cleared so a flag left set cannot block the prefetch and request on the next
					// connect.
					m_request = false;

					if (OnNetworkDisconnected != null) {
						OnNetworkDisconnected ();
					}
				}

				// Stored every pass, so each comparison is against the previous poll only.
				m_connection     = connection;
				m_connectionType = type;

				// Waits updateStateNetwork seconds and then to the end of that frame, so with the
				// default 2 the poll runs roughly every two seconds; WaitForSeconds uses scaled
				// time, so a timeScale of 0 stops polling.
				yield return new WaitForSeconds(updateStateNetwork);
				yield return new WaitForEndOfFrame();
			}
		}

		/// <summary>
		/// Reports type 0 when there is no active network info; the connected state comes from a
		/// separate Connectivity call, so the two values can disagree within one pass.
		/// </summary>
		private bool isConnectedNetworkAndType(out int type)
		{
			NetworkInfo network = Connectivity.getActiveNetworkInfo();
			type = network != null ? network.getType() : 0;

			return Connectivity.isNetworkConnected();
		}

		private bool isConnectedNetwork()
		{
			return Connectivity.isNetworkConnected();
		}

		#endregion

		#region Members

		/// <summary>
		/// Last polled state and type; they start as 0 and false, so the first online pass always
		/// counts as a connect.
		/// </summary>
		private int   m_connectionType;
		private bool  m_connection;

		private bool  m_initializate;
		private bool  m_request;

		/// <summary>
		/// PlayerPrefs keys for the rotation indices; changing either string loses the stored index
		/// and restarts that rotation at 0.
		/// </summary>
		private static readonly string ADVERTISING_CURRENT_PRIORITY_INTERSTITAL = "Advertising_current_interstital_priority";
		private static readonly string ADVERTISING_CURRENT_PRIORITY_VIDEO = "Advertising_current_video_priority";

		private RequestPriority m_requestPriority = null;

		/// <summary>
		/// Empty tables until Initializate in Awake replaces them, so lookups made earlier find
		/// nothing instead of hitting null.
		/// </summary>
		private Dictionary<int, IAdvertising>               m_advertisings              = new Dictionary<int, IAdvertising> ();
		private Dictionary<int, IAdvertisingVideo>          m_advertisingsVideo         = new Dictionary<int, IAdvertisingVideo> ();
		private Dictionary<int, IAdvertisingInterstitial>   m_advertisingsInterstitial  = new Dictionary<int, IAdvertisingInterstitial> ();
		private Dictionary<int, IAdvertisingBanner>         m_advertisingsBanner        = new Dictionary<int, IAdvertisingBanner> ();
		private Dictionary<int, IAdvertisingTracking>       m_advertisingsTracking      = new Dictionary<int, IAdvertisingTracking> ();

		#endregion
	}
}
