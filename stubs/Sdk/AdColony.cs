// Stand-in for the AdColony SDK: videos for the configured zones. Availability is announced a
// frame after Configure, and a frame after each video; NoFill makes zones unavailable, and a video
// shown under it does not play.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ADCVideoZoneType
{
	None,
	Interstitial,
	Rewarded
}

public class AdColonyAd
{
}

public static class AdColony
{
	public static bool NoFill;

	public static event Action<bool, string> OnAdAvailabilityChange;
	public static event Action OnVideoStarted;
	public static event Action<bool> OnVideoFinished;
	public static event Action<AdColonyAd> OnVideoFinishedWithInfo;

	static readonly Dictionary<string, bool> s_available = new Dictionary<string, bool>();

	static AdColony()
	{
		Engine.Cleared += () =>
		{
			OnAdAvailabilityChange = null;
			OnVideoStarted = null;
			OnVideoFinished = null;
			OnVideoFinishedWithInfo = null;
			s_available.Clear();
		};
	}

	public static void Configure(string version, string appId, params string[] zoneIds)
	{
		foreach (string zoneId in zoneIds)
			Announce(zoneId);
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return s_available.TryGetValue(zoneId, out bool available) && available;
	}

	/// <summary>
	/// A video of an available zone starts and plays to its end a frame later.
	/// </summary>
	public static void ShowVideoAd(string zoneId)
	{
		if (!IsVideoAvailable(zoneId))
			return;
		s_available[zoneId] = false;
		bool shown = !NoFill;
		Engine.Later(() =>
		{
			if (shown && OnVideoStarted != null)
				OnVideoStarted();
			if (OnVideoFinished != null)
				OnVideoFinished(shown);
			if (OnVideoFinishedWithInfo != null)
				OnVideoFinishedWithInfo(new AdColonyAd());
			Announce(zoneId);
		});
	}

	static void Announce(string zoneId)
	{
		Engine.Later(() =>
		{
			s_available[zoneId] = !NoFill;
			if (OnAdAvailabilityChange != null)
				OnAdAvailabilityChange(!NoFill, zoneId);
		});
	}
}
