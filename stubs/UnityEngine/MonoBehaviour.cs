// Stand-in for UnityEngine.MonoBehaviour: a script whose Awake, Start and coroutines the engine runs.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		internal bool m_awoken;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Run(this, routine);
		}
	}
}
