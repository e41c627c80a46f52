// Stand-in for the AppLovin SDK: an interstitial and a rewarded video that load and show a frame
// later; it answers by sending onAppLovinEventReceived with an event string to the GameObject
// named in SetUnityAdListener. NoFill makes loads fail.
using UnityEngine;

public static class AppLovin
{
	public static bool NoFill;

	static string s_listener;
	static bool s_interstitial;
	static bool s_rewarded;

	static AppLovin()
	{
		Engine.Cleared += () => s_interstitial = s_rewarded = false;
	}

	public static void SetSdkKey(string sdkKey)
	{
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		s_listener = gameObjectName;
	}

	public static void SetRewardedVideoUsername(string username)
	{
	}

	public static void InitializeSdk()
	{
	}

	public static void PreloadInterstitial()
	{
		Engine.Later(() =>
		{
			s_interstitial = !NoFill;
			Send(s_interstitial ? "LOADEDINTER" : "LOADINTERFAILED");
		});
	}

	public static bool HasPreloadedInterstitial()
	{
		return s_interstitial;
	}

	public static void ShowInterstitial()
	{
		if (!s_interstitial)
			return;
		s_interstitial = false;
		Engine.Later(() =>
		{
			Send("DISPLAYEDINTER");
			Send("HIDDENINTER");
		});
	}

	public static void LoadRewardedInterstitial()
	{
		Engine.Later(() =>
		{
			s_rewarded = !NoFill;
			Send(s_rewarded ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
		});
	}

	public static bool IsIncentInterstitialReady()
	{
		return s_rewarded;
	}

	/// <summary>
	/// The rewarded video plays to its end, so the reward is approved before it hides.
	/// </summary>
	public static void ShowRewardedInterstitial()
	{
		if (!s_rewarded)
			return;
		s_rewarded = false;
		Engine.Later(() =>
		{
			Send("DISPLAYEDREWARDED");
			Send("REWARDAPPROVEDINFO");
			Send("HIDDENREWARDED");
		});
	}

	static void Send(string ev)
	{
		GameObject listener = s_listener == null ? null : GameObject.Find(s_listener);
		if (listener != null)
			listener.SendMessage("onAppLovinEventReceived", ev);
	}
}
