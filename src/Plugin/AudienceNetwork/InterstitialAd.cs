/*
 * Wraps a Java-side Audience Network interstitial wrapper behind C# methods and events. The
 * constructor builds the Java object. It hands that object this instance as its listener proxy and
 * the activity context from Singleton<Plugin>.Instance. The Load, Show, isAdLoaded and Destroy
 * methods forward their calls to it by name. When the Java side calls a listener method, the
 * matching override raises the C# Action of the same event if one is attached.
 */
using System;

using UnityEngine;

namespace Plugin.AudienceNetwork
{
    public class InterstitialAd : InterstitialAdListener
    {
        #region Events
        public Action<AdError> OnError;
        /// <summary>
        /// Ad received
        /// </summary>
        public Action OnAdLoaded;
        public Action OnAdClicked;
        public Action OnInterstitialDisplayed;
        public Action OnInterstitialDismissed;
        #endregion

        static readonly string CLASS = $"{Plugin.PAKAGE}Wrappers.AudienceNetwork.AudienceNetworkWrappers";

        /// <summary>
        /// Static, so every instance shares it: constructing a second InterstitialAd replaces it,
        /// and all instances then act on the newest Java object.
        /// </summary>
        static AndroidJavaObject m_jo_audienceNetworkWrappers = null;

        public InterstitialAd(string applicationId)
        {
            Debug.Log($"AudienceNetworkWrappers::Initializate()");
            m_jo_audienceNetworkWrappers = new AndroidJavaObject(CLASS, applicationId, this, Singleton<Plugin>.Instance.ActivityContext);
        }

        #region Methods
        public void LoadInterstitiaAd()
        {
            // Until a Java object exists, loading and destroying do nothing and the two bool calls
            // below return false.
            if (m_jo_audienceNetworkWrappers != null)
                m_jo_audienceNetworkWrappers.Call("LoadInterstitiaAd");
        }
        public bool ShowInterstitiaAd()
        {
            if (m_jo_audienceNetworkWrappers != null)
                return m_jo_audienceNetworkWrappers.Call<bool>("ShowInterstitiaAd");
            return false;
        }
        public bool isAdLoaded()
        {
            if (m_jo_audienceNetworkWrappers != null)
                return m_jo_audienceNetworkWrappers.Call<bool>("isAdLoaded");

            return false;
        }
        public void DestroyInterstitiaAd()
        {
            if (m_jo_audienceNetworkWrappers != null)
                m_jo_audienceNetworkWrappers.Call("DestroyInterstitiaAd");
        }
        #endregion

        #region Listeners
        protected override void onError(AndroidJavaObject Ad, AndroidJavaObject AdError)
        {
            // The Java error object is wrapped in an AdError before OnError receives it; with no
            // subscriber the callback is dropped.
            if (OnError != null)
                OnError(new AdError(AdError));
        }

        protected override void onAdLoaded(AndroidJavaObject Ad)
        {
            if (OnAdLoaded != null)
                OnAdLoaded();
        }

        protected override void onAdClicked(AndroidJavaObject Ad)
        {
            if (OnAdClicked != null)
                OnAdClicked();
        }

        protected override void onInterstitialDisplayed(AndroidJavaObject Ad)
        {
            if (OnInterstitialDisplayed != null)
                OnInterstitialDisplayed();
        }

        protected override void onInterstitialDismissed(AndroidJavaObject Ad)
        {
            if (OnInterstitialDismissed != null)
                OnInterstitialDismissed();
        }
        #endregion
    }
}
