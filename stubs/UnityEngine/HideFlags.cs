// Stand-in for UnityEngine.HideFlags; nothing is saved here, so the flags are only kept.
namespace UnityEngine
{
	public enum HideFlags
	{
		None,
		DontSave
	}
}
