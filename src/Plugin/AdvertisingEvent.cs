using System;

namespace Plugin
{
	/// <summary>
	/// The listener of a caller: CallbackResult gets every event of the advertising.
	/// </summary>
	public class AdvertisingEvent
	{
		public Action<EventResult> CallbackResult;
	}
}
