/*
 * Wraps an Android network-info Java object and answers each state query by calling the Java
 * method of the same name. Construction with null only logs an error; the query methods call
 * straight through with no null check, so they require a real Java object.
 */
using UnityEngine;

namespace Plugin
{
	
	public class NetworkInfo {
		
		private AndroidJavaObject m_jo_networkInfo = null;
		public NetworkInfo(AndroidJavaObject networkInfo)
		{
			m_jo_networkInfo = networkInfo;
			if(m_jo_networkInfo == null)
			{
				Debug.LogError("NetworkInfo Invalid AndroidJavaObject.");
			}
		}
		
		public bool isAvailable()
		{
			return m_jo_networkInfo.Call<bool>("isAvailable");
		}
		public bool isConnected()       
		{
			return m_jo_networkInfo.Call<bool>("isConnected");    
		}
		public bool isConnectedOrConnecting()
		{
			return m_jo_networkInfo.Call<bool>("isConnectedOrConnecting");
		}
		public bool isFailover()        
		{
			return m_jo_networkInfo.Call<bool>("isFailover");     
		}
		public bool isRoaming()       
		{
			return m_jo_networkInfo.Call<bool>("isRoaming");      
		}
		public string getReason()      
		{
			return m_jo_networkInfo.Call<string>("getReason");    
		}
		public string getExtraInfo()
		{
			return m_jo_networkInfo.Call<string>("getExtraInfo"); 
		}
		public string getTypeName()    
		{
			return m_jo_networkInfo.Call<string>("getTypeName");  
		}
		/// <summary>
		/// Returns Android's numeric network type, the same numbering as the Connectivity constants
		/// such as WIFI = 1.
		/// </summary>
		public int getType()       
		{
			return m_jo_networkInfo.Call<int>("getType"); 
		}
		public string getSubtypeName()
		{
			return m_jo_networkInfo.Call<string>("getSubtypeName");
		}
		public int getSubtype()       
		{
			return m_jo_networkInfo.Call<int>("getSubtype");  
		}
		
		/// <summary>
		/// Delegates to the Java object's toString, so the text is whatever Java reports.
		/// </summary>
		public override string ToString()
		{
			return m_jo_networkInfo.Call<string>("toString");
		}
	};
}
