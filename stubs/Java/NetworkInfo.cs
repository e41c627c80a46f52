// Stand-in for android.net.NetworkInfo: one of the device's networks and its state.
namespace android.net
{
	public class NetworkInfo
	{
		readonly int m_type;
		readonly string m_typeName;
		readonly bool m_connected;

		public NetworkInfo(int type, string typeName, bool connected)
		{
			m_type = type;
			m_typeName = typeName;
			m_connected = connected;
		}

		/// <summary>
		/// These return fixed values, unlike Android, which reports the network's actual
		/// availability, failover and roaming.
		/// </summary>
		public bool isAvailable() { return true; }
		public bool isConnected() { return m_connected; }
		public bool isConnectedOrConnecting() { return m_connected; }
		public bool isFailover() { return false; }
		public bool isRoaming() { return false; }
		public string getReason() { return null; }
		public string getExtraInfo() { return null; }
		public string getTypeName() { return m_typeName; }
		public int getType() { return m_type; }
		public string getSubtypeName() { return m_type == 0 ? "LTE" : string.Empty; }
		public int getSubtype() { return m_type == 0 ? 13 : 0; }

		public string toString()
		{
			return "type: " + m_typeName + ", state: " + (m_connected ? "CONNECTED" : "DISCONNECTED");
		}
	}
}
