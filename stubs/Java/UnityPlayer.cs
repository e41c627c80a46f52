// Stand-in for com.unity3d.player.UnityPlayer: the player's current activity.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static readonly android.content.Context currentActivity = new android.content.Context(new android.content.Context(null));
	}
}
