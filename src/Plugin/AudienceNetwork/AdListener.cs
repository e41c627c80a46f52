/*
 * Proxies the Audience Network AdListener Java interface; Java callbacks reach the methods below
 * by matching their names and parameters.
 */
using UnityEngine;

namespace Plugin.AudienceNetwork
{
	public class AdListener : AndroidJavaProxy
	{
		private static readonly string CLASS = "com.facebook.ads.AdListener"; 
		protected RequestListenerSucces m_onSuccess;
		protected RequestListenerFailure m_onFailure;
		
		public AdListener():base(CLASS){ }
		
		public void onError(AndroidJavaObject Ad, AndroidJavaObject AdError)
		{
		}
		
		public void onAdLoaded(AndroidJavaObject Ad)
		{
		}
		
		public void onAdClicked(AndroidJavaObject Ad)
		{
		}
	}
}
