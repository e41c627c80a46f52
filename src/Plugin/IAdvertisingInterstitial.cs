/*
 * Contract for interstitial networks: an enable flag, an automatic-fetch switch, show, fetch and
 * availability.
 */
namespace Plugin
{
	public interface IAdvertisingInterstitial : IAdvertising
	{
		bool EnabledInterstitial { get; set; }

		bool DisabledAutomaticFetchInterstitial { get; set; }

		bool ShowInterstitial (AdvertisingEvent e = null);

		void FetchInterstitial (AdvertisingEvent e = null);

		bool isAvailableInterstitial ();
	}
}
