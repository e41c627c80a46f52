/*
 * Contract for networks that show banners: configuration, fetching, showing and hiding, added to
 * IAdvertising's members.
 */
namespace Plugin
{
	public interface IAdvertisingBanner : IAdvertising
	{
		bool EnabledBanner { get; set; }

		bool DisabledAutomaticFetchBanner { get; set; }

		bool ConfigurateBanner (AdvertisingEvent e = null);

		bool isConfigurateBanner ();

		void FetchBanner ();

		bool ShowBanner ();

		void HideBanner ();

		bool isShowBanner ();

		bool isAvailableBanner ();
	}
}
