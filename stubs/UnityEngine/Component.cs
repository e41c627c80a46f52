// Stand-in for UnityEngine.Component: a part of a GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		/// <summary>
		/// The components of this GameObject that are, or implement, T, in the order they were added.
		/// </summary>
		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in gameObject.Components)
			{
				if (component is T item)
					found.Add(item);
			}
			return found.ToArray();
		}
	}
}
