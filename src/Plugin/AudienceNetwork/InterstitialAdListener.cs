/*
 * Proxies the Java interface com.facebook.ads.InterstitialAdListener; Java invokes these methods
 * by name, so the names must match, and the empty bodies let subclasses override only the
 * callbacks they use.
 */
using UnityEngine;

namespace Plugin.AudienceNetwork
{
	public class InterstitialAdListener : AndroidJavaProxy
	{
		static readonly string CLASS = $"com.facebook.ads.InterstitialAdListener";

		public InterstitialAdListener() : base(CLASS) { }

		#region Listener
		protected virtual void onError(AndroidJavaObject Ad, AndroidJavaObject AdError) { }

		protected virtual void onAdLoaded(AndroidJavaObject Ad) { }

		protected virtual void onAdClicked(AndroidJavaObject Ad) { }

		protected virtual void onInterstitialDisplayed(AndroidJavaObject Ad) { }

		protected virtual void onInterstitialDismissed(AndroidJavaObject Ad) { }
        #endregion
    }
}
