/*
 * Creates the plugin's Java insert-user request, optionally with a user name, and runs it with
 * execute; the Java side reports success or a failure code through the RequestListener proxy.
 */
using UnityEngine;

namespace Plugin
{
	public class RequestInsertUser
	{
		private static readonly string CLASS = Plugin.PAKAGE + "WebService.RequestInsertUser"; 
		private AndroidJavaObject jo_request;
		
		public RequestInsertUser(RequestListener l)
		{
			jo_request = new AndroidJavaObject(CLASS, l);
		}
		
		public RequestInsertUser(string username, RequestListener l)
		{
			jo_request = new AndroidJavaObject(CLASS, username, l);
		}

		public string getUsername(){
			return jo_request.Call<string>("getUsername");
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
