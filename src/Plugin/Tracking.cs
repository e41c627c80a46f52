using UnityEngine;

namespace Plugin
{
	/// <summary>
	/// What the web service says of tracking a network: the build (BV) it tracks, force to track
	/// every time, and values, a range "from,to" of the installs it tracks.
	/// </summary>
	public class Tracking
	{
		public int build;
		public bool force;
		public float[] values;

		private static readonly string TRACKING_BUILD = "Tracking_build_";
		private static readonly string TRACKING_SHARE = "Tracking_share";

		/// <summary>
		/// Tracks once a build for each network, and again when the build is higher. With a range,
		/// only the installs whose share, a number in [0,1) drawn once an install, lies in [from, to).
		/// </summary>
		public bool IsTracking (IAdvertisingTracking advertising)
		{
			if (force)
			{
				return true;
			}

			string key = TRACKING_BUILD + advertising.TrackingCode;
			if (PlayerPrefs.HasKey (key) && PlayerPrefs.GetInt (key) >= build)
			{
				return false;
			}

			if (values != null && values.Length == 2 && (Share < values[0] || Share >= values[1]))
			{
				return false;
			}

			PlayerPrefs.SetInt (key, build);
			PlayerPrefs.Save ();
			return true;
		}

		private static float Share
		{
			get
			{
				if (!PlayerPrefs.HasKey (TRACKING_SHARE))
				{
					PlayerPrefs.SetFloat (TRACKING_SHARE, new System.Random ().Next (1 << 24) / (float)(1 << 24));
					PlayerPrefs.Save ();
				}

				return PlayerPrefs.GetFloat (TRACKING_SHARE);
			}
		}
	}
}
