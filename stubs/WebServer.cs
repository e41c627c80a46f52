// Stand-in for the maker's web service, in process: per application id, the priority
// configuration it sends ({"PRIORIDAD":[{...}]}) and the users it registered, with ids counting up.
using System.Collections.Generic;

namespace Stubs
{
	public static class WebServer
	{
		static readonly Dictionary<int, string> s_priorities = new Dictionary<int, string>();
		static readonly Dictionary<int, List<string>> s_users = new Dictionary<int, List<string>>();
		static readonly List<int[]> s_trackings = new List<int[]>();

		/// <summary>
		/// The priority configuration of an application; null takes it away.
		/// </summary>
		public static void SetPriority(int applicationId, string json)
		{
			if (json == null)
				s_priorities.Remove(applicationId);
			else
				s_priorities[applicationId] = json;
		}

		/// <summary>
		/// The users registered for an application, the first one with id 1.
		/// </summary>
		public static List<string> Users(int applicationId)
		{
			if (!s_users.ContainsKey(applicationId))
				s_users[applicationId] = new List<string>();
			return s_users[applicationId];
		}

		/// <summary>
		/// Each tracking started: application id, user id and sdk.
		/// </summary>
		public static List<int[]> Trackings
		{
			get { return s_trackings; }
		}

		internal static string InsertUser(int applicationId, string username)
		{
			List<string> users = Users(applicationId);
			users.Add(username);
			return "{\"result\":[{\"USUARIO_ID\":" + users.Count + "}]}";
		}

		/// <summary>
		/// Null, a failure, for an application it holds no configuration for.
		/// </summary>
		internal static string Priority(int applicationId)
		{
			return s_priorities.TryGetValue(applicationId, out string json) ? json : null;
		}

		internal static string InitializateTracking(int applicationId, int userId, int sdk)
		{
			s_trackings.Add(new int[] { applicationId, userId, sdk });
			return "{\"result\":[{\"TRACKING_ID\":" + s_trackings.Count + "}]}";
		}
	}
}
