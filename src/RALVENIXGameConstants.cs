/*
 * Keeps the game's shared settings and session state in one MonoBehaviour whose members are almost
 * all static. Plain static fields hold per-session flags and per-level tallies such as coins, XP
 * and rewarded-video flags, and they reset on every launch. Static properties wrap PlayerPrefs,
 * PlayerPrefsX or P31Prefs keys, so values such as the current car, remote-config tunables, store
 * orders and currency balances survive restarts; most setters call PlayerPrefs.Save at once. A few
 * properties read GameFramework's GameManager for the selected world and level, so that singleton
 * must exist when they are used. The only instance work is Start, which re-stores the current
 * car's tilt sensitivity and then reads the Android advertising ID.
 */
using System;
using System.Linq;
using UnityEngine;
using Prime31;
using System.Globalization;
using GameFramework.GameStructure;
using GameFramework.GameObjects.Components;
using GameFramework.Localisation;

#region ENUMS
/// <summary>
/// Saved by member name under "CurrentGameMode" and "gameModePlayed", so renaming a member changes
/// what an existing saved string parses to.
/// </summary>
public enum GameMode
{
    Academy,
    Grand_Demolition,
    Grand_Demolition_Infinite,
    Open_World,
    Extreme,
}

/// <summary>
/// Held only in the static _storepreference below, so the choice resets to CARPACKS on every
/// launch.
/// </summary>
public enum StorePreference
{
    CARPACKS,
    BLUEPRINT,
    KEY,
    COINS,
}

/// <summary>
/// Saved by member name under "MainMenuState"; a saved name that no longer matches a member is
/// handed to EnumHelper.ToEnum with Academy_Menu as the default.
/// </summary>
public enum MENUSTATE
{
    Academy_Menu,
    FreeDrive_Menu,
    Rewards,
    Extreme_Menu,
    Shop_Menu
}

/// <summary>
/// Stored as its int value under "CurrentControl", so member order is the saved format: 0 is
/// TILTACCELEROMETER, 1 STEERING, 2 TOUCHBUTTONS, and reordering would change what stored settings
/// mean.
/// </summary>
public enum ControlType
{
    TILTACCELEROMETER,
    STEERING,
    TOUCHBUTTONS,
}

/// <summary>
/// The values are explicit because the property below saves the int; a fresh install reads 0, which
/// is RIGHTHAND.
/// </summary>
public enum DrivingType
{
    RIGHTHAND = 0,
    LEFTHAND = 1,
}
#endregion ENUMS
/// <summary>
/// Every member except Awake, Start, Ad_ID and limitTracking is static, so callers need no
/// instance; Start runs only when this component sits on an active scene object.
/// </summary>
public class RALVENIXGameConstants : MonoBehaviour
{
    /// <summary>
    /// Scene names kept as plain statics, so they start from these values on every launch.
    /// </summary>
    public static string CitySceneToLoad = "Roadsign_city";
    public static string LevelSceneToLoad = "Level_1";
    public static bool isInterstitialLoaded;
    public static bool isInterstitialRequested;
    public static int currentStarCount;
    /// <summary>
    /// Starts as the mode name "Academy", but the gameMode setter replaces it with the selected
    /// world number as text, so after the first set it holds a chapter number, not a mode name.
    /// </summary>
    public static string _prevgameMode = GameMode.Academy.ToString();

    public static StorePreference _storepreference = StorePreference.CARPACKS;
    public static string replayComingFrom;
    public static string rewardsystemClickedFrom;
    /// <summary>
    /// Per-level tallies like this one are plain statics, so they live only for the current session
    /// and nothing here resets them.
    /// </summary>
    public static int interimDoubleCoinsEarned = 0;
    public static int rewardSystemCoinsEarned = 0;
    public static bool isLevelDynamicDataLoaded = false;
    public static bool isCarsDynamicDataLoaded = false;

    public static bool isReplay;
    public static bool RewardsOpen = false;
    public static string levelFromSource = string.Empty;

    public static bool stopAutoDownload;
    public static int noOfRulesNotFollowed;

    public const string ACH_Novice = "ACHIEVEMENT_ID_NOVICE";
    public const string ACH_Skilled = "ACHIEVEMENT_ID_SKILLED";
    public const string ACH_Seasoned = "ACHIEVEMENT_ID_SEASONED";
    public const string ACH_Proficient = "ACHIEVEMENT_ID_PROFICIENT";
    public const string ACH_Advanced = "ACHIEVEMENT_ID_ADVANCED";
    public const string ACH_Expert = "ACHIEVEMENT_ID_EXPERT";
    public const string ACH_Extreme = "ACHIEVEMENT_ID_EXTREME";
    public const string ACH_Experience_gained = "ACHIEVEMENT_ID_EXPERIENCE_GAINED";
    public const string ACH_Blueprint_collector = "ACHIEVEMENT_ID_BLUEPRINT_COLLECTOR";

    public static bool Level_win_lose;
    public static string garageSource;
    public static string storeSource;
    public static string advertising_ID;
    public static System.DateTime levelStartTime;
    public static System.DateTime level_1TapTime;
    public static string PreviousSelectedCar;

    public static int rewardedCoinsEarned = 0;
    public static int bonusCoinsEarned = 0;
    public static int RoadsignsCoinsEarned = 0;
    public static int ExtraEarnings = 0;
    /// <summary>
    /// Sums only bonus and rewarded coins; for example, bonus 50 and rewarded 100 give 150,
    /// whatever ExtraEarnings holds.
    /// </summary>
    public static int totallevelCoinsEarned
    {
        get
        {
            return bonusCoinsEarned + rewardedCoinsEarned;
        }
    }

    /// <summary>
    /// Same sum plus ExtraEarnings; with bonus 50, rewarded 100 and extra 150 this gives 300,
    /// against 150 from totallevelCoinsEarned.
    /// </summary>
    public static int totallevelCoinsEarnedMultiplied
    {
        get
        {
            return bonusCoinsEarned + rewardedCoinsEarned + ExtraEarnings;
        }
    }

    public static int totallevelCoinsDeducted = 0;
    public static int totallevelCoinsEarnedAfterAllBonus = 0;

    public static int reviveVideoWatched = 0;

    public static int XPLevelBonus = 0;
    public static int BluePrintsEarned = 0;

    public static bool ShowingDailyRewardsFromFreeGift = false;

    public static GameMode gameMode
    {
        get
        {
            // The mode is stored as its enum name, and EnumHelper.ToEnum is given Academy as the
            // default for a missing or unreadable value.
            string savedVal = PlayerPrefs.GetString("CurrentGameMode", GameMode.Academy.ToString());
            return EnumHelper.ToEnum(savedVal, GameMode.Academy);
        }

        set
        {
            // Takes the selected chapter before the new mode is written; without a GameManager
            // instance GetCurrentChapterName gives "1".
            _prevgameMode = GetCurrentChapterName();
            
            // Unlike most setters here, this one does not call PlayerPrefs.Save, so the write
            // reaches disk only at Unity's next save.
            PlayerPrefs.SetString("CurrentGameMode", value.ToString());
        }
    }
    public static GameMode gameModePlayed
    {
        get
        {
            // A separate key from gameMode, so the mode last played and the mode currently chosen
            // can differ.
            string savedVal = PlayerPrefs.GetString("gameModePlayed", GameMode.Academy.ToString());
            return EnumHelper.ToEnum(savedVal, GameMode.Academy);
        }

        set
        {
            PlayerPrefs.SetString("gameModePlayed", value.ToString());
            PlayerPrefs.Save();
        }
    }

    public static ACADEMYDIFFICULTY difficultyPlayed
    {
        get
        {
            // The difficulty is stored as an ACADEMYDIFFICULTY name, and EnumHelper.ToEnum is
            // given NOVICE as the default.
            string savedVal = PlayerPrefs.GetString("difficultyPlayed", ACADEMYDIFFICULTY.NOVICE.ToString());
            return EnumHelper.ToEnum(savedVal, ACADEMYDIFFICULTY.NOVICE);
        }

        set
        {
            PlayerPrefs.SetString("difficultyPlayed", value.ToString());
            PlayerPrefs.Save();
        }
    }

    public static int LastPlayedLevelNo
    {
        get
        {
            return PlayerPrefs.GetInt("LastPlayedLevelNo", 0);
        }

        set
        {
            PlayerPrefs.SetInt("LastPlayedLevelNo", value);
            PlayerPrefs.Save();
        }
    }

