namespace Plugin
{
	/// <summary>
	/// The web service answered with this json.
	/// </summary>
	public delegate void RequestListenerSucces (string json);
}
