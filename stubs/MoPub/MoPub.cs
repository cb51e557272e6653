// Stand-in for the MoPub SDK (MoPubBase, MoPubAndroid, MoPubManager): it initialises and records the calls
// made to it, but has no ad to show and raises no event by itself; a host or test plays the network's part
// through the MoPubManager.Raise… methods.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubBase
{
	public enum AdPosition
	{
		TopLeft,
		TopCenter,
		TopRight,
		Centered,
		BottomLeft,
		BottomCenter,
		BottomRight
	}

	public struct SdkConfiguration
	{
		public string AdUnitId;
	}

	public class Consent
	{
		public enum Status
		{
			Unknown,
			Denied,
			DoNotTrack,
			PotentialWhitelist,
			Consented
		}

		public const Status Unknown = Status.Unknown;
	}
}

public class MoPubAndroid : MoPubBase
{
	/// <summary>Every call made, as "Name arg1 arg2".</summary>
	public static readonly List<string> Calls = new List<string>();

	public static bool IsSdkInitialized { get; private set; }

	/// <summary>Not known: the SDK never learns where the user is.</summary>
	public static bool? IsGdprApplicable
	{
		get { return null; }
	}

	public static Consent.Status CurrentConsentStatus
	{
		// Fixed at Unknown: ShowConsentDialog only records the call, and no method here changes
		// the status or raises OnConsentStatusChangedEvent, unlike MoPub, which updates both after
		// the dialog.
		get { return Consent.Status.Unknown; }
	}

	static void Record(string call)
	{
		Calls.Add(call);
		Debug.Log("MoPub " + call);
	}

	public static void InitializeSdk(SdkConfiguration sdkConfiguration)
	{
		Record("InitializeSdk " + sdkConfiguration.AdUnitId);
		// The flag turns true at once, and OnSdkInitializedEvent is never raised, not even through
		// a Raise method, whereas MoPub reports the end of initialisation through that event.
		IsSdkInitialized = true;
	}

	public static void LoadBannerPluginsForAdUnits(string[] bannerAdUnitIds)
	{
		Record("LoadBannerPluginsForAdUnits " + string.Join(" ", bannerAdUnitIds));
	}

	public static void LoadInterstitialPluginsForAdUnits(string[] interstitialAdUnitIds)
	{
		Record("LoadInterstitialPluginsForAdUnits " + string.Join(" ", interstitialAdUnitIds));
	}

	public static void CreateBanner(string adUnitId, AdPosition position)
	{
		Record("CreateBanner " + adUnitId + " " + position);
	}

	public static void ShowBanner(string adUnitId, bool shouldShow)
	{
		Record("ShowBanner " + adUnitId + " " + shouldShow);
	}

	public static void DestroyBanner(string adUnitId)
	{
		Record("DestroyBanner " + adUnitId);
	}

	public static void RequestInterstitialAd(string adUnitId, string keywords, string userDataKeywords)
	{
		// The keywords are dropped and never recorded, unlike MoPub, which sends them with the
		// request.
		Record("RequestInterstitialAd " + adUnitId);
	}

	public static void ShowInterstitialAd(string adUnitId)
	{
		Record("ShowInterstitialAd " + adUnitId);
	}

	public static void LoadConsentDialog()
	{
		Record("LoadConsentDialog");
	}

	public static void ShowConsentDialog()
	{
		Record("ShowConsentDialog");
	}
}

public static class MoPubManager
{
	public static event Action<string> OnSdkInitializedEvent;
	public static event Action<MoPubBase.Consent.Status, MoPubBase.Consent.Status, bool> OnConsentStatusChangedEvent;

	public static event Action<string, float> OnAdLoadedEvent;
	public static event Action<string, string> OnAdFailedEvent;
	public static event Action<string> OnAdClickedEvent;
	public static event Action<string> OnAdExpandedEvent;
	public static event Action<string> OnAdCollapsedEvent;

	public static event Action<string> OnInterstitialLoadedEvent;
	public static event Action<string, string> OnInterstitialFailedEvent;
	public static event Action<string> OnInterstitialShownEvent;
	public static event Action<string> OnInterstitialClickedEvent;
	public static event Action<string> OnInterstitialDismissedEvent;
	public static event Action<string> OnInterstitialExpiredEvent;

	// Host-side: the network's part.

	/// <summary>Forgets the handlers and calls a run left behind (EngineHost.Reset does not reach the SDK).</summary>
	public static void Reset()
	{
		OnSdkInitializedEvent = null;
		OnConsentStatusChangedEvent = null;
		OnAdLoadedEvent = null;
		OnAdFailedEvent = null;
		OnAdClickedEvent = null;
		OnAdExpandedEvent = null;
		OnAdCollapsedEvent = null;
		OnInterstitialLoadedEvent = null;
		OnInterstitialFailedEvent = null;
		OnInterstitialShownEvent = null;
		OnInterstitialClickedEvent = null;
		OnInterstitialDismissedEvent = null;
		OnInterstitialExpiredEvent = null;
		MoPubAndroid.Calls.Clear();
	}

	public static void RaiseAdLoaded(string adUnitId, float height)
	{
		if (OnAdLoadedEvent != null)
			OnAdLoadedEvent(adUnitId, height);
	}

	public static void RaiseInterstitialLoaded(string adUnitId)
	{
		if (OnInterstitialLoadedEvent != null)
			OnInterstitialLoadedEvent(adUnitId);
	}

	public static void RaiseInterstitialFailed(string adUnitId, string error)
	{
		if (OnInterstitialFailedEvent != null)
			OnInterstitialFailedEvent(error, adUnitId);
	}

	public static void RaiseInterstitialDismissed(string adUnitId)
	{
		if (OnInterstitialDismissedEvent != null)
			OnInterstitialDismissedEvent(adUnitId);
	}

	public static void RaiseInterstitialExpired(string adUnitId)
	{
		if (OnInterstitialExpiredEvent != null)
			OnInterstitialExpiredEvent(adUnitId);
	}
}
