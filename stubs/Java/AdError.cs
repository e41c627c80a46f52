// Stand-in for the Audience Network SDK's com.facebook.ads.AdError.
namespace com.facebook.ads
{
	public class AdError
	{
		readonly int m_code;
		readonly string m_message;

		public AdError(int code, string message)
		{
			m_code = code;
			m_message = message;
		}

		public int getErrorCode()
		{
			return m_code;
		}

		public string getErrorMessage()
		{
			return m_message;
		}
	}
}
