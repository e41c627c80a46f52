namespace Plugin
{
	public class EventResult
	{
		private EventTypes m_eventType;
		private IAdvertising m_advertising;

		/// <summary>
		/// advertising is null when no network could show.
		/// </summary>
		public EventResult (EventTypes eventType, IAdvertising advertising)
		{
			m_eventType = eventType;
			m_advertising = advertising;
		}

		public EventTypes EventType
		{
			get {
				return m_eventType;
			}
		}

		public IAdvertising Advertising
		{
			get {
				return m_advertising;
			}
		}
	}
}
