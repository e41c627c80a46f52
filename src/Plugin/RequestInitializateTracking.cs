/*
 * Creates the plugin's Java tracking-initialisation request, optionally with an SDK number, and
 * starts it with execute; the outcome comes back through the RequestListener proxy.
 */
using UnityEngine;

namespace Plugin
{
	public class RequestInitializateTracking
	{
		private static readonly string CLASS = Plugin.PAKAGE + "WebService.RequestInitializateTracking"; 
		private AndroidJavaObject jo_request;
		
		public RequestInitializateTracking(RequestListener l)
		{
			jo_request = new AndroidJavaObject(CLASS, l);
		}
		
		public RequestInitializateTracking(int sdk, RequestListener l)
		{
			jo_request = new AndroidJavaObject(CLASS, sdk, l);
		}

		public int getSdk()
		{
			return jo_request.Call<int>("getSdk");
		}
		
		public void execute()
		{
			if(jo_request != null)
			{
				jo_request.Call("execute");
			}
		}
	}
}
