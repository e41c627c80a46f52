/*
 * Contract for networks with video ads, with the same kinds of flags and calls as interstitials.
 */
namespace Plugin
{
	public interface IAdvertisingVideo : IAdvertising
	{
		bool EnabledVideo { get; set; }

		bool DisabledAutomaticFetchVideo { get; set; }

		bool ShowVideo (AdvertisingEvent e = null);

		void FetchVideo (AdvertisingEvent e = null);

		bool isAvailableVideo ();
	}
}
