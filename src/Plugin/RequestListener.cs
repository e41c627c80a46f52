/*
 * Implements the plugin's Java request-listener interface, so Java requests report back by calling
 * onSuccess with a result string or onFailure with an integer code.
 */
using UnityEngine;

namespace Plugin
{
	public class RequestListener : AndroidJavaProxy
	{
		private static readonly string CLASS = Plugin.PAKAGE + "WebService.IRequestListener"; 
		protected RequestListenerSucces m_onSuccess;
		protected RequestListenerFailure m_onFailure;
		
		public RequestListener():base(CLASS){ }
		
		public RequestListener(RequestListenerSucces succes):base(CLASS){
			// += onto a null field just stores the delegate; passing null leaves no handler, so
			// that outcome is ignored.
			m_onSuccess += succes;
		}
		
		public RequestListener(RequestListenerSucces succes, RequestListenerFailure failure):base(CLASS){
			m_onSuccess += succes;
			m_onFailure += failure;
		}
		
		public void onSuccess(string result)
		{
			if(m_onSuccess != null)
			{
				m_onSuccess(result);
			}
		}
		
		public void onFailure(int code)
		{
			if(m_onFailure != null)
			{
				m_onFailure(code);
			}
		}
	}
}
