/*
 * Builds the plugin's Java priority request from a version, a listener and optionally a connection
 * type, exposes its getters and setters, and starts it with execute.
 */
using UnityEngine;

namespace Plugin
{
	public class RequestPriority {
		private static readonly string CLASS = Plugin.PAKAGE + "WebService.RequestPriority"; 
		private AndroidJavaObject jo_requestpriority;
		
		/// <summary>
		/// Connection-type strings for the three-argument constructor and setConntectionType.
		/// </summary>
		public static readonly string WIFI = "wf";
		public static readonly string MOBILE = "3g";
		
		public RequestPriority(int version, RequestListener l)
		{
			// AndroidJavaObject selects the Java constructor by the types and order of these
			// arguments, here listener then version.
			jo_requestpriority = new AndroidJavaObject(CLASS, l, version);
		}
		
		public RequestPriority(string connectionType, int version, RequestListener l)
		{
			jo_requestpriority = new AndroidJavaObject(CLASS, connectionType, version, l);
		}

		public string getConntectionType()
		{
			return jo_requestpriority.Call<string>("getConntectionType");
		}
		
		public void setConntectionType(string conntectionType)
		{
			jo_requestpriority.Call("setConntectionType", conntectionType);
		}
		
		public int getVersion()
		{
			return jo_requestpriority.Call<int>("getVersion");
		}
		
		public void setVersion(int version)
		{
			jo_requestpriority.Call("setVersion", version);
		}
		
		public void execute()
		{
			if(jo_requestpriority != null)
			{
				jo_requestpriority.Call("execute");
			}
		}
	}
}
