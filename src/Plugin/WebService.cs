/*
 * Unity component that prepares the plugin's Java web service on Awake and registers the user. It
 * passes the activity and the inspector's ApplicationId to static Java setters, then sends an
 * insert-user request whose listener parses the JSON reply and stores the returned user id back in
 * Java. Application and user ids live on the Java side; the static getters and setters only
 * forward to it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Plugin
{
	public class WebService: SingletonDontDestroy<WebService> {
		private static readonly string CLASS = Plugin.PAKAGE + "WebService.WebService"; 
		public static readonly int VERSION = 2;
		
		[Header("Numero de identificador de la aplicación:")]
		public int ApplicationId = 0;
		
		public static void setContext(AndroidJavaObject context){
			AndroidJavaClass jc = new AndroidJavaClass(CLASS);
			jc.CallStatic("setContext", context);
		}
		
		public static AndroidJavaObject getContext(){
			try
			{
				AndroidJavaClass jc = new AndroidJavaClass(CLASS);
				return jc.CallStatic<AndroidJavaObject>("getContext");
			}
			catch(Exception)
			{
			}
			return null;
		}
		
		public static int getApplicationId(){
			AndroidJavaClass jc = new AndroidJavaClass(CLASS);
			return jc.CallStatic<int>("getApplicationId");
		}
		
		public static void setApplicationId(int applicationId){
			AndroidJavaClass jc = new AndroidJavaClass(CLASS);
			jc.CallStatic("setApplicationId", applicationId);
		}
		
		public static int getUserId(){
			AndroidJavaClass jc = new AndroidJavaClass(CLASS);
			return jc.CallStatic<int>("getUserId");
		}
		
		public static void setUserId(int userId){
			AndroidJavaClass jc = new AndroidJavaClass(CLASS);
			jc.CallStatic("setUserId", userId);
		}

		public override void Awake ()
		{	
			base.Awake ();
			// base.Awake may have removed this duplicate with DestroyImmediate; Unity's overloaded
			// == then reports it as null, so setup and the request are not repeated.
			if (this == null)
			{
				return;
			}
			
			setContext(Plugin.Instance.ActivityContext);
			setApplicationId(ApplicationId);
			
			RequestInsertUser l = new RequestInsertUser(new RequestListener(new RequestListenerSucces(RequestUserSucces), new RequestListenerFailure(RequestUserFailed)));
			l.execute();
		}
		
		protected void RequestUserSucces(string json)
		{
			Debug.Log("WebService::RequestUserSucces() > " + json);
			try
			{
				// Expects a reply such as {"result":[{"USUARIO_ID":42}]} and reads only the first
				// element of result. The id must arrive boxed as long for the cast to succeed; a
				// missing key, a wrong shape or another numeric type throws, and the empty catch
				// drops it.
				Dictionary<string,object> jsondoc = Json.Deserialize(json) as Dictionary<string, object>;
				if(jsondoc.ContainsKey("result"))
				{
					List<object> result = jsondoc["result"] as List<object>;
					if(result.Count > 0)
					{
						Dictionary<string,object> json_result = result[0] as Dictionary<string, object>;
						if(json_result.ContainsKey("USUARIO_ID"))
						{
							setUserId((int)((long)json_result["USUARIO_ID"]));
							Debug.Log("User ID: " + getUserId());
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}
		
		protected void RequestUserFailed(int code)
		{
			Debug.Log("WebService::RequestUserFailed() > http web service error : " + code);
		}
	}
}
