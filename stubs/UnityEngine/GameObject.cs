// Stand-in for UnityEngine.GameObject: a named holder of components in the one scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();

		public bool activeSelf { get; private set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Engine.Objects.Add(this);
		}

		/// <summary>
		/// Awake runs at once on an active GameObject, else when it is activated.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			Components.Add(component);
			if (activeSelf)
				Engine.Awake(component);
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
			{
				foreach (Component component in Components.ToArray())
					Engine.Awake(component);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.Find(go => go.activeSelf && go.name == name);
		}

		/// <summary>
		/// Calls the method of that name, public or not, on every script of this GameObject.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in Components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(component, new object[] { value });
			}
		}
	}
}
