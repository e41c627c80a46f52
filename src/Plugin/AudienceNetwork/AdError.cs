/*
 * Reads the code and message of an Audience Network error object received from Java, with
 * constants for the known error codes.
 */
using UnityEngine;

namespace Plugin.AudienceNetwork
{
	public class AdError
	{
		public static readonly int NETWORK_ERROR_CODE = 1000;
		public static readonly int NO_FILL_ERROR_CODE = 1001;
		public static readonly int LOAD_TOO_FREQUENTLY_ERROR_CODE = 1002;
		public static readonly int SERVER_ERROR_CODE = 2000;
		public static readonly int INTERNAL_ERROR_CODE = 2001;
		
		private AndroidJavaObject m_jo_adError;
		
		public AdError(AndroidJavaObject adError)
		{
			m_jo_adError = adError;
			if(m_jo_adError == null)
			{
				Debug.LogError("adError Invalid AndroidJavaObject.");
			}
		}
		
		/// <summary>
		/// Returns -1 when built with null, a value outside the listed codes.
		/// </summary>
		public int getErrorCode()
		{
			if(m_jo_adError != null)
			{
				return m_jo_adError.Call<int>("getErrorCode");
			}
			return -1;
		}
		
		/// <summary>
		/// Falls back to string.Empty when no Java object was supplied.
		/// </summary>
		public string getErrorMessage()
		{
			if(m_jo_adError != null)
			{
				return m_jo_adError.Call<string>("getErrorMessage");
			}
			return string.Empty;
		}
	}
}
