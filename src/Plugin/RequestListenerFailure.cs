namespace Plugin
{
	/// <summary>
	/// The web service failed with this http code.
	/// </summary>
	public delegate void RequestListenerFailure (int code);
}
