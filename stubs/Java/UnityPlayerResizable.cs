// Stand-in for the plugin's Java com.plugin.Unity.UnityPlayerResizable: keeps what the player
// view was given, its padding in dp or px and its background colour.
namespace com.plugin.Unity
{
	public class UnityPlayerResizable
	{
		public static int[] PaddingDp = new int[4];
		public static int[] PaddingPx = new int[4];
		public static int BackgroundColor;

		public static void setPaddingDp(int left, int top, int right, int bottom)
		{
			PaddingDp = new int[] { left, top, right, bottom };
		}

		public static void setPaddingPx(int left, int top, int right, int bottom)
		{
			PaddingPx = new int[] { left, top, right, bottom };
		}

		public static void setBackgroundColor(int color)
		{
			BackgroundColor = color;
		}
	}
}