    public static MENUSTATE MainMenuState
    {
        get
        {
            string savedVal = PlayerPrefs.GetString("MainMenuState", MENUSTATE.Academy_Menu.ToString());
            return EnumHelper.ToEnum(savedVal, MENUSTATE.Academy_Menu);
        }

        set
        {
            PlayerPrefs.SetString("MainMenuState", value.ToString());
            PlayerPrefs.Save();
        }
    }

    public static int rewardSystemResetVideoCounter
    {
        get
        {
            return PlayerPrefs.GetInt("rewardSystemResetVideoCounter", 0);
        }

        set
        {
            PlayerPrefs.SetInt("rewardSystemResetVideoCounter", value);
            PlayerPrefs.Save();
        }
    }

    public static bool DailyRewardOpen = false;
    public static bool gameOverByPedestrian = false;
    public static bool gameOverByTrains = false;
    public static double Pause_Interstital_Timer_Minutes
    {
        get
        {
            // Converts the stored seconds to minutes; the default 120 gives 2.0, and 90 would give
            // 1.5 because the division is done in floating point.
            return Pause_Interstitial_Timer / 60f;
        }
    }
    public static int Pause_Interstitial_Timer
    {
        get
        {
            return PlayerPrefs.GetInt("Pause_Interstitial_Timer", 120);
        }

        set
        {
            PlayerPrefs.SetInt("Pause_Interstitial_Timer", value);
            PlayerPrefs.Save();
        }
    }
    public static int FreeDriveUnlockVideoCounter
    {
        get
        {
            // A counter that was never set reads FreeDriveUnlockVideoCount, which itself defaults
            // to 25, so a fresh install reads 25 here.
            return P31Prefs.getInt("FreeDriveUnlockVideoCounter", FreeDriveUnlockVideoCount);
        }

        set
        {
            P31Prefs.setInt("FreeDriveUnlockVideoCounter", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Picks a quality tier from memory sizes in megabytes: up to 1023 MB of RAM gives 0, 1024 to
    /// 2047 MB gives 1 only when graphics memory exceeds 1024 MB, and 2048 MB or more gives 2
    /// whatever the graphics memory.
    /// </summary>
    public static int QLevel
    {
        get
        {
            //---Low end devices
            if (SystemInfo.systemMemorySize <= 0x3FF)
            {
                return 0;
            }
            else
            {
                // This branch covers 1024 to 2047 MB of RAM; for example, 1536 MB with 2048 MB of
                // graphics memory returns 1, and 1536 MB with exactly 1024 MB returns 0 because
                // the test is strict.
                if (SystemInfo.systemMemorySize < 0x800)
                {
                    //---High end ---#1G
                    if (SystemInfo.graphicsMemorySize > 1024)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    //---HD
                    return 2;
                }
            }

            // 0 - 1G Physical Memory
            // 1 - 1-2G Physical Memory , Graphics Memory >= 1G 
            // 2 - 2G    Physical Memory 
        }
    }

    void Awake()
    {
    }

    public static bool isCacheingFromGarage = false;

    /// <summary>
    /// The key joins "sensitivity" with CurrentCar, so each car keeps its own value and changing
    /// cars changes what is read; the value is stored as a float and cut to an int on read, with 5
    /// as the default.
    /// </summary>
    public static int tiltSensitivity
    {
        get
        {
            return (int)PlayerPrefs.GetFloat("sensitivity" + CurrentCar, 5f);
        }
        set
        {
            // This setter does not call PlayerPrefs.Save.
            PlayerPrefs.SetFloat("sensitivity" + CurrentCar, (float)value);
        }

    }

    /// <summary>
    /// Eleven multipliers from 0.4 to 2.2 in rising order; index 5 holds 1f, and the last valid
    /// index is 10.
    /// </summary>
    [HideInInspector]
    public static float[] sensitivity = {
		0.4f,
		0.5f,
		0.6f,
		0.8f,
		0.9f,
		1f,
		1.2f,
		1.4f,
		1.8f,
		2f,
		2.2f,
	};

    // Use this for initialization
    void Start()
    {
        // Reads the stored value and writes it back through the setter, so once Start has run the
        // current car has a sensitivity key, 5 if none existed, and any fraction is dropped.
        tiltSensitivity = (int)PlayerPrefs.GetFloat("sensitivity" + CurrentCar, 5f);
        // Runs Android-only Java calls; they go through AndroidJavaClass, which works only on an
        // Android player.
        Ad_ID();
    }

    public static int RateUs_3_StarCountDay_1
    {
        get
        {

            return PlayerPrefs.GetInt("RateUs_3_StarCountDay_1", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RateUs_3_StarCountDay_1", value);
            PlayerPrefs.Save();
        }
    }

    public static int RateUs_3_StarCountDay_2
    {
        get
        {
            return PlayerPrefs.GetInt("RateUs_3_StarCountDay_2", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RateUs_3_StarCountDay_2", value);
            PlayerPrefs.Save();
        }
    }

    public static int RateUs_3_StarCountDay_3
    {
        get
        {
            return PlayerPrefs.GetInt("RateUs_3_StarCountDay_3", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RateUs_3_StarCountDay_3", value);
            PlayerPrefs.Save();
        }
    }

    public static bool RateUs_3_StarPopupShownDay_1
    {
        get
        {
            return PlayerPrefsX.GetBool("RateUs_3_StarPopupShownDay_1");
        }
        set
        {
            PlayerPrefsX.SetBool("RateUs_3_StarPopupShownDay_1", value);
            PlayerPrefs.Save();
        }
    }

    public static bool RateUs_3_StarPopupShownDay_2
    {
        get
        {
            return PlayerPrefsX.GetBool("RateUs_3_StarPopupShownDay_2");
        }
        set
        {
            PlayerPrefsX.SetBool("RateUs_3_StarPopupShownDay_2", value);
            PlayerPrefs.Save();
        }
    }

    public static bool RateUs_3_StarPopupShownDay_3
    {
        get
        {
            return PlayerPrefsX.GetBool("RateUs_3_StarPopupShownDay_3");
        }
        set
        {
            PlayerPrefsX.SetBool("RateUs_3_StarPopupShownDay_3", value);
            PlayerPrefs.Save();
        }
    }

    public static int RateUsPopupCount
    {
        get
        {
            return PlayerPrefs.GetInt("RateUsPopupCount", 0);
        }

        set
        {
            PlayerPrefs.SetInt("RateUsPopupCount", value);
            PlayerPrefs.Save();
        }
    }

    public static int RateUsGameWinCounter
    {
        get
        {
            return PlayerPrefs.GetInt("RateUsGameWinCounter", 0);
        }

        set
        {
            PlayerPrefs.SetInt("RateUsGameWinCounter", value);
            PlayerPrefs.Save();
        }
    }

    public static bool RateUsDone
    {
        get
        {
            return PlayerPrefsX.GetBool("RateUsDone");
        }

        set
        {
            PlayerPrefsX.SetBool("RateUsDone", value);
            PlayerPrefs.Save();
        }
    }

    public static ControlType CurrentControlType
    {
        // The stored int is cast without a range check, so a saved value outside 0 to 2 gives a
        // ControlType with no named member.
        get { return (ControlType)PlayerPrefs.GetInt("CurrentControl", 0); }
        set
        {
            PlayerPrefs.SetInt("CurrentControl", ((int)value));
            PlayerPrefs.Save();
        }
    }

    public static DrivingType CurrentDrivingType
    {
        get { return (DrivingType)PlayerPrefs.GetInt("CurrentDrivingType", 0); }
        set
        {
            PlayerPrefs.SetInt("CurrentDrivingType", ((int)value));
            PlayerPrefs.Save();
        }
    }

    public static float LoadingZoneDuration
    {
        get
        {
            return PlayerPrefs.GetFloat("LoadingDuration", 5f);
        }
        set
        {
            PlayerPrefs.SetFloat("LoadingDuration", value);
            PlayerPrefs.Save();
        }
    }

    public static int GamePlayCounter
    {
        get
        {
            return PlayerPrefs.GetInt("GamePlayCounter", 0);
        }

        set
        {
            PlayerPrefs.SetInt("GamePlayCounter", value);
            PlayerPrefs.Save();
        }
    }

    public static int CurrentLevelNumber
    {
        get
        {
            // World numbers start at 1 and WorldLevelNumbers is indexed from 0, so one is
            // subtracted before the lookup.
            int curWorldIndex = GameManager.Instance.Worlds.Selected.Number - 1;

            // Turns the global level number into a position within its world: with world 2
            // selected, WorldLevelNumbers[1].Min at 11 and level 13 selected, the result is 13 -
            // 11 + 1 = 3.
            return GameManager.Instance.Levels.Selected.Number - GameManager.Instance.WorldLevelNumbers[curWorldIndex].Min + 1;
        }
    }

    public static int SessionCounter
    {
        get
        {
            return PlayerPrefs.GetInt("SessionCounter", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SessionCounter", value);
            PlayerPrefs.Save();
        }
    }

    public static bool CarUnlockBlip
    {
        get
        {
            return PlayerPrefsX.GetBool("CarUnlockBlip", false);
        }
        set
        {
            PlayerPrefsX.SetBool("CarUnlockBlip", value);
            PlayerPrefs.Save();
        }
    }

    public static int[] CarWithinRangePopupShownForCar
    {
        // Reads 49 int entries with 0 as the default value; the setter saves whatever array it is
        // given.
        get { return PlayerPrefsX.GetIntArray("CarWithinRangePopupShownForCar", 0, 49); }
        set
        {
            PlayerPrefsX.SetIntArray("CarWithinRangePopupShownForCar", value);
            PlayerPrefs.Save();
        }
    }

    public static int CarUnlockPopUpNumber
    {
        get
        {
            return PlayerPrefs.GetInt("CarUnlockPopUpNumber", 0);
        }
        set
        {
            PlayerPrefs.SetInt("CarUnlockPopUpNumber", value);
            PlayerPrefs.Save();
        }
    }

    public static string CurrentCar
    {
        // Falls back to DefaultCar when nothing is saved; per-car values such as tiltSensitivity
        // and the garage category are looked up through this name.
        get { return PlayerPrefs.GetString("CurrentCar", DefaultCar); }
        set
        {
            Debug.Log("Set Current Car " + value);
            PlayerPrefs.SetString("CurrentCar", value);
            PlayerPrefs.Save();
        }
    }

    public static int NoOFAdsWatched
    {
        get { return PlayerPrefs.GetInt("NoOFAdsWatched", 0); }
        set
        {
            PlayerPrefs.SetInt("NoOFAdsWatched", value);
            PlayerPrefs.Save();
        }
    }

    public static bool IsColorPickerPurchased
    {
        get { return P31Prefs.getBool("IsColorPickerPurchased"); }
        set
        {
            P31Prefs.setBool("IsColorPickerPurchased", value);
            PlayerPrefs.Save();
        }
    }

    public static bool IsManualTransmission
    {
        get
        {
            return PlayerPrefsX.GetBool("IsManualTransmission");
        }
        set
        {
            PlayerPrefsX.SetBool("IsManualTransmission", value);
            PlayerPrefs.Save();
        }
    }

    public static int noOfAdsWatchedToDoubleCoins
    {
        get
        {
            return PlayerPrefs.GetInt("noOfAdsWatchedToDoubleCoins", 0);
        }

        set
        {
            PlayerPrefs.SetInt("noOfAdsWatchedToDoubleCoins", value);
            PlayerPrefs.Save();
        }
    }

    public static bool[] isCarUnlockPopUpShown
    {
        // Reads 39 bool entries with false as the default.
        get { return PlayerPrefsX.GetBoolArray("isCarUnlockPopUpShown", false, 39); }
        set
        {
            // A null value falls back to the array read from the getter, so assigning null
            // rewrites the stored flags unchanged.
            PlayerPrefsX.SetBoolArray("isCarUnlockPopUpShown", value ?? isCarUnlockPopUpShown);
            PlayerPrefs.Save();
        }
    }

    public static int Last_Current_Index
    {
        get
        {
            return PlayerPrefs.GetInt("Last_Current_Index", 30);
        }

        set
        {
            PlayerPrefs.SetInt("Last_Current_Index", value);
            PlayerPrefs.Save();
        }
    }

    public static bool ControlsFlipped
    {
        get
        {
            return PlayerPrefsX.GetBool("ControlsFlipped", false);
        }
        set
        {
            PlayerPrefsX.SetBool("ControlsFlipped", value);
            PlayerPrefs.Save();
        }
    }

    public static bool PinkLamboAfterSlider
    {
        get
        {
            return PlayerPrefsX.GetBool("PinkLamboAfterSlider");
        }
        set
        {
            PlayerPrefsX.SetBool("PinkLamboAfterSlider", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Groups the play count into buckets of ten for reporting: 0 or any negative count gives "10",
    /// 25 gives "30", 60 gives "60" and 61 or more gives "61+".
    /// </summary>
    public static string GetGameplays()
    {
        if (GamePlayCounter <= 10)
        {
            return "10";
        }
        else if (GamePlayCounter > 10 && GamePlayCounter <= 20)
        {
            return "20";
        }
        else if (GamePlayCounter > 20 && GamePlayCounter <= 30)
        {
            return "30";
        }
        else if (GamePlayCounter > 30 && GamePlayCounter <= 40)
        {
            return "40";
        }
        else if (GamePlayCounter > 40 && GamePlayCounter <= 50)
        {
            return "50";
        }
        else if (GamePlayCounter > 50 && GamePlayCounter <= 60)
        {
            return "60";
        }
        // Reached only when GamePlayCounter is above 60.
        return "61+";
    }

    public static float MasterVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("MasterVolume", 0.5f);
        }
        set
        {
            PlayerPrefs.SetFloat("MasterVolume", value);
            PlayerPrefs.Save();
        }
    }
    public static float EngineVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("EngineVolume", 0.5f);
        }
        set
        {
            PlayerPrefs.SetFloat("EngineVolume", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// PreviousScene and CurrentScene wrap plain static fields that ShiftScenes updates; nothing
    /// here saves them, so both start as null on every launch.
    /// </summary>
    public static string PreviousScene
    {

        get
        {
            return _previousScene;
        }

        set
        {
            _previousScene = value;
        }
    }

    public static string CurrentScene
    {
        get
        {
            return _currentScene;
        }

        set
        {
            _currentScene = value;
        }
    }

    private static string _previousScene;
    private static string _currentScene;
    /// <summary>
    /// Handle of the last scene passed to ShiftScenes; it starts at 0 and is how a repeat call for
    /// the same loaded scene is recognised.
    /// </summary>
    private static int _currentSceneHandle;

    /// <summary>
    /// Called from Awake by each object that reads CurrentScene or PreviousScene: the first of a
    /// loaded scene's objects to wake shifts them, once per load (a reload of the same scene too),
    /// so the wake order does not matter.
    /// </summary>
    public static void ShiftScenes(UnityEngine.SceneManagement.Scene scene)
    {
        if (scene.handle == _currentSceneHandle)
            return;
        _currentSceneHandle = scene.handle;
        // Must run before CurrentScene is overwritten on the next line, or both scene names would
        // end up the same.
        PreviousScene = CurrentScene;
        CurrentScene = scene.name;
    }

    #region Ads

    [HideInInspector]
    public static string advertisingID = string.Empty;
    private bool limitTracking;

    /// <summary>
    /// Gets the current Android activity from UnityPlayer, passes it to Google Play services'
    /// AdvertisingIdClient.getAdvertisingIdInfo, and reads the ID and the limit-tracking flag from
    /// the returned object.
    /// </summary>
    private void Ad_ID()
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass client = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
        AndroidJavaObject adInfo = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);
        // The ID goes into advertisingID; the separate advertising_ID field above is not written
        // here.
        advertisingID = adInfo.Call<string>("getId").ToString();
        // An instance field, so only this component instance holds the flag.
        limitTracking = adInfo.Call<bool>("isLimitAdTrackingEnabled");

    }

    #endregion Ads

    /// <summary>
    /// Returns an empty string for every day, and the alternate version below does the same.
    /// </summary>
    public static string GetDailyReward(int day)
    {
        return string.Empty;
    }

    public static string GetDailyRewardAlternate(int day)
    {
        return string.Empty;
    }

    public static bool[] DayDailyRewardCollected
    {
        // Thirty flags, one per reward day, read with false as the default.
        get { return PlayerPrefsX.GetBoolArray("DayDailyRewardCollected", false, 30); }
        set
        {
            PlayerPrefsX.SetBoolArray("DayDailyRewardCollected", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Reports a reward as available when the saved day index is at most 29 and that day's flag in
    /// DayDailyRewardCollected is still false.
    /// </summary>
    public static bool DailyRewardAvailable()
    {
        bool[] collectedDays = RALVENIXGameConstants.DayDailyRewardCollected;
        // GetInt with no default returns 0 when the key is missing, so a fresh install checks day
        // 0.
        int currentDay = PlayerPrefs.GetInt("currentDay"); //starts from 0 to 29
        Debug.Log("Current day " + currentDay);
        // A day index above 29 yields false; for example, currentDay 30 skips the array lookup and
        // returns false.
        if ((currentDay <= 29))
        {
            if ((!collectedDays[currentDay]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Five coin amounts from 100 to 200, rising in steps of 25.
    /// </summary>
    public static int[] Rewards = { 100, 125, 150, 175, 200 };

    public static string GetCurrentChapterName()
    {
        // Returns the selected world number as text, or "1" when no GameManager instance exists.
        if (GameManager.Instance)
        {
            return GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Worlds.Selected.Number.ToString();
        }
        else
        {
            return "1";
        }
    }

    /// <summary>
    /// Return the string of the current level that the player is playing
    /// </summary>
    /// <returns>
    /// Returns a formated string to be used any where. 
    /// </returns>
    public static string GetCurrentChapterFormattedString()
    {
        // With world 2 selected and CurrentLevelNumber at 3 this gives "Chapter 2:3";
        // CurrentLevelNumber uses GameManager directly, so unlike the chapter name it has no
        // fallback when the singleton is absent.
        return string.Format("Chapter {0}:{1}", GetCurrentChapterName(), RALVENIXGameConstants.CurrentLevelNumber);
    }

    public static int DownloadingTextCount
    {
        get
        {
            return PlayerPrefs.GetInt("DownloadingTextCount", 0);
        }

        set
        {
            PlayerPrefs.SetInt("DownloadingTextCount", value);
            PlayerPrefs.Save();
        }
    }

    public static int TimesUpdatePopupShown
    {
        get
        {
            return PlayerPrefs.GetInt("TimesUpdatePopupShown", 0);
        }

        set
        {
            PlayerPrefs.SetInt("TimesUpdatePopupShown", value);
            PlayerPrefs.Save();
        }
    }

    public static string GetCurrentDate()
    {
        // The short date pattern comes from the current culture, so the same day can produce
        // different strings on devices with different regional settings.
        return System.DateTime.Now.Date.ToShortDateString();
    }

    /// <summary>
    /// Takes amt from the bought balance first and any shortfall from the earned balance, then
    /// returns "BOUGHT" or "EARNED"; the setters clamp results below zero to 0.
    /// </summary>
    public static string IsCoinsBought(int amt)
    {
        // When the bought balance covers the cost it alone is reduced; for example, bought 100 and
        // amt 40 leave bought 60 and return "BOUGHT".
        if (amt <= (CoinsBought))
        {
            CoinsBought -= amt;
            return "BOUGHT";
        }
        else if (amt > (CoinsBought))
        {
            // Both branches subtract the same amounts, so this test only picks the returned label,
            // comparing the balances as they stood before the purchase.
            if ((CoinsBought) >= (CoinsEarned))
            {
                int amttoSubtractFromEarnedCoins = amt - CoinsBought;
                CoinsBought -= amt;
                CoinsEarned -= amttoSubtractFromEarnedCoins;
                return "BOUGHT";
            }
            else
            {
                // For example, bought 30, earned 100 and amt 50: the shortfall is 20, bought
                // becomes 0 after clamping, earned becomes 80, and 30 < 100 gives "EARNED".
                int amttoSubtractFromEarnedCoins = amt - CoinsBought;
                CoinsBought -= amt;
                CoinsEarned -= amttoSubtractFromEarnedCoins;
                return "EARNED";
            }
        }
        return "BOUGHT";
    }

    public static int CoinsEarned
    {
        get { return PlayerPrefs.GetInt("CoinsEarned", 0); }
        set
        {
            // Negative values are stored as 0, so a subtraction that would go below zero floors at
            // zero, and this holds for every balance and spend counter below.
            if (value < 0)
            {
                value = 0;
            }
            P31Prefs.setInt("CoinsEarned", value);
            PlayerPrefs.Save();
        }
    }

    public static int CoinsBought
    {
        get
        {
            return PlayerPrefs.GetInt("CoinsBought", 0);
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            P31Prefs.setInt("CoinsBought", value);
            PlayerPrefs.Save();
        }
    }

    public static int CoinsSpentOnCars
    {
        get { return PlayerPrefs.GetInt("CoinsSpentOnCars", 0); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            P31Prefs.setInt("CoinsSpentOnCars", value);
            PlayerPrefs.Save();
        }
    }

    public static int CoinsSpentOnChapter
    {
        get { return PlayerPrefs.GetInt("CoinsSpentOnChapter", 0); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            P31Prefs.setInt("CoinsSpentOnChapter", value);
            PlayerPrefs.Save();
        }
    }

    public static int CoinsSpent
    {
        get { return PlayerPrefs.GetInt("CoinsSpent", 0); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            P31Prefs.setInt("CoinsSpent", value);
            PlayerPrefs.Save();
        }
    }

    #region BluePrints

    /// <summary>
    /// Same split as IsCoinsBought for blueprints: for example, bought 5, earned 2 and amt 8 leave
    /// bought 0 and earned 0 (after clamping -1), and 5 &gt;= 2 returns "BOUGHT".
    /// </summary>
    public static string IsBlueprintsBought(int amt)
    {
        if (amt <= (TotalBlueprintsBought))
        {
            TotalBlueprintsBought -= amt;
            return "BOUGHT";
        }
        else if (amt > (TotalBlueprintsBought))
        {
            if ((TotalBlueprintsBought) >= (TotalBlueprintsEarned))
            {
                int amttoSubtractFromEarnedBlueprints = amt - TotalBlueprintsBought;
                TotalBlueprintsBought -= amt;
                TotalBlueprintsEarned -= amttoSubtractFromEarnedBlueprints;
                return "BOUGHT";
            }
            else
            {
                int amttoSubtractFromEarnedBlueprints = amt - TotalBlueprintsBought;
                TotalBlueprintsBought -= amt;
                TotalBlueprintsEarned -= amttoSubtractFromEarnedBlueprints;
                return "EARNED";
            }
        }
        return "BOUGHT";
    }

    /// <summary>
    ///Blueprint value if earned from in game rewards
    /// </summary>
    public static int TotalBlueprintsEarned
    {
        get { return PlayerPrefs.GetInt("TotalBlueprintsEarned", 0); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            P31Prefs.setInt("TotalBlueprintsEarned", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    ///Blueprint value if bought as in-app purchase
    /// </summary>
    public static int TotalBlueprintsBought
    {
        get
        {
            return PlayerPrefs.GetInt("TotalBlueprintsBought", 0);
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            P31Prefs.setInt("TotalBlueprintsBought", value);
            PlayerPrefs.Save();
        }
    }

    #endregion BluePrints

    #region KEYS

    /// <summary>
    /// Same split for keys: bought 1, earned 10 and amt 4 take 3 from earned, leaving 7, set bought
    /// to 0, and return "EARNED".
    /// </summary>
    public static string IsKeysBought(int amt)
    {
        if (amt <= (TotalKeysBought))
        {
            TotalKeysBought -= amt;
            return "BOUGHT";
        }
        else if (amt > (TotalKeysBought))
        {
            if ((TotalKeysBought) >= (TotalKeysEarned))
            {
                int amttoSubtractFromEarnedKeys = amt - TotalKeysBought;
                TotalKeysBought -= amt;
                TotalKeysEarned -= amttoSubtractFromEarnedKeys;
                return "BOUGHT";
            }
            else
            {
                int amttoSubtractFromEarnedKeys = amt - TotalKeysBought;
                TotalKeysBought -= amt;
                TotalKeysEarned -= amttoSubtractFromEarnedKeys;
                return "EARNED";
            }
        }
        return "BOUGHT";
    }

    /// <summary>
    ///Key value if earned from in game rewards
    /// </summary>
    public static int TotalKeysEarned
    {
        get { return PlayerPrefs.GetInt("TotalKeysEarned", 0); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            P31Prefs.setInt("TotalKeysEarned", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    ///Key value if bought as in-app purchase
    /// </summary>
    public static int TotalKeysBought
    {
        get
        {
            return PlayerPrefs.GetInt("TotalKeysBought", 0);
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            P31Prefs.setInt("TotalKeysBought", value);
            PlayerPrefs.Save();
        }
    }

    #endregion KEYS

    public static float ApplicationVersion()
    {
        // Parsing with the invariant culture means "1.2" reads as 1.2 on every device locale; a
        // version string with a second dot, such as "1.2.3", is not a valid float, and float.Parse
        // throws a FormatException.
        return float.Parse(Application.version, CultureInfo.InvariantCulture.NumberFormat);
    }

    public static int LostLevelCount
    {
        // Defaults to -1 rather than 0, and the setter does not call PlayerPrefs.Save.
        get { return P31Prefs.getInt("LostLevelCount", -1); }
        set { P31Prefs.setInt("LostLevelCount", value); }
    }

    /// <summary>
    /// The current car's category from the car data, or the saved category while there is no car data.
    /// </summary>
    public static string GetCarCategoryForGarage
    {
        get
        {
            // CarDynamicData.carDynamicData is checked through Unity's object test, so the saved
            // CurrentCarCategory is returned whenever that object is missing or destroyed.
            if (CarDynamicData.carDynamicData)
            {
                return CarDynamicData.carDynamicData.GetCurrentCarCategory(RALVENIXGameConstants.CurrentCar).ToString();
            }
            else
            {
                return CurrentCarCategory;
            }
        }
    }

    public static string CurrentCarCategory
    {
        // "SUV" is the default for an install with no saved category.
        get { return PlayerPrefs.GetString("CurrentCarCategory", "SUV"); }
        set
        {
            PlayerPrefs.SetString("CurrentCarCategory", value);
            PlayerPrefs.Save();
			// The garage event fires only while a BaseGarage instance exists; the value is parsed
			// as a VehicleCategory with SUV as the default, and it is saved before listeners run.
			if (BaseGarage._inst) {
				BaseGarage._inst._categoryChanged.Invoke(EnumHelper.ToEnum(value, VehicleCategory.SUV));
			}
        }
    }

    #region NEW Additions
    public static bool ABSOn
    {
        get
        {
            // ABS defaults to on for an install with no saved value.
            return PlayerPrefsX.GetBool("ABSOn", true);
        }
        set
        {
            PlayerPrefsX.SetBool("ABSOn", value);

            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Total Stars Count(Inc. Previous Stars)
    /// </summary>
    public static int totalStarCount
    {
        get { return P31Prefs.getInt("totalStarCount", 0); }
        set
        {
            P31Prefs.setInt("totalStarCount", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// For Checking Previos Slider Data
    /// </summary>
    public static float previousXPFloat
    {
        get { return PlayerPrefs.GetFloat("previousXPFloat", 0); }
        set
        {
            PlayerPrefs.SetFloat("previousXPFloat", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Start Checking XP of the player FROm Game Mangaer
    /// </summary>
    public static float previousXP
    {
        get { return PlayerPrefs.GetFloat("previousXP", 0); }
        set
        {
            PlayerPrefs.SetFloat("previousXP", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The setter stores the new value, then pushes it to GameFramework's XPLevel counter and the
    /// skill text it gives to the SkillLevel variable.
    /// </summary>
    public static int totalXPCount
    {
        // Reads through P31Prefs; the setter also changes GameManager's player counter, so setting
        // it requires the GameManager singleton.
        get { return P31Prefs.getInt("totalXPCount", 0); }
        set
        {
            P31Prefs.setInt("totalXPCount", value);

            GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.
                Instance.Player.GetCounter("XPLevel").Set(value);

            GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.
                 Instance.Player.UpdatePlayerPrefs();

            GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.
                Variables.GetString("SkillLevel").Value = skillLevel;

            // The achievement fires once the total reaches 20, also when one step jumps past it;
            // UnlockAchievements sends it only once.
            if (value >= 20)
            {
                GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.ACH_Experience_gained);
            }

            PlayerPrefs.Save();
        }
    }

    public static string skillLevel
    {
        get
        {
            // Starts at ROOKIE and keeps the last enum value that totalXPCount strictly exceeds;
            // Enum.GetValues lists values in ascending order, so the loop ends on the highest
            // threshold passed, and a total exactly equal to a threshold stays one level lower.
            SkillLevel thisLevel = SkillLevel.ROOKIE;
            int thisLevelIndex = 0;
            foreach (SkillLevel lvl in Enum.GetValues(typeof(SkillLevel)))
            {
                if (totalXPCount > (int)lvl)
                {
                    thisLevel = lvl;
                }
            }
            // The chosen level's position among the enum names is its index in declaration order,
            // and the localisation key is built from that index.
            thisLevelIndex = Enum.GetNames(typeof(SkillLevel)).ToList().IndexOf(thisLevel.ToString());
            // For the level at index 2 this looks up the text for "XPSkill2".
            return GlobalLocalisation.GetText("XPSkill" + thisLevelIndex.ToString());
        }
    }

    /// <summary>
    /// For Finding XP of the Level Just Played
    /// </summary>
    public static int previousXPInterimInt
    {
        get { return PlayerPrefs.GetInt("previousXPInterimInt", 0); }
        set
        {
            PlayerPrefs.SetInt("previousXPInterimInt", value);
            PlayerPrefs.Save();
        }
    }

    public static float oldAppVersion
    {
        get { return PlayerPrefs.GetFloat("oldAppVersion", 0f); }
        set
        {
            PlayerPrefs.SetFloat("oldAppVersion", value);
            PlayerPrefs.Save();
        }
    }
    #endregion New Additions

    /// <summary>
    /// Last Selected Group in Academy mode
    /// </summary>
    public static int SelectedInstructorGroup
    {
        get { return PlayerPrefs.GetInt("SelectedInstructorGroup", 0); }
        set
        {
            // Negative group indexes are stored as 0.
            if (value < 0)
            {
                value = 0;
            }

            PlayerPrefs.SetInt("SelectedInstructorGroup", value);
            PlayerPrefs.Save();
        }
    }

    public static string SelectedInstructorMood
    {
        get { return PlayerPrefs.GetString("SelectedInstructorMood", "Happy"); }
        set
        {
            PlayerPrefs.SetString("SelectedInstructorMood", value);
            PlayerPrefs.Save();
        }
    }

    public static bool CheatModeEnabled
    {
        get
        {
            // Always false, whatever CheatModeON holds.
            return false;
        }
    }

    public static bool CheatModeON
    {
        get
        {
            return PlayerPrefsX.GetBool("CheatModeON");
        }

        set
        {
            PlayerPrefsX.SetBool("CheatModeON", value);
            PlayerPrefs.Save();
        }
    }

    public static int CheatHitCount = 10;

    #region Analytics Interim

    /// <summary>
    ///Counter for IAP ORder BEing shown on Interim Screen
    /// </summary>
    public static int InterimScreenAnalyticsUpsellOrderCounter
    {
        get
        {
            // Neither interim counter's setter calls PlayerPrefs.Save, so their writes persist
            // only at Unity's next save.
            return P31Prefs.getInt("InterimScreenAnalyticsUpsellOrderCounter", 0);
        }
        set
        {
            P31Prefs.setInt("InterimScreenAnalyticsUpsellOrderCounter", value);
        }
    }

    /// <summary>
    ///Counter for IAP ORder BEing shown on Interim Screen
    /// </summary>
    public static int InterimScreenStoreComboUpsellCounter
    {
        get
        {
            return P31Prefs.getInt("InterimScreenStoreComboUpsellCounter", 0);
        }
        set
        {
            P31Prefs.setInt("InterimScreenStoreComboUpsellCounter", value);
        }
    }

    /// <summary>
    ///Current Car Price Category Minimum Value For Getting Closest Car According to Dynamic Values
    /// </summary>
    public static int InterimScreenCarPriceRange
    {
        get
        {
            // The getter reads through PlayerPrefs with a default of 5000, while the setter writes
            // through P31Prefs and does not save.
            return PlayerPrefs.GetInt("InterimScreenCarPriceRange", 5000);
        }
        set
        {

            P31Prefs.setInt("InterimScreenCarPriceRange", value);
        }
    }

    /// <summary>
    /// Order of the Items in the Store When Store Analytics Game Shows UPSELL
    /// </summary>
    public static string[] IntermScreenStoreUpsellOrder
    {
        get
        {
            // Eight default store entries, used until a saved order is present.
            string[] originalStoreOrder = { "essential", "allinone", "mustHave", "bestBuy", "hotDeal", "steal", "bargain", "budget" };
            // Asks PlayerPrefsX for the array with an empty-string default and a size of 8; when
            // its first entry is empty, the built-in order is returned.
            if (PlayerPrefsX.GetStringArray("IntermScreenStoreUpsellOrder", string.Empty, 8)[0] == string.Empty)
            {
                return originalStoreOrder;
            }
            else
            {
                // A second read, without the default and size, returns the saved order as stored.
                return PlayerPrefsX.GetStringArray("IntermScreenStoreUpsellOrder");
            }
        }
        set
        {
            // This setter does not call PlayerPrefs.Save.
            PlayerPrefsX.SetStringArray("IntermScreenStoreUpsellOrder", value);
        }
    }

    /// <summary>
    /// Order of IAPs in the Interim Screen When Store Analytics Game Shows UPSELL
    /// </summary>
    public static string[] InterimScreenAnalyticsUpsellOrder = {
        "IAP:NO_ADS",  "IAP:ALL_CARS_CHAPTERS_NOADS",
        "IAP:COIN_PACK_3" , "IAP:COIN_PACK_2" ,"IAP:COIN_PACK_1",
        "IAP:BLUEPRINT_PACK_3", "IAP:KEY_PACK_3",
        "IAP:BLUEPRINT_PACK_2", "IAP:KEY_PACK_2",
        "IAP:BLUEPRINT_PACK_1", "IAP:KEY_PACK_1"};

    /// <summary>
    ///STRING ARRAY Containing  IAPs Order
    /// </summary>
    public static string[] GetInterimScreenAnalyticsUpsellOrder
    {
        get
        {
            // On the first read, an empty saved array is seeded with
            // InterimScreenAnalyticsUpsellOrder and saved; the array is then read back, so callers
            // get the stored copy.
            if (PlayerPrefsX.GetStringArray("GetInterimScreenAnalyticsUpsellOrder").Length == 0)
            {
                PlayerPrefsX.SetStringArray("GetInterimScreenAnalyticsUpsellOrder", InterimScreenAnalyticsUpsellOrder);
                PlayerPrefs.Save();
            }
            return PlayerPrefsX.GetStringArray("GetInterimScreenAnalyticsUpsellOrder");
        }
        set
        {
            PlayerPrefsX.SetStringArray("GetInterimScreenAnalyticsUpsellOrder", value);
            PlayerPrefs.Save();
        }
    }
    #endregion Analytics Interim

    /// <summary>
    /// Per-tab default orders of product names; each list ends with the bundle entries, and the
    /// car-pack list holds only those two.
    /// </summary>
    public static string[] originalStoreOrderCoin = { "COIN_PACK_3", "COIN_PACK_2", "COIN_PACK_1", "NO_ADS", "ALL_CARS_NOADS", "ALL_CARS_CHAPTERS_NOADS" };
    public static string[] originalStoreOrderBluePrint = { "BLUEPRINT_PACK_3", "BLUEPRINT_PACK_2", "BLUEPRINT_PACK_1", "ALL_CARS_NOADS", "ALL_CARS_CHAPTERS_NOADS" };
    public static string[] originalStoreOrderKey = { "KEY_PACK_3", "KEY_PACK_2", "KEY_PACK_1", "ALL_CARS_NOADS", "ALL_CARS_CHAPTERS_NOADS" };
    public static string[] originalStoreOrderCarPacks = { "ALL_CARS_CHAPTERS_NOADS", "ALL_CARS_NOADS" };

	public static bool G2WGDPRPopupShown
    {
        get
        {
            return PlayerPrefsX.GetBool("G2WGDPRPopupShown");
        }
        set
        {
            PlayerPrefsX.SetBool("G2WGDPRPopupShown", value);
            PlayerPrefs.Save();
        }
    }

    public static bool MopubGDPRConsentDone
    {
        get
        {
            // Defaults to true, so consent counts as done until something stores false.
            return PlayerPrefsX.GetBool("MopubGDPRConsentDone", true);
        }
        set
        {
            PlayerPrefsX.SetBool("MopubGDPRConsentDone", value);
            PlayerPrefs.Save();
        }
    }
    #region RemoteConfig
    /// <summary>
    /// These counters share one pattern: int values read with 0 as the default and saved at once on
    /// every set.
    /// </summary>
    public static int fb_interstitial_impression
    {
        get { return PlayerPrefs.GetInt("fb_interstitial_impression", 0); }
        set
        {
            PlayerPrefs.SetInt("fb_interstitial_impression", value);
            PlayerPrefs.Save();
        }
    }

    public static int fb_reardedimpression
    {
        get { return PlayerPrefs.GetInt("fb_reardedimpression", 0); }
        set
        {
            PlayerPrefs.SetInt("fb_reardedimpression", value);
            PlayerPrefs.Save();
        }
    }

    public static int fb_watched_video
    {
        get { return PlayerPrefs.GetInt("fb_watched_video", 0); }
        set
        {
            PlayerPrefs.SetInt("fb_watched_video", value);
            PlayerPrefs.Save();
        }
    }

    public static int fb_bought_iap
    {
        get { return PlayerPrefs.GetInt("fb_bought_iap", 0); }
        set
        {
            PlayerPrefs.SetInt("fb_bought_iap", value);
            PlayerPrefs.Save();
        }
    }

    public static int fb_iap_viewed
    {
        get { return PlayerPrefs.GetInt("fb_iap_viewed", 0); }
        set
        {
            PlayerPrefs.SetInt("fb_iap_viewed", value);
            PlayerPrefs.Save();
        }
    }

    public static int fb_unlock_car
    {
        get { return PlayerPrefs.GetInt("fb_unlock_car", 0); }
        set
        {
            PlayerPrefs.SetInt("fb_unlock_car", value);
            PlayerPrefs.Save();
        }
    }

    public static int ConsecutiveDay
    {
        get { return P31Prefs.getInt("ConsecutiveDay", 0); }
        set
        {
            P31Prefs.setInt("ConsecutiveDay", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Whether popup has to be shown to user for extra available coin for watching rewarded video of Double Coins.
    /// </summary>
    public static int ShowFreeGiftOnInterim
    {
        get
        {
            // Kept as an int flag with 1 as the default, so the popup counts as enabled on a fresh
            // install.
            return PlayerPrefs.GetInt("ShowFreeGiftOnInterim", 1);
        }

        set
        {
            PlayerPrefs.SetInt("ShowFreeGiftOnInterim", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
	/// Whether popup has to be shown to user for extra available coin for watching rewarded video of Double Coins.
	/// </summary>
	public static int ShowFreeGiftOnGameOver
    {
        get
        {
            return PlayerPrefs.GetInt("ShowFreeGiftOnGameOver", 1);
        }

        set
        {
            PlayerPrefs.SetInt("ShowFreeGiftOnGameOver", value);
            PlayerPrefs.Save();
        }
    }

    public static int RemainingLevelsToShow
    {
        get
        {
            return PlayerPrefs.GetInt("RemainingLevelsToShow", 3);
        }
        set
        {
            PlayerPrefs.SetInt("RemainingLevelsToShow", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Time for which remote config has to cache the values;
    /// </summary>
    public static int RemoteConfigCacheSeconds
    {
        get
        {
            // Thirty seconds is the default cache time; the value is kept through P31Prefs.
            return P31Prefs.getInt("RemoteConfigCacheSeconds", 30);
        }
        set
        {
            P31Prefs.setInt("RemoteConfigCacheSeconds", value);
            PlayerPrefs.Save();
        }
    }

    public static int InterstitialTimer
    {
        get
        {
            return PlayerPrefs.GetInt("InterstitialTimer", 60);
        }
        set
        {
            PlayerPrefs.SetInt("InterstitialTimer", value);
            PlayerPrefs.Save();
        }
    }

    public static int colorsliderunlock_coins
    {
        get
        {
            return PlayerPrefs.GetInt("colorsliderunlock_coins", 25000);
        }
        set
        {
            PlayerPrefs.SetInt("colorsliderunlock_coins", value);
            PlayerPrefs.Save();
        }
    }

    public static int AdditionalGiveAwayCoins
    {
        get
        {
            return PlayerPrefs.GetInt("AdditionalGiveAwayCoins", 2000);
        }
        set
        {
            PlayerPrefs.SetInt("AdditionalGiveAwayCoins", value);
            PlayerPrefs.Save();
        }
    }


    public static int RewardVideo_Coins
    {
        get
        {
            return PlayerPrefs.GetInt("RewardVideo_Coins", 100);
        }
        set
        {
            PlayerPrefs.SetInt("RewardVideo_Coins", value);
            PlayerPrefs.Save();
        }
    }

    public static bool isDoubleFine = false;

    public static int RoadSignsCoinsReward
    {
        get
        {
            return PlayerPrefs.GetInt("RoadSignsCoinsReward", 20);
        }
        set
        {
            PlayerPrefs.SetInt("RoadSignsCoinsReward", value);
            PlayerPrefs.Save();
        }
    }

    public static int RoadSignsCoinsPenalty
    {
        get
        {
            // While isDoubleFine is set the stored fine is doubled on read, so the default 20
            // reads as 40; the setter stores the base value, never the doubled one.
            if (RALVENIXGameConstants.isDoubleFine)
            {
                return 2 * PlayerPrefs.GetInt("RoadSignsCoinsPenalty", 20);
            }
            return PlayerPrefs.GetInt("RoadSignsCoinsPenalty", 20);
        }
        set
        {
            PlayerPrefs.SetInt("RoadSignsCoinsPenalty", value);
            PlayerPrefs.Save();
        }
    }

    public static int BlinkersCoinsReward
    {
        get
        {
            return PlayerPrefs.GetInt("BlinkersCoinsReward", 20);
        }
        set
        {
            PlayerPrefs.SetInt("BlinkersCoinsReward", value);
            PlayerPrefs.Save();
        }
    }
    public static int BlinkersCoinsPenalty
    {
        get
        {
            if (RALVENIXGameConstants.isDoubleFine)
            {
                // Doubled the same way while isDoubleFine is set.
                return 2 * PlayerPrefs.GetInt("BlinkersCoinsPenalty", 20);
            }
            return PlayerPrefs.GetInt("BlinkersCoinsPenalty", 20);
        }
        set
        {
            PlayerPrefs.SetInt("BlinkersCoinsPenalty", value);
            PlayerPrefs.Save();
        }
    }
    public static int PutSeatBeltCoinsReward
    {
        get
        {
            return PlayerPrefs.GetInt("PutSeatBeltCoinsReward", 20);
        }
        set
        {
            PlayerPrefs.SetInt("PutSeatBeltCoinsReward", value);
            PlayerPrefs.Save();
        }
    }
    public static int PutSeatBeltCoinsPenalty
    {
        get
        {
            // Read straight from the stored value; isDoubleFine is not checked for this fine.
            return PlayerPrefs.GetInt("PutSeatBeltCoinsPenalty", 20);
        }
        set
        {
            PlayerPrefs.SetInt("PutSeatBeltCoinsPenalty", value);
            PlayerPrefs.Save();
        }
    }
    public static int TrafficSignalsCoinsReward
    {
        get
        {
            return PlayerPrefs.GetInt("TrafficSignalsCoinsReward", 20);
        }
        set
        {
            PlayerPrefs.SetInt("TrafficSignalsCoinsReward", value);
            PlayerPrefs.Save();
        }
    }
    public static int TrafficSignalsCoinsPenalty
    {
        get
        {
            if (RALVENIXGameConstants.isDoubleFine)
            {
                // Doubled the same way while isDoubleFine is set.
                return 2 * PlayerPrefs.GetInt("TrafficSignalsCoinsPenalty", 20);
            }
            return PlayerPrefs.GetInt("TrafficSignalsCoinsPenalty", 20);
        }
        set
        {
            PlayerPrefs.SetInt("TrafficSignalsCoinsPenalty", value);
            PlayerPrefs.Save();
        }
    }

    public static int IsInGameBannerOn
    {
        get
        {
            return PlayerPrefs.GetInt("IsInGameBannerOn", 1);
        }
        set
        {
            PlayerPrefs.SetInt("IsInGameBannerOn", value);
            PlayerPrefs.Save();
        }
    }

    public static int IsInGameBannerNight
    {
        get
        {
            return PlayerPrefs.GetInt("IsInGameBannerNight", 1);
        }
        set
        {
            PlayerPrefs.SetInt("IsInGameBannerNight", value);
            PlayerPrefs.Save();
        }
    }

    public static int percent2_Star
    {
        get
        {
            // Stored under the shorter key "percent2", with 50 as the default; the three-star
            // value below uses "percent3" and 75.
            return PlayerPrefs.GetInt("percent2", 50);
        }
        set
        {
            PlayerPrefs.SetInt("percent2", value);
            PlayerPrefs.Save();
        }
    }

    public static int percent3_Star
    {
        get
        {
            return PlayerPrefs.GetInt("percent3", 75);
        }
        set
        {
            PlayerPrefs.SetInt("percent3", value);
            PlayerPrefs.Save();
        }
    }

    public static int EngineStartReward
    {
        get
        {
            return PlayerPrefs.GetInt("EngineStartReward", 20);
        }
        set
        {
            PlayerPrefs.SetInt("EngineStartReward", value);
            PlayerPrefs.Save();
        }
    }

    public static int AssetBundleDownloadCarCount
    {
        get
        {
            return PlayerPrefs.GetInt("AssetBundleDownloadCarCount", 5);
        }
        set
        {
            PlayerPrefs.SetInt("AssetBundleDownloadCarCount", value);
            PlayerPrefs.Save();
        }
    }

    public static int IsInGameDoubleDamageOn
    {
        get
        {
            return PlayerPrefs.GetInt("IsInGameDoubleDamageOn", 1);
        }
        set
        {
            PlayerPrefs.SetInt("IsInGameDoubleDamageOn", value);
            PlayerPrefs.Save();
        }
    }

    public static string AcademyLevelDataURL
    {
        get
        {
            // A built-in remote address is the default; the setter lets a stored address replace
            // it, and the extreme-level and car-data URLs below work the same way.
            return PlayerPrefs.GetString("AcademyLevelDataURL", "http://cdn.example/dynamic_values/da2/android/academy_level_data_v1.json");
        }
        set
        {
            PlayerPrefs.SetString("AcademyLevelDataURL", value);
            PlayerPrefs.Save();
        }
    }

    public static string ExtremeLevelDataURL
    {
        get
        {
            return PlayerPrefs.GetString("ExtremeLevelDataURL", "http://cdn.example/dynamic_values/da2/android/extreme_level_data_v1.json");
        }
        set
        {
            PlayerPrefs.SetString("ExtremeLevelDataURL", value);
            PlayerPrefs.Save();
        }
    }

    public static string Grace_plays_message
    {
        get
        {
            return PlayerPrefs.GetString("Grace_plays_message", "Please switch on your internet to continue playing");
        }
        set
        {
            PlayerPrefs.SetString("Grace_plays_message", value);
            PlayerPrefs.Save();
        }
    }

    public static int Grace_plays
    {
        get
        {
            return PlayerPrefs.GetInt("Grace_plays", 3);
        }
        set
        {
            PlayerPrefs.SetInt("Grace_plays", value);
            PlayerPrefs.Save();
        }
    }

    public static float LatestAppVersion
    {
        get
        {
            // Stored as a float, the same form ApplicationVersion returns, with 1.2 as the
            // default.
            return PlayerPrefs.GetFloat("LatestAppVersion", 1.2f);
        }
        set
        {
            PlayerPrefs.SetFloat("LatestAppVersion", value);
            PlayerPrefs.Save();
        }
    }

    public static int DynamicRetryCount
    {
        get
        {
            return PlayerPrefs.GetInt("DynamicRetryCount", 1);
        }
        set
        {
            PlayerPrefs.SetInt("DynamicRetryCount", value);// No need to save immediately
        }
    }

    public static int starRespawnTime
    {
        get { return PlayerPrefs.GetInt("starRespawnTime", 4); }

        set
        {
            PlayerPrefs.SetInt("starRespawnTime", value);
            PlayerPrefs.Save();
        }
    }

    public static int starSelfDestructTime
    {
        get { return PlayerPrefs.GetInt("starSelfDestructTime", 30); }

        set
        {
            PlayerPrefs.SetInt("starSelfDestructTime", value);
            PlayerPrefs.Save();
        }
    }

    public static int FreeDriveCoinValue
    {
        get { return PlayerPrefs.GetInt("FreeDriveCoinValue", 5); }

        set
        {
            PlayerPrefs.SetInt("FreeDriveCoinValue", value);
            PlayerPrefs.Save();
        }
    }

    public static int freeDriveStartCoins
    {
        get { return PlayerPrefs.GetInt("freeDriveStartCoins", 5); }

        set
        {
            PlayerPrefs.SetInt("freeDriveStartCoins", value);
            PlayerPrefs.Save();
        }
    }

    public static int freeDriveEndCoins
    {
        get { return PlayerPrefs.GetInt("freeDriveEndCoins", 75); }

        set
        {
            PlayerPrefs.SetInt("freeDriveEndCoins", value);
            PlayerPrefs.Save();
        }
    }

    public static int FreeDriveUnlockVideoCount
    {
        get
        {
            return P31Prefs.getInt("FreeDriveUnlockVideoCount", 25);
        }

        set
        {
            P31Prefs.setInt("FreeDriveUnlockVideoCount", value);
            PlayerPrefs.Save();
        }
    }

    public static string CarsDynamicDataURL
    {
        get
        {
            return PlayerPrefs.GetString("CarsDynamicDataURL", "http://cdn.example/dynamic_values/da2/android/car_data_da2_v2.json");
        }
        set
        {
            PlayerPrefs.SetString("CarsDynamicDataURL", value);
            PlayerPrefs.Save();
        }
    }

    public static float dynamicVersionAcademy
    {
        get
        {
            // Dynamic data versions default to 0 until a value is stored.
            return PlayerPrefs.GetFloat("dynamicVersionAcademy", 0);
        }

        set
        {
            PlayerPrefs.SetFloat("dynamicVersionAcademy", value);
            PlayerPrefs.Save();
        }
    }

    public static float dynamicVersionExtreme
    {
        get
        {
            return PlayerPrefs.GetFloat("dynamicVersionExtreme", 0);
        }

        set
        {
            PlayerPrefs.SetFloat("dynamicVersionExtreme", value);
            PlayerPrefs.Save();
        }
    }

    public static float dynamicVersionDynamicCars
    {
        get
        {
            return PlayerPrefs.GetFloat("dynamicVersionDynamicCars", 0);
        }

        set
        {
            PlayerPrefs.SetFloat("dynamicVersionDynamicCars", value);
            PlayerPrefs.Save();
        }
    }

    public static float XPBonusMultiplier
    {
        get
        {
            // Kept through P31Prefs with 1.25 as the default.
            return P31Prefs.getFloat("XPBonusMultiplier", 1.25f);
        }

        set
        {
            P31Prefs.setFloat("XPBonusMultiplier", value);
            PlayerPrefs.Save();
        }
    }

    public static float RewardInterval
    {
        get
        {
            return P31Prefs.getFloat("RewardInterval", 7f);
        }

        set
        {
            P31Prefs.setFloat("RewardInterval", value);
            PlayerPrefs.Save();
        }
    }

    public static int YoyoFrequency
    {
        get
        {
            return P31Prefs.getInt("YoyoFrequency", 5);
        }

        set
        {
            P31Prefs.setInt("YoyoFrequency", value);
            PlayerPrefs.Save();
        }
    }

    public static int isInterstitialOn
    {
        get
        {
            return PlayerPrefs.GetInt("isInterstitialOn", 1);
        }

        set
        {
            PlayerPrefs.SetInt("isInterstitialOn", value);
            PlayerPrefs.Save();
        }
    }
    #endregion RemoteConfig

    /// <summary>
    /// Got message to show on engine start
    /// </summary>
    public static bool isGarageGreeting = false; //For playing after-Got message to show on engine start ingame sound here

    /// <summary>
    ///The actual XP Earned Value after applying all Bonus
    /// </summary>
    public static float XPEarned = 0;

    /// <summary>
    ///The actual XP Earned Value Multiplier of non Star Earned part.
    /// </summary>
    public static float XPMultiplier = 0.1f;

    /// <summary>
    /// Five rising step amounts kept as a static table.
    /// </summary>
    public static int[] DoubleCoinsIncrement = new int[] { 10, 20, 25, 35, 50 };

    /// <summary>
    /// Returns coinsWon unchanged; for example, 75 gives 75.
    /// </summary>
    public static int GetDoubleCoinAmount(int coinsWon)
    {
        return coinsWon;
    }

    public static bool isPhoneX = false;
    public static string APPName = "Driving Academy 2";
    public static string PNSID = "PNS_APP_ID";

    public static bool isPNSURLOpened = false;
    public static string dynamicDataLink = "http://init.example/games/init?game_id=da2_android";
    public static string RateUsLink = "market://details?id=com.example.drivingacademy2";

    #region Extra added
    public static bool isExitGamePopupActive = false;
    public static string mopubBannerPhoneID = "MOPUB_BANNER_PHONE_AD_UNIT_ID";

    public static string mopubInterstitialPhoneID = "MOPUB_INTERSTITIAL_PHONE_AD_UNIT_ID";

    public static string mopubExitAdPhoneID = "MOPUB_EXIT_AD_PHONE_AD_UNIT_ID";

    public static string mopubBannerTabID = "MOPUB_BANNER_TAB_AD_UNIT_ID";
    public static string mopubInterstitialTabID = "MOPUB_INTERSTITIAL_TAB_AD_UNIT_ID";
    public static string mopubExitAdTabID = "MOPUB_EXIT_AD_TAB_AD_UNIT_ID";

    public static string SUPERSONIC_APPLICATION_KEY = "SUPERSONIC_APP_KEY";
    #endregion Extra added
    #region Extra Constants

    /// <summary>
    /// A static starting balance, not read from or written to preferences here.
    /// </summary>
    public static int DefaultCoinBalance = 2000;
    /// <summary>
    /// Used as CurrentCar's fallback, and also listed in PopularCars.
    /// </summary>
    public static string DefaultCar = "ts_suv_002";

    public static bool isWatchVideoforFreeDriveUnlock = false;
    public static bool isWatchVideoForInterimDoubleCoin = false;
    public static bool isWatchVideoForRewardScreen = false;
    public static bool isWatchVideoForRewardDoubleCoin = false;
    public static bool isWatchVideoForCarUnlock = false;
    public static bool isWatchReviveVideo = false;

    public static bool isRewardedScreenOpen = false;

    public static bool isAssetBundleCars = false;

    public static bool isIntroXPAnimPlayed = false;

    public static bool isGracePlayPopUpShown = false;
    public static bool HasBeenAskedToLogin = false;
    public static bool noInternetPopupShown = false;

    /// <summary>
    /// Fixed preference key names, kept as static strings.
    /// </summary>
    public static string KEY_COINBALANCE = "coinbalance";
    public static string KEY_BLUEPRINTBALANCE = "blueprintbalance";
    public static string KEY_KEYSBALANCE = "keybalance";
    public static string KEY_COINSBALANCEPURCHASED = "coinbalancepurchased";

    public static string KEY_ISCARUNLOCKED = "CarIsUnlock_";
    public static string KEY_ISCARCATEGORYPURCHASED = "CategoryPurchased_";
    public static string KEY_CHAPTERUNLOCKXP = "unlock_chapter_XP_";
    public static string KEY_CHAPTERUNLOCKCOINS = "unlock_chapter_coins_";
    public static string KEY_CHAPTERUNLOCKPOPUPSHOWN = "unlock_chapterpopup_shown";

    public static string KEY_ISDIFFICULTYUNLOCKED = "isdifficultyunlocked_";
    public static string KEY_ISCHAPTERUNLOCKED = "isChapterUnlocked_";

    #region Car Dynamic Variables
    /// <summary>
    /// Car identifiers as plain strings in a fixed order; DefaultCar is among them.
    /// </summary>
    public static string[] PopularCars = new string[] { "Big_Bus", "hm_bus_005", "gw_bus_002", "ts_suv_002", "hm_spt_033", "hm_suv_010", "hm_suv_004", "hm_911_008", "hm_suv_011", "ralvenix_con_003", "cg_spt_007" };
    #endregion Car Dynamic Variables

    #endregion Extra Constants
}
