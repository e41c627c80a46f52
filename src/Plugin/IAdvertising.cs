namespace Plugin
{
	/// <summary>
	/// A network of advertising; Advertising finds them among the components of its GameObject.
	/// </summary>
	public interface IAdvertising
	{
		int Id { get; }

		bool Actived { get; set; }

		void Initializate (AdvertisingEvent e);

		bool isInitializer ();
	}
}
