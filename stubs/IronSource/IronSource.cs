// Stand-in for the IronSource SDK (IronSource.Agent, IronSourceEvents, IronSourceAdUnits, IronSourcePlacement,
// IronSourceError): it initialises and records the calls made to it, has no ad to show and raises no event by
// itself; a host or test plays the network's part through the IronSourceEvents.Raise… methods.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string INTERSTITIAL = "interstitial";
}

// The placement a reward came from; the game reads nothing of it.
public class IronSourcePlacement
{
}

public class IronSourceError
{
	readonly int code;
	readonly string description;

	public IronSourceError(int errorCode, string errorDescription)
	{
		code = errorCode;
		description = errorDescription;
	}

	public int getCode()
	{
		return code;
	}

	public string getDescription()
	{
		return description;
	}
}

public class IronSource
{
	static readonly IronSource agent = new IronSource();

	/// <summary>Every call made, as "name arg1 arg2".</summary>
	public static readonly List<string> Calls = new List<string>();

	internal bool rewardedVideoAvailable;

	public static IronSource Agent
	{
		get { return agent; }
	}

	static void Record(string call)
	{
		Calls.Add(call);
		Debug.Log("IronSource " + call);
	}

	public void setUserId(string userId)
	{
		Record("setUserId " + userId);
	}

	public void init(string appKey, params string[] adUnits)
	{
		Record("init " + appKey + " " + string.Join(" ", adUnits));
	}

	public void validateIntegration()
	{
		Record("validateIntegration");
	}

	public void onApplicationPause(bool isPaused)
	{
		Record("onApplicationPause " + isPaused);
	}

	public void loadInterstitial()
	{
		Record("loadInterstitial");
	}

	public bool isInterstitialReady()
	{
		return false;
	}

	public void showInterstitial()
	{
		Record("showInterstitial");
	}

	/// <summary>False until a host raises IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(true).</summary>
	public bool isRewardedVideoAvailable()
	{
		return rewardedVideoAvailable;
	}

	public void showRewardedVideo()
	{
		Record("showRewardedVideo");
	}

	public void showRewardedVideo(string placementName)
	{
		Record("showRewardedVideo " + placementName);
	}
}

public static class IronSourceEvents
{
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onRewardedVideoAdStartedEvent;
	public static event Action onRewardedVideoAdEndedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;

	// Host-side: the network's part.

	/// <summary>Forgets the handlers, calls and video a run left behind (EngineHost.Reset does not reach the SDK).</summary>
	public static void Reset()
	{
		onRewardedVideoAvailabilityChangedEvent = null;
		onRewardedVideoAdOpenedEvent = null;
		onRewardedVideoAdStartedEvent = null;
		onRewardedVideoAdEndedEvent = null;
		onRewardedVideoAdRewardedEvent = null;
		onRewardedVideoAdClosedEvent = null;
		IronSource.Agent.rewardedVideoAvailable = false;
		IronSource.Calls.Clear();
	}

	/// <summary>A rewarded video becomes available (or not); isRewardedVideoAvailable answers accordingly.</summary>
	public static void RaiseRewardedVideoAvailabilityChanged(bool available)
	{
		IronSource.Agent.rewardedVideoAvailable = available;
		if (onRewardedVideoAvailabilityChangedEvent != null)
			onRewardedVideoAvailabilityChangedEvent(available);
	}

	public static void RaiseRewardedVideoAdOpened()
	{
		if (onRewardedVideoAdOpenedEvent != null)
			onRewardedVideoAdOpenedEvent();
	}

	public static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement)
	{
		if (onRewardedVideoAdRewardedEvent != null)
			onRewardedVideoAdRewardedEvent(placement);
	}

	public static void RaiseRewardedVideoAdClosed()
	{
		if (onRewardedVideoAdClosedEvent != null)
			onRewardedVideoAdClosedEvent();
	}
}
