/*
 * Handles ads on Android. It starts MoPub for banners and interstitials and IronSource for
 * rewarded videos, keeps one instance alive across scenes, and reacts to the callbacks of both
 * SDKs. Interstitial state is shared through the requested and loaded flags on
 * RALVENIXGameConstants and the static interstitialTimer. FixedUpdate advances the timer and the
 * close callbacks reset it, so an interstitial is shown only once the timer reaches the configured
 * threshold. A caller picks a rewarded-video placement by setting one isWatchVideo flag before
 * calling ShowRewardedVideo; the reward and close handlers then clear that flag and grant the
 * matching reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
using Prime31;
using UnityEngine.Networking;

public class RALVENIXAdHelper : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake. Any later copy destroys its own GameObject, so the coroutine methods
    /// always run on this one object.
    /// </summary>
    public static RALVENIXAdHelper instance = null;

    /// <summary>
    /// Seconds counted since the last interstitial or rewarded-video close. FixedUpdate adds the
    /// fixed timestep, so with a 0.02 step, 50 physics steps add one second. FixedUpdate does not
    /// run while Time.timeScale is 0, so paused time is not counted.
    /// </summary>
    public static float interstitialTimer;
    /// <summary>
    /// Filled by Ad_ID during Awake and replaced with "macbook" in the macOS editor. Start reads it
    /// after that and passes it on.
    /// </summary>
    [HideInInspector]
    public string advertisingID;
    /// <summary>
    /// Read from the Google advertising info in Ad_ID and only stored here.
    /// </summary>
    bool limitTracking;

    /// <summary>
    /// Static gate for ToggleBanner. The MoPub banner load event sets it, the banner fail event
    /// clears it, and DestroyBanner leaves it unchanged.
    /// </summary>
    static bool isBannerAdLoaded = false;

    public static System.DateTime _adbreakStartTime;

    /// <summary>
    /// Awake runs before OnEnable, so a duplicate that Awake destroys still subscribes here until
    /// its OnDisable runs when it is destroyed.
    /// </summary>
    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelLoaded;

        // The consent handler is static and removes itself after its first call, which is why
        // OnDisable does not unsubscribe it.
        MoPubManager.OnConsentStatusChangedEvent += OnConsentStatusChangedEvent;
        // OnSDKInitialised loads the consent dialog when GDPR applies.
        MoPubManager.OnSdkInitializedEvent += OnSDKInitialised;

        MoPubManager.OnAdLoadedEvent += onAdLoadedEvent;
        MoPubManager.OnAdFailedEvent += onAdFailedEvent;
        MoPubManager.OnAdClickedEvent += onAdClickedEvent;
        MoPubManager.OnAdExpandedEvent += onAdExpandedEvent;
        MoPubManager.OnAdCollapsedEvent += onAdCollapsedEvent;

        MoPubManager.OnInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MoPubManager.OnInterstitialFailedEvent += onInterstitialFailedEvent;
        MoPubManager.OnInterstitialShownEvent += onInterstitialShownEvent;
        MoPubManager.OnInterstitialClickedEvent += onInterstitialClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent += onInterstitialDismissedEvent;
        MoPubManager.OnInterstitialExpiredEvent += onInterstitialExpiredEvent;

        // The rewarded event sets isVideoAdRewarded and the closed event reads it, so both
        // subscriptions are needed before the double-coin rewards can be granted.
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += VideoStartEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += VideoEndEvent;
    }

    /// <summary>
    /// Removes the scene, banner, interstitial and rewarded-video handlers that OnEnable added.
    /// </summary>
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelLoaded;

        MoPubManager.OnAdLoadedEvent -= onAdLoadedEvent;
        MoPubManager.OnAdFailedEvent -= onAdFailedEvent;
        MoPubManager.OnAdClickedEvent -= onAdClickedEvent;
        MoPubManager.OnAdExpandedEvent -= onAdExpandedEvent;
        MoPubManager.OnAdCollapsedEvent -= onAdCollapsedEvent;

        MoPubManager.OnInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        MoPubManager.OnInterstitialFailedEvent -= onInterstitialFailedEvent;
        MoPubManager.OnInterstitialShownEvent -= onInterstitialShownEvent;
        MoPubManager.OnInterstitialClickedEvent -= onInterstitialClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent -= onInterstitialDismissedEvent;
        MoPubManager.OnInterstitialExpiredEvent -= onInterstitialExpiredEvent;

        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= VideoStartEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= VideoEndEvent;
    }

    void Awake()
    {
        // A second copy, for example from reloading a scene that contains this object, removes
        // itself before it can touch the shared state.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        // Keeps the ad callbacks and the timer running across scene loads.
        DontDestroyOnLoad(gameObject);
        // Must run before Start, which reads advertisingID.
        Ad_ID();
        if (Application.platform == RuntimePlatform.OSXEditor)
            advertisingID = "macbook";

        // MoPub starts in a coroutine because the plugins can be loaded only after the SDK reports
        // that it is initialized.
        StartCoroutine(InitializeMoPUB());
    }

    IEnumerator InitializeMoPUB()
    {
        // The configuration uses the phone banner unit as its ad unit ID, whatever the device
        // size.
        var sdkConfig = new MoPubBase.SdkConfiguration
        {
            AdUnitId = RALVENIXGameConstants.mopubBannerPhoneID
        };

        MoPubAndroid.InitializeSdk(sdkConfig);
        // Checks IsSdkInitialized once per frame and resumes on the first frame it is true.
        yield return new WaitUntil(() => MoPubAndroid.IsSdkInitialized);

        // Loads the plugins for both the phone and the tablet unit IDs, so the IDs that DeviceSize
        // later picks are already prepared.
        MoPubAndroid.LoadBannerPluginsForAdUnits(new string[] { RALVENIXGameConstants.mopubBannerPhoneID,
            RALVENIXGameConstants.mopubBannerTabID });
        MoPubAndroid.LoadInterstitialPluginsForAdUnits(new string[] { RALVENIXGameConstants.mopubInterstitialPhoneID,
            RALVENIXGameConstants.mopubInterstitialTabID});
    }

    /// <summary>
    /// Runs after this object's Awake, so advertisingID is already set. The ID is saved under
    /// "adid", copied to RALVENIXGameConstants, and set as the IronSource user before IronSource is
    /// started with its rewarded-video and interstitial units.
    /// </summary>
    void Start()
    {
        PlayerPrefs.SetString("adid", advertisingID);
        RALVENIXGameConstants.advertising_ID = advertisingID;
        IronSource.Agent.setUserId(advertisingID);
        // Starts IronSource with both its rewarded-video and interstitial units in a single call.
        IronSource.Agent.init(RALVENIXGameConstants.SUPERSONIC_APPLICATION_KEY, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
        IronSource.Agent.validateIntegration();
    }

    /// <summary>
    /// Reads the Google advertising ID through JNI: it gets the current activity from UnityPlayer
    /// and calls AdvertisingIdClient.getAdvertisingIdInfo with it. Only the getApplicationContext
    /// call is inside a try. If that call fails, the message is logged, the MoPub networking step
    /// is skipped, and the ID is still read.
    /// </summary>
    void Ad_ID()
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass client = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
        AndroidJavaObject adInfo = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);
        AndroidJavaObject androidContext = null;
        try
        {
            androidContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        }
        catch(Exception e)
        {
            Debug.Log("CAUGHT EXCEPTION: " + e.Message);
        }
        

        if (androidContext != null)
        {
            // The using block disposes the JNI class handle after the single static call.
            using (var networking = new AndroidJavaClass("com.mopub.network.Networking"))
            {
                // The returned request queue is not stored.
                networking.CallStatic<AndroidJavaObject>("getRequestQueue", androidContext);
            }
        }
        
        advertisingID = adInfo.Call<string>("getId").ToString();
        // Stored in limitTracking.
        limitTracking = adInfo.Call<bool>("isLimitAdTrackingEnabled");
    }

    void OnApplicationPause(bool isPaused)
    {
        // Forwards the pause state to IronSource every time Unity pauses or resumes the app.
        IronSource.Agent.onApplicationPause(isPaused);
    }


    public static bool isAdBreakOn
    {
        get
        {
            double minutesSinceAdBreakStart = (System.DateTime.Now - _adbreakStartTime).TotalMinutes;
            Debug.Log("Time lapsed since ad break start " + minutesSinceAdBreakStart);
            return false;
        }
    }


    /* PUBLIC METHODS */

    public static void ToggleBanner(bool isOn)
    {
        // Does nothing until a MoPub banner has loaded, so a call made before the first load
        // event, or after a load failure, has no effect.
        if (!isBannerAdLoaded)
            return;
        // The remove-ads pack is checked before every ad in this class. Once it is purchased, the
        // banner is destroyed instead of shown.
        if (G2WIAPHelper.instance.Store_IAPPacks[(int)IAP_StorePacks.REMOVE_ADS].IsPurchased == true)
        {
            isOn = false;
            // Destroys the unit for the current device size.
            DestroyBanner();
            return;

        } 
        {
            // Picks the phone or tablet unit ID; these must match the IDs loaded in
            // InitializeMoPUB.
            if (DeviceSize.isPhone())
                MoPubAndroid.ShowBanner(RALVENIXGameConstants.mopubBannerPhoneID, isOn);
            else
                MoPubAndroid.ShowBanner(RALVENIXGameConstants.mopubBannerTabID, isOn);
            
        }
    }

    /// <summary>
    /// Destroys the phone or tablet banner unit, chosen the same way as in ToggleBanner.
    /// </summary>
    public static void DestroyBanner()
    {
        if(DeviceSize.isPhone())
            MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubBannerPhoneID);
        else
            MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubBannerTabID);
    }

    /// <summary>
    /// Static and not saved, so it resets each session. It limits the rationale re-request in
    /// RequestPermission to once per run.
    /// </summary>
    public static bool HasAskedForPermission = false;

    #region EXIT ADS - FUNCTIONS

    public static void ToggleExitBanner(bool isOn)
    {
        if (DeviceSize.isPhone())
        {
        }
        
        else
        {
        }
        
    }

    #endregion

    /// <summary>
    /// Checks the active scene rather than the scene s that was just loaded, so with additive
    /// loading the check follows whichever scene is active.
    /// </summary>
    private void OnLevelLoaded(Scene s, LoadSceneMode mode)
    {
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            CheckForInterstitial();
        }
    }

    /// <summary>
    /// A null value, meaning applicability is not known yet, counts as not applicable. So null
    /// gives false, false gives false and only true gives true.
    /// </summary>
    public static bool IsGDPRApplicable()
    {
        if(MoPubAndroid.IsGdprApplicable.HasValue)
        {
            if (MoPubAndroid.IsGdprApplicable.Value)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Event to load gdpr if required. Called after sdk initialized.
    /// </summary>
    /// <param name="s"></param>
    private void OnSDKInitialised(string s)
    {
        // When applicability is not known yet, this gives false and no consent dialog is loaded.
        if (IsGDPRApplicable())
        {
            MoPubAndroid.LoadConsentDialog();
        }

        if (G2WIAPHelper.instance && !G2WIAPHelper.instance.Store_IAPPacks[(int)IAP_StorePacks.REMOVE_ADS].IsPurchased)
        {
            
        }
    }


    #region INTERSTITIAL - FUNCTIONS
    /// <summary>
    /// Interstitials are skipped when the remote switch is 0, when the remove-ads pack is purchased,
    /// or when there is no network.
    /// </summary>
    public void CheckForInterstitial()
    {
        // The switch is an int: 0 turns interstitials off and any other value leaves them on.
        if (RALVENIXGameConstants.isInterstitialOn == 0)
            return;
        if (G2WIAPHelper.instance.Store_IAPPacks[(int)IAP_StorePacks.REMOVE_ADS].IsPurchased == true)
            return;
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;
        // The coroutine needs this MonoBehaviour, which is why this method is an instance method.
        // The MoPub fail and dismiss handlers call it again to request the next ad.
        StartCoroutine(CheckForInterstitialCoroutine());
    }

    /// <summary>
    /// Works as a small state machine over the shared flags. If nothing is requested or loaded, it
    /// sends a request. If an ad is loaded and the timer has reached the threshold, it shows the
    /// ad. Any other state does nothing; for example, a threshold of 45 with a timer of 30 leaves
    /// the flags unchanged until the next call.
    /// </summary>
    IEnumerator CheckForInterstitialCoroutine()
    {
        if (!RALVENIXGameConstants.isInterstitialRequested && !RALVENIXGameConstants.isInterstitialLoaded)
        {

            // Set before the request so that repeated calls while the ad is loading do not send a
            // second request. The loaded and failed handlers clear it.
            RALVENIXGameConstants.isInterstitialRequested = true;
            MoPubAndroid.RequestInterstitialAd(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubInterstitialPhoneID : RALVENIXGameConstants.mopubInterstitialTabID,
                string.Empty, string.Empty);
        }
        else if (RALVENIXGameConstants.isInterstitialLoaded && interstitialTimer >= RALVENIXGameConstants.InterstitialTimer)
        {
            
            // The impression is counted and reported when the ad is about to be shown, not when
            // MoPub reports it as shown.
            RALVENIXGameConstants.fb_interstitial_impression++;
            RALVENIXFirebaseHelper.UserProperty("interstitial_impression", RALVENIXGameConstants.fb_interstitial_impression.ToString());
            // Real-time wait, so a timeScale of 0 does not hold the ad back.
            yield return new WaitForSecondsRealtime(1f);
            MoPubAndroid.ShowInterstitialAd(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubInterstitialPhoneID : RALVENIXGameConstants.mopubInterstitialTabID);
        }
    }

    /// <summary>
    /// Same two-state logic as the MoPub coroutine, but through IronSource. Showing needs both the
    /// shared loaded flag and isInterstitialReady. Both paths use the same requested and loaded
    /// flags, so each sees the other's state.
    /// </summary>
    public static void CheckForInterstitialSuperSonic()
    {
        Debug.Log("CheckForInterstitial");
        if (!RALVENIXGameConstants.isInterstitialRequested && !RALVENIXGameConstants.isInterstitialLoaded)
        {
            // The requested flag is set only when a network is reachable, but loadInterstitial is
            // called either way.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                RALVENIXGameConstants.isInterstitialRequested = true;
            }
            Debug.Log("IronSource  request interstitial");
            IronSource.Agent.loadInterstitial();
        }
        else if (RALVENIXGameConstants.isInterstitialLoaded && IronSource.Agent.isInterstitialReady())
        {
            if (interstitialTimer >= RALVENIXGameConstants.InterstitialTimer)
            {
                Debug.Log("IronSource  Show interstitial");
                IronSource.Agent.showInterstitial();
            }
            else
            {
                Debug.Log("Timer : " + interstitialTimer);
            }
        }
    }

    /// <summary>
    /// No video is shown: no placement waits for its reward.
    /// </summary>
    static void ClearVideoFlags()
    {
        // All six placement flags are cleared together, so any later reward or close callback
        // finds no placement to grant.
        RALVENIXGameConstants.isWatchVideoForRewardDoubleCoin = RALVENIXGameConstants.isWatchVideoForInterimDoubleCoin = RALVENIXGameConstants.isWatchVideoForRewardScreen = RALVENIXGameConstants.isWatchVideoForCarUnlock = RALVENIXGameConstants.isWatchVideoforFreeDriveUnlock = RALVENIXGameConstants.isWatchReviveVideo = false;
    }

    /// <summary>
    /// The caller sets one isWatchVideo flag before calling this. When online with a video
    /// available, the first set flag, in the order below, picks the placement name. For example, if
    /// both the reward double-coin and car-unlock flags are set, "Gift_Double_IT" is used. The
    /// flags are not cleared on this path; the reward and close handlers clear them. With no video
    /// or no network, analytics are logged for the interim or revive case, all flags are cleared
    /// and an alert is shown.
    /// </summary>
    public static void ShowRewardedVideo()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                // Counted when a show is requested, before the video is watched.
                RALVENIXGameConstants.fb_watched_video++;
                RALVENIXFirebaseHelper.UserProperty("watched_video", RALVENIXGameConstants.fb_watched_video.ToString());
                if (RALVENIXGameConstants.isWatchVideoForRewardDoubleCoin)
                {
                    IronSource.Agent.showRewardedVideo("Gift_Double_IT");
                }
                else if (RALVENIXGameConstants.isWatchVideoForInterimDoubleCoin)
                {
                    IronSource.Agent.showRewardedVideo("DoubleBonus");
                }
                else if (RALVENIXGameConstants.isWatchVideoForRewardScreen)
			    {
				    IronSource.Agent.showRewardedVideo("Collect_Now");
			    }
			    else if (RALVENIXGameConstants.isWatchVideoForCarUnlock)
			    {
				    IronSource.Agent.showRewardedVideo("Car_Unlock");
			    }
                else if (RALVENIXGameConstants.isWatchVideoforFreeDriveUnlock)
                {
                    IronSource.Agent.showRewardedVideo("Open_World");
                }
                else
                {
                    // The revive case and the case with no flag set both use the default
                    // placement.
                    IronSource.Agent.showRewardedVideo();
                }

            }
            else
            {
                if (RALVENIXGameConstants.isWatchVideoForInterimDoubleCoin)
                {
                    // In each logging sequence of this method, the last LogFireBaseEvent call
                    // passes true and the earlier calls pass false.
                    RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower(), false);
                    if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
                    {
                        RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString().ToLower(), false);
                    }
                    else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
                    {
                        RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "chapter_played", "extreme", false);
                    }
                    else
                    {
                        RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "chapter_played", "day", false);
                    }
                    RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, false);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "popup", "no_ads", false);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "source", "interimscreen_doubleit_video", true);
                }
                else if (RALVENIXGameConstants.isWatchReviveVideo)
                {
                    RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower(), false);
                    if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
                    {
                        RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString().ToLower(), false);
                    }
                    else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
                    {
                        RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_played", "extreme", false);
                    }
                    else
                    {
                        RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_played", "day", false);
                    }
                    RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, false);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "popup", "no_ads", true);
                }
                // Without this, a flag left set would send a later video's reward to this
                // abandoned placement.
                ClearVideoFlags();
                Prime31.EtceteraAndroid.showAlert("No Video Available.", "Please Try Again Later.", "OK");
            }
        }
        else
        {
            if (RALVENIXGameConstants.isWatchVideoForInterimDoubleCoin)
            {
                // This offline interim branch reads gameMode, CurrentLevelNumber and the
                // AcademyDifficulty game variable, where the other branches read gameModePlayed,
                // LastPlayedLevelNo and difficultyPlayed.
                RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
                RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "current_level_played", RALVENIXGameConstants.CurrentLevelNumber, false);
                RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "popup", "no_internet", false);
                if (RALVENIXGameConstants.gameMode == GameMode.Academy)
                {
                    // Converts the stored int variable to the ACADEMYDIFFICULTY enum to get its
                    // lower-case name.
                    RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "chapter_played", ((ACADEMYDIFFICULTY)GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Variables.GetInt("AcademyDifficulty").Value).ToString().ToLower(), false);
                }
                else if (RALVENIXGameConstants.gameMode == GameMode.Extreme)
                {
                    RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "chapter_played", "extreme", false);
                }
                else
                {
                    RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "chapter_played", "day", false);
                }
                RALVENIXFirebaseHelper.LogFireBaseEvent("rewarded", "source", "interimscreen_doubleit_video", true);
            }
            else if (RALVENIXGameConstants.isWatchReviveVideo)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower(), false);
                if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
                {
                    RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString().ToLower(), false);
                }
                else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
                {
                    RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_played", "extreme", false);
                }
                else
                {
                    RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_played", "day", false);
                }
                RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, false);
                RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "popup", "no_internet", true);
            }
            ClearVideoFlags();
            Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");

        }
    }

    void FixedUpdate()
    {
        // In FixedUpdate, Time.deltaTime returns the fixed timestep, so the count follows physics
        // steps.
        interstitialTimer = interstitialTimer + Time.deltaTime;
    }

    #endregion

    #region BANNER - HANDLERS

    /// <summary>
    /// Marks the banner as loaded and then hides it unless the scene name contains "Roadsign_City",
    /// "Interim" or "GameOver". For example, "Menu" hides it and "Interim_2" leaves it as it is.
    /// Because ToggleBanner is used, a purchased remove-ads pack destroys the banner here instead.
    /// </summary>
    private void onAdLoadedEvent(string adUnitId, float height)
    {
        isBannerAdLoaded = true;
        string currScene = SceneManager.GetActiveScene().name;
        if (!currScene.Contains("Roadsign_City") && !currScene.Contains("Interim") && !currScene.Contains("GameOver"))
            ToggleBanner(false);
    }

    private void onAdFailedEvent(string errorMsg,string s)
    {
        // Later ToggleBanner calls are ignored until another banner loads.
        isBannerAdLoaded = false;
        Debug.Log("onAdFailedEvent: " + errorMsg);
    }

    private void onAdClickedEvent(string adUnitId)
    {
        Debug.Log("onAdClickedEvent: " + adUnitId);
    }

    private void onAdExpandedEvent(string adUnitId)
    {
        Debug.Log("onAdExpandedEvent: " + adUnitId);
    }

    private void onAdCollapsedEvent(string adUnitId)
    {
        Debug.Log("onAdCollapsedEvent: " + adUnitId);
    }

    #endregion

    #region INTERSTITIALS - HANDLERS

    private void onInterstitialLoadedEvent(string adUnitId)
    {
        Debug.Log("onInterstitialLoadedEvent: " + adUnitId);
        // This state lets the next CheckForInterstitial take the show branch.
        RALVENIXGameConstants.isInterstitialLoaded = true;
        RALVENIXGameConstants.isInterstitialRequested = false;
    }

    private void onInterstitialFailedEvent(string errorMsg, string adUnitId)
    {
        Debug.Log("onInterstitialFailedEvent: " + errorMsg);
        // Both flags are cleared so that the request branch can run again. CheckForInterstitial
        // then sends a new request, subject to its switch, remove-ads and network checks.
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        CheckForInterstitial();
    }

    private void onInterstitialShownEvent(string adUnitId)
    {
        Debug.Log("onInterstitialShownEvent: " + adUnitId);
    }

    private void onInterstitialClickedEvent(string adUnitId)
    {
        Debug.Log("onInterstitialClickedEvent: " + adUnitId);
    }

    private void onInterstitialDismissedEvent(string adUnitId)
    {
        Debug.Log("onInterstitialDismissedEvent: " + adUnitId);
        // Resetting the timer makes the next interstitial wait the full threshold.
        interstitialTimer = 0.0f;
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        // Requests the next ad right away so one is ready by the next Menu load.
        CheckForInterstitial();
    }

    private void onInterstitialExpiredEvent(string adUnitId)
    {
        // The flags are left as they are, so the branch CheckForInterstitial takes depends on the
        // current loaded state.
        Debug.Log("onInterstitialExpiredEvent: " + adUnitId);
        CheckForInterstitial();
    }

    #endregion

    #region REWARDED VIDEOS - HANDLERS

    private void onRewardedVideoLoadedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoLoadedEvent: " + adUnitId);
    }

    private void onRewardedVideoFailedEvent(string errorMsg)
    {
        Debug.Log("onRewardedVideoFailedEvent: " + errorMsg);
    }

    private void onRewardedVideoExpiredEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoExpiredEvent: " + adUnitId);
    }

    private void onRewardedVideoShownEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoShownEvent: " + adUnitId);
    }

    private void onRewardedVideoFailedToPlayEvent(string errorMsg)
    {
        Debug.Log("onRewardedVideoFailedToPlayEvent: " + errorMsg);
    }

    private void onRewardedVideoClosedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoClosedEvent: " + adUnitId);
    }

    private void onRewardedVideoLeavingApplicationEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoLeavingApplicationEvent: " + adUnitId);
    }

    /// <summary>
    /// Set only by the reward callback and cleared when a video opens or closes. The close handler
    /// grants the double-coin rewards only when it is true.
    /// </summary>
    bool isVideoAdRewarded = false;

    /************** RewardedVideo API **************/
    //Invoked when initialization of Rewarded Video has finished successfully.
    void RewardedVideoInitSuccessEvent()
    {
        Debug.Log("Init rewarded video Success ");
    }

    //Invoked when the initialization process has failed.
    //@param description - string - contains information about the failure.
    void RewardedVideoInitFailEvent(IronSourceError error)
    {
        Debug.Log("Init rewarded video error ");
    }

    //Invoked when the RewardedVideo ad view has opened.
    //Your Activity will lose focus. Please avoid performing heavy 
    //tasks till the video is finished.
    void RewardedVideoAdOpenedEvent()
    {
        // Cleared at open, so a reward from an earlier video cannot carry over into this one.
        isVideoAdRewarded = false;
        Debug.Log("RewardedVideoAdOpenedEvent");
    }

    //Invoked when the RewardedVideo ad view is about to be closed.
    //Your activity will now regain its focus.
    void RewardedVideoAdClosedEvent()
    {
        // Both double-coin placements are granted here, after the close, and only if the reward
        // callback fired. The other placements are handled in RewardedVideoAdRewardedEvent. Each
        // granted flag is cleared before its reward call, so a repeated close cannot grant twice.
        interstitialTimer = 0.0f;
        Debug.Log("RewardedVideoAdClosedEvent");
        if (isVideoAdRewarded == true)
        {
            isVideoAdRewarded = false;
            if (RALVENIXGameConstants.isWatchVideoForInterimDoubleCoin)
            {
                RALVENIXGameConstants.isWatchVideoForInterimDoubleCoin = false;
                InterimScreen.instance.GiveDoubleCoins();
            }
            else if (RALVENIXGameConstants.isWatchVideoForRewardDoubleCoin)
            {
                RALVENIXGameConstants.isWatchVideoForRewardDoubleCoin = false;
                RewardInterface.instance.GiveDoubleCoins();
            }
        }
        // Turns the gameplay AudioSource back on whenever a gameplay manager exists, whether or
        // not a reward was given.
        if (GamePlayManager.gameManager != null)
        {
            GamePlayManager.gameManager.transform.GetComponent<AudioSource>().enabled = true;
        }
    }

    //Invoked when the Reward Video availability status changes.
    //@param available - true when Rewarded Videos are available, false when none are.
    void VideoAvailabilityChangedEvent(bool available)
    {
        Debug.Log("VideoAvailabilityChangedEvent");
    }

    //The Rewarded Video ad view has started playing
    void VideoStartEvent()
    {
        Debug.Log("VideoStartEvent");
    }

    //The Rewarded Video ad view has finished playing
    void VideoEndEvent()
    {
        // Resets the interstitial timer, as the rewarded and closed events also do.
        interstitialTimer = 0.0f;
        Debug.Log("VideoEndEvent");
    }

    //Invoked when the user completed the video and should be rewarded. 
    //@param placement - placement object which contains the reward data
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        // Counts the rewarded impression and marks the video as rewarded for the close handler.
        // Then the first set flag among free drive, reward screen, car unlock and revive is
        // handled and only that flag is cleared. The double-coin flags are left for
        // RewardedVideoAdClosedEvent.
        Debug.Log("RewardedVideoAdRewardedEvent");
        interstitialTimer = 0.0f;
        isVideoAdRewarded = true;
        RALVENIXGameConstants.fb_reardedimpression++;
        RALVENIXFirebaseHelper.UserProperty("rewarded_impression", RALVENIXGameConstants.fb_reardedimpression.ToString());
        if(RALVENIXGameConstants.isWatchVideoforFreeDriveUnlock)
        {
            RALVENIXGameConstants.isWatchVideoforFreeDriveUnlock = false;
            ShowUnlockChapterPopUp.instance.PopUpCloseAfterWatchAd();
        }
        else if (RALVENIXGameConstants.isWatchVideoForRewardScreen)
        {
            // Counts how many times a video has reset the reward-screen timer.
            RALVENIXGameConstants.rewardSystemResetVideoCounter++;
            RALVENIXGameConstants.isWatchVideoForRewardScreen = false;
            RALVENIXFirebaseHelper.LogFireBaseEvent("freegift_resettimer_video_watched", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower(), false);
            if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("freegift_resettimer_video_watched", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString().ToLower(), false);
            }
            else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("freegift_resettimer_video_watched", "chapter_played", "extreme", false);
            }
            else
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("freegift_resettimer_video_watched", "chapter_played", "day", false);
            }
            RALVENIXFirebaseHelper.LogFireBaseEvent("freegift_resettimer_video_watched", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, false);
            RALVENIXFirebaseHelper.LogFireBaseEvent("freegift_resettimer_video_watched", "resettimer_video_source", RALVENIXGameConstants.rewardsystemClickedFrom, true);
            RALVENIXFirebaseHelper.LogFireBaseEvent("video_watched_cumulative", "freegift_resettimer", RALVENIXGameConstants.rewardsystemClickedFrom, false);
            // Switches the reward screen from unlock-by-video to reward-available and then shows
            // the screen.
            RewardInterface.instance.isRewardsUnlockablebyVideo = false;
            RewardSystem.instance.isRewardAvailablebyVideo = true;
            RewardInterface.instance.ShowRewardScreen(true);
        }else if (RALVENIXGameConstants.isWatchVideoForCarUnlock)
        {
            RALVENIXGameConstants.isWatchVideoForCarUnlock = false;
            // Car unlock is skipped when no garage instance exists, but the flag is still cleared.
            if (BaseGarage._inst)
            {
                BaseGarage._inst.UnlockCarbyAds();
            }
        }else if (RALVENIXGameConstants.isWatchReviveVideo)
        {
            RALVENIXGameConstants.isWatchReviveVideo = false;
            RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower(), false);
            if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString().ToLower(), false);
            }
            else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_played", "extreme", false);
            }
            else
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_played", "day", false);
            }
            RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, false);
            RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "action", "watch_a_video", true);
            // Counts revive videos across the session.
            RALVENIXGameConstants.reviveVideoWatched = RALVENIXGameConstants.reviveVideoWatched + 1;
            if (GameFramework.GameObjects.Components.Singleton<GameFramework.UI.Dialogs.Components.PauseWindow>.Instance)
            {
                GameFramework.GameObjects.Components.Singleton<GameFramework.UI.Dialogs.Components.PauseWindow>.Instance.Resume();
            }
            // Sets currentDamage to maxDamage, then refreshes the on-screen UI and the damage
            // display and hides the revive panel.
            GamePlayManager.gameManager.currentDamage = GamePlayManager.gameManager.maxDamage;
            UIManager.ui.onScreenUIPanel.SetActive(true);
            UIManager.ui.revivePanel.SetActive(false);
            UIManager.ui.UpdateDamage();
            // Clears both game-over cause flags.
            RALVENIXGameConstants.gameOverByPedestrian = false;
            RALVENIXGameConstants.gameOverByTrains = false;
            // IsInGameBannerOn is an int switch; the banner comes back only when it is 1.
            if(RALVENIXGameConstants.IsInGameBannerOn == 1)
            {
                RALVENIXAdHelper.ToggleBanner(true);
            }
        }
    }

    #endregion

    #region SUPERSONIC INTERSTITIAL - HANDLERS

    /************* Interstitial API *************/
    //Invoked when initialization of Interstitial has finished successfully.
    void InterstitialInitSuccessEvent()
    {
        Debug.Log("InterstitialInitSuccessEvent");
    }

    //Invoked when the ad fails to load.
    //@param description - string - contains information about the failure.
    void InterstitialLoadFailedEvent(IronSourceError error)
    {
        // Clears the shared flags. When the description says loading was tried before the
        // interstitial unit finished initializing, IronSource init is called again.
        Debug.Log("InterstitialLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        if (error.getDescription().Contains("loadInterstitial can't be called before the Interstitial ad unit initialization completed successfully"))
        {
            Debug.Log("initialization completed successfully");
            IronSource.Agent.init(RALVENIXGameConstants.SUPERSONIC_APPLICATION_KEY, RALVENIXGameConstants.advertising_ID);
        }
    }

    //Invoked when the ad was opened and shown successfully.
    void InterstitialShowSuccessEvent()
    {
        Debug.Log("InterstitialShowSuccessEvent");
    }

    //Invoked when the ad was failed to show.
    //@param description - string - contains information about the failure.
    void InterstitialShowFailEvent(IronSourceError error)
    {
        // Retries through CheckForInterstitial, which is the MoPub request path.
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        CheckForInterstitial();
        Debug.Log("Supersonic InterstitialShowFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    //Invoked when the availability of the Interstitial ad unit has changed.
    //@ available - availability of the Interstitial ad unit. 'true' for available, 'false' for unavailable. 
    void ISAvailability(bool available)
    {
    }

    //Invoked when the end user clicked on the interstitial ad, for ad units that support clicking.
    void InterstitialAdClickedEvent()
    {
        Debug.Log("InterstitialAdClickedEvent");
    }

    //Invoked when the interstitial ad closed and the user goes back to the application screen.
    void InterstitialAdClosedEvent()
    {
        // Resets the timer and the shared flags, then requests the next ad through
        // CheckForInterstitial.
        interstitialTimer = 0.0f;
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        CheckForInterstitial();
        Debug.Log("InterstitialAdClosedEvent");
        CheckForInterstitial();
    }

    //Invoked when the initialization process has failed.
    //@param description - string - contains information about the failure.
    void InterstitialInitFailEvent(IronSourceError error)
    {
        Debug.Log("InterstitialInitFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    //Invoked when the Interstitial is Ready to shown after load function is called
    void InterstitialReadyEvent()
    {
        // Together with isInterstitialReady, this lets the show branch of
        // CheckForInterstitialSuperSonic run.
        RALVENIXGameConstants.isInterstitialLoaded = true;
        RALVENIXGameConstants.isInterstitialRequested = false;
        Debug.Log("Supersonic  InterstitialReadyEvent");
    }

    //Invoked when the Interstitial Ad Unit has opened. This is the impression indication. 
    void InterstitialAdOpenedEvent()
    {
        Debug.Log("InterstitialAdOpenedEvent");
    }
    #endregion
    #region REMOVE ADS - FUNCTION
    /// <summary>
    /// Sets the pack's _isUnlocked field and destroys the banner unit for the current device size.
    /// </summary>
    public void RemoveAds()
    {
        Debug.Log("Removing Ads");
        G2WIAPHelper.instance.Store_IAPPacks[(int)IAP_StorePacks.REMOVE_ADS]._isUnlocked = true;
        DestroyBanner();
    }

    #endregion

    public void CheckPermission()
    {
        // Runs as a coroutine on this instance because of the one-second delay.
        StartCoroutine(RequestPermission());
    }
    IEnumerator RequestPermission()
    {
        // Real-time wait, so the request is not held back by a timeScale of 0.
        yield return new WaitForSecondsRealtime(1f);
        string locationPermission = "android.permission.ACCESS_COARSE_LOCATION";
        // First branch: the permission is not granted and no request has ever been recorded, so
        // the request is recorded in PlayerPrefs and made. On a first launch the key is absent and
        // this branch runs.
        if (!Prime31.EtceteraAndroid.checkSelfPermission(locationPermission) && !PlayerPrefs.HasKey("LocationPermissionAsked"))
        {
            {
                PlayerPrefs.SetInt("LocationPermissionAsked", 1);
                HasAskedForPermission = true;
                Prime31.EtceteraAndroid.requestPermissions(new string[] { "android.permission.ACCESS_COARSE_LOCATION" }, 575757);
            }
        }
        else if (!Prime31.EtceteraAndroid.checkSelfPermission(locationPermission) && Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(locationPermission) && !HasAskedForPermission)
        {
            {
                HasAskedForPermission = true;
                Prime31.EtceteraAndroid.requestPermissions(new string[] { "android.permission.ACCESS_COARSE_LOCATION" }, 575757);
            }
        }
    }


    #region GDPR METHODS
    /// <summary>
    /// Removes itself on its first call, so only the first consent change is handled. Consent is
    /// marked done whatever the new status is, but the accept event is logged only for Consented.
    /// For example, a change from Unknown to Denied sets the flag and logs nothing.
    /// </summary>
    public static void OnConsentStatusChangedEvent(MoPubBase.Consent.Status oldStatus, MoPubBase.Consent.Status newStatus, bool canCollectPersonalInfo)
    {
        MoPubManager.OnConsentStatusChangedEvent -= OnConsentStatusChangedEvent;

        RALVENIXGameConstants.MopubGDPRConsentDone = true;

        if (newStatus == MoPubBase.Consent.Status.Consented)
        {
            RALVENIXFirebaseHelper.LogFireBaseEvent("gdpr_popup", "Action", "gdpr_popup_accept", false);
        }
    }
    #endregion
}
