// Stand-ins for Unity's coroutine handle and yield instructions.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's, these classes do not derive from YieldInstruction.
	/// </summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal bool endOfFrame;
		internal double resumeAt;
		internal long frame;
		internal Coroutine waitFor;
		internal Coroutine waiting;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
