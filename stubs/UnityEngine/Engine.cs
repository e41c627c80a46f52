// Not Unity's: the stand-in's frame loop, which a host (the example, the tests) drives in place
// of the Unity player. It calls Awake and Start, resumes coroutines on the frame clock, and runs
// the answers that the device and the ad SDKs give a frame later.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Game time of one frame, in seconds.
		/// </summary>
		public const double FRAME = 0.1;

		public static double time { get; private set; }

		internal static readonly List<GameObject> Objects = new List<GameObject>();

		static readonly List<MonoBehaviour> s_starting = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_routines = new List<Coroutine>();
		static List<Action> s_later = new List<Action>();
		static long s_frame;

		/// <summary>
		/// Runs frames for the given seconds of game time, one frame at least.
		/// </summary>
		public static void Update(double seconds)
		{
			double end = time + seconds;
			do
			{
				Frame();
			}
			while (time + 1e-6 < end);
		}

		/// <summary>
		/// Destroys every GameObject and drops what waits to run, and the SDK stand-ins forget
		/// their listeners: a new start of the app, for tests.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject go in Objects.ToArray())
				Object.DestroyImmediate(go);
			s_starting.Clear();
			s_routines.Clear();
			s_later.Clear();
			if (Cleared != null)
				Cleared();
		}

		internal static event Action Cleared;

		/// <summary>
		/// What the device or an SDK answers later: it runs at the start of the next frame.
		/// </summary>
		internal static void Later(Action action)
		{
			s_later.Add(action);
		}

		/// <summary>
		/// What an SDK does after a while: it runs at the first frame that many seconds later.
		/// </summary>
		internal static void Later(Action action, double seconds)
		{
			double at = time + seconds;
			Action wait = null;
			wait = () => { if (time + 1e-6 < at) Later(wait); else action(); };
			Later(wait);
		}

		internal static void Awake(Component component)
		{
			MonoBehaviour script = component as MonoBehaviour;
			if (script == null || script.m_awoken)
				return;
			script.m_awoken = true;
			s_starting.Add(script);
			Message(script, "Awake");
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(owner, routine);
			s_routines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		static void Frame()
		{
			time += FRAME;
			s_frame++;
			List<Action> later = s_later;
			s_later = new List<Action>();

			foreach (MonoBehaviour script in s_starting.ToArray())
			{
				if (script != null && script.gameObject.activeSelf)
				{
					s_starting.Remove(script);
					Message(script, "Start");
				}
			}

			foreach (Action action in later)
				Guard(action);

			Resume(false);
			Resume(true);
			s_routines.RemoveAll(c => c.done);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in s_routines.ToArray())
			{
				if (c.done || c.waitFor != null || c.endOfFrame != endOfFrame || c.frame >= s_frame || time + 1e-6 < c.resumeAt)
					continue;
				Step(c);
			}
		}

		static void Step(Coroutine c)
		{
			while (true)
			{
				c.waitFor = null;
				c.endOfFrame = false;
				c.resumeAt = 0;
				c.frame = s_frame;
				bool next = false;
				Guard(() => next = c.owner != null && c.routine.MoveNext());
				if (!next)
				{
					c.done = true;
					if (c.waiting != null)
						Step(c.waiting);
					return;
				}

				object current = c.routine.Current;
				if (current is Coroutine child)
				{
					if (child.done)
						continue;
					child.waiting = c;
					c.waitFor = child;
				}
				else if (current is WaitForSeconds wait)
				{
					c.resumeAt = time + wait.seconds;
				}
				else if (current is WaitForEndOfFrame)
				{
					c.endOfFrame = true;
					c.frame = -1;
				}
				return;
			}
		}

		/// <summary>
		/// As in Unity, an exception in a script is logged and the frame goes on.
		/// </summary>
		static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
		}

		static void Message(MonoBehaviour script, string name)
		{
			for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					Guard(() => method.Invoke(script, null));
					return;
				}
			}
		}
	}
}
