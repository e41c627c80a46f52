// Stand-in for UnityEngine.PlayerPrefs, kept in memory for the life of the process.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return s_values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return s_values.TryGetValue(key, out object value) && value is int i ? i : 0;
		}

		public static void SetInt(string key, int value)
		{
			s_values[key] = value;
		}

		public static float GetFloat(string key)
		{
			return s_values.TryGetValue(key, out object value) && value is float f ? f : 0f;
		}

		public static void SetFloat(string key, float value)
		{
			s_values[key] = value;
		}

		/// <summary>
		/// Unity writes preferences to disk here; this stub does nothing.
		/// </summary>
		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			s_values.Clear();
		}
	}
}
