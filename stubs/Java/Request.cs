// Stand-in for the plugin's Java requests to the web service: the answer comes a frame later,
// through the listener's onSuccess(json), or onFailure(code) when the web service has none.
using UnityEngine;

namespace com.plugin.WebService
{
	public abstract class Request
	{
		readonly AndroidJavaProxy m_listener;

		protected Request(AndroidJavaProxy listener)
		{
			m_listener = listener;
		}

		protected abstract string Send();

		public void execute()
		{
			Engine.Later(() =>
			{
				string json = Send();
				if (json == null)
					m_listener.Invoke("onFailure", new object[] { 404 });
				else
					m_listener.Invoke("onSuccess", new object[] { json });
			});
		}
	}

	public class RequestInsertUser : Request
	{
		readonly string m_username;

		public RequestInsertUser(AndroidJavaProxy listener) : this(com.plugin.Utility.Account.GoogleAccount, listener)
		{
		}

		public RequestInsertUser(string username, AndroidJavaProxy listener) : base(listener)
		{
			m_username = username;
		}

		public string getUsername()
		{
			return m_username;
		}

		protected override string Send()
		{
			return Stubs.WebServer.InsertUser(WebService.getApplicationId(), m_username);
		}
	}

	public class RequestPriority : Request
	{
		string m_connectionType;
		int m_version;

		public RequestPriority(AndroidJavaProxy listener, int version) : this(null, version, listener)
		{
		}

		public RequestPriority(string connectionType, int version, AndroidJavaProxy listener) : base(listener)
		{
			m_connectionType = connectionType;
			m_version = version;
		}

		public string getConntectionType() { return m_connectionType; }
		public void setConntectionType(string connectionType) { m_connectionType = connectionType; }
		public int getVersion() { return m_version; }
		public void setVersion(int version) { m_version = version; }

		protected override string Send()
		{
			return Stubs.WebServer.Priority(WebService.getApplicationId());
		}
	}

	public class RequestInitializateTracking : Request
	{
		readonly int m_sdk;

		public RequestInitializateTracking(AndroidJavaProxy listener) : this(0, listener)
		{
		}

		public RequestInitializateTracking(int sdk, AndroidJavaProxy listener) : base(listener)
		{
			m_sdk = sdk;
		}

		public int getSdk()
		{
			return m_sdk;
		}

		protected override string Send()
		{
			return Stubs.WebServer.InitializateTracking(WebService.getApplicationId(), WebService.getUserId(), m_sdk);
		}
	}
}
