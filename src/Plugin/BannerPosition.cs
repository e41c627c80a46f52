namespace Plugin
{
	/// <summary>
	/// In the order of the SDK's AdPosition, so one casts to the other.
	/// </summary>
	public enum BannerPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
