namespace Plugin
{
	/// <summary>
	/// A network that tracks installs; the web service turns it on by its TrackingCode.
	/// </summary>
	public interface IAdvertisingTracking : IAdvertising
	{
		string TrackingCode { get; }

		void InitializateTracking (Tracking tracking);
	}
}
