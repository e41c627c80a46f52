// Stand-in for UnityEngine.Object: names, hide flags, finding and destroying scene objects.
// As in Unity, a destroyed object compares equal to null.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;
		private string m_name;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public HideFlags hideFlags { get; set; }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.Objects)
			{
				if (go.activeSelf)
				{
					foreach (Component component in go.Components)
					{
						if (component is T found)
							return found;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// There is one scene here, so nothing is ever unloaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>
		/// Unlike Unity, this stub calls no OnDestroy and has no child objects to destroy.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go)
			{
				foreach (Component component in go.Components)
					component.m_destroyed = true;
				go.Components.Clear();
				Engine.Objects.Remove(go);
			}
			else if (obj is Component component)
			{
				component.gameObject.Components.Remove(component);
			}
			obj.m_destroyed = true;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
			bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}

		public override bool Equals(object other)
		{
			return other is Object obj ? this == obj : other == null && m_destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
