/*
 * Per-launch setup. Awake picks a quality level from system memory. Start resets the time scale,
 * counts the session, seeds default unlocks and coins, and sends launch analytics. It then updates
 * the consecutive-day streak from DateMaster before saving today's date. The streak check needs
 * DateMaster.instance and RALVENIXAdHelper.instance to already exist.
 */
using UnityEngine;
using System.Collections;
using GameFramework.GameStructure;

public class MainController : MonoBehaviour
{

	void Awake()
	{
		// Memory is in megabytes: 1024 MB or more gets level 8, and 1024–2047 MB is then lowered
		// to 7. Anything at 1023 MB or below gets 6. The true argument applies costly changes
		// immediately.
		if (SystemInfo.systemMemorySize > 1023)
		{
			QualitySettings.SetQualityLevel(8, true);
			if (SystemInfo.systemMemorySize < 2048)
			{
				if (SystemInfo.graphicsMemorySize > 1024)
					QualitySettings.SetQualityLevel(7, true);
				else
					QualitySettings.SetQualityLevel(7, true);
			}
		}
		else
			QualitySettings.SetQualityLevel(6, true);

	}

	void Start()
	{

		Initialise();
	}


	void Initialise()
	{
		// Restored to 1, so a paused time scale left over from an earlier scene does not freeze
		// this one.
		Time.timeScale = 1;

		RALVENIXGameConstants.SessionCounter++;

		Debug.Log("Application.version " + Application.version);
		Debug.Log("Application.version " + RALVENIXGameConstants.ApplicationVersion());

		float width = Screen.width;
		float height = Screen.height;
		// Width over height in the current orientation: 2340×1080 gives about 2.17 and sets the
		// flag, while 1920×1080 gives 1.78 and leaves it unchanged.
		float ratio = width / height;

		if (ratio >= 2)
		{
			RALVENIXGameConstants.isPhoneX = true;
		}
		Application.targetFrameRate = 30;

		// Unlocks the default car only when no value is stored, so a stored value is never
		// overwritten.
		if (!PlayerPrefs.HasKey(RALVENIXGameConstants.KEY_ISCARUNLOCKED + RALVENIXGameConstants.DefaultCar))
		{
			Prime31.P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCARUNLOCKED + RALVENIXGameConstants.DefaultCar, true);
		}
		// The first chapter likewise, so the Intro reads the academy unlocked from the first run.
		if (!PlayerPrefs.HasKey(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED + GameMode.Academy))
		{
			Prime31.P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED + GameMode.Academy, true);
		}

		RALVENIXFirebaseHelper.LogFireBaseEvent("app_open");

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			RALVENIXFirebaseHelper.LogFireBaseEvent("internet", "Action", "0", false);
		}
		else
		{
			RALVENIXFirebaseHelper.LogFireBaseEvent("internet", "Action", "1", false);
		}

		RALVENIXFirebaseHelper.LogFireBaseEvent("session_count", "Count", RALVENIXGameConstants.SessionCounter, false);

		RALVENIXFirebaseHelper.UserProperty("session_count", RALVENIXGameConstants.SessionCounter.ToString());

		RALVENIXFirebaseHelper.UserProperty("total_coins_balance", ScoreManager.GetCoinBalance().ToString());

		RALVENIXFirebaseHelper.UserProperty("advertising_id", RALVENIXAdHelper.instance.advertisingID);

		// A value of 1 means the last saved date was yesterday, so the streak grows. A value of 0
		// (same day) changes nothing.
		if (DateMaster.instance.ConsecutiveDays() == 1)
		{
			RALVENIXGameConstants.ConsecutiveDay++;

			RALVENIXFirebaseHelper.UserProperty("consec_days_played", RALVENIXGameConstants.ConsecutiveDay.ToString());
		}
		else if (DateMaster.instance.ConsecutiveDays() > 1)
		{


			// After a gap of more than one day the old streak is reported and then reset to 0.
			RALVENIXFirebaseHelper.UserProperty("days_since_lastplay", RALVENIXGameConstants.ConsecutiveDay.ToString());
			RALVENIXGameConstants.ConsecutiveDay = 0;
		}
		// Today's date is saved on every start, so the next start counts its days from it.
		if (PlayerPrefs.GetString("lastSavedDateString") != System.DateTime.Now.Date.ToBinary().ToString())
		{
			PlayerPrefs.SetString("lastSavedDateString", System.DateTime.Now.Date.ToBinary().ToString());
		}

		// On a first run, both flags are set so neither branch runs again. An offline first run
		// also gets the default coin balance written directly.
		if (!Prime31.P31Prefs.getBool("YouAreOld")) //ONLY FRESH INSTALL
		{
			Prime31.P31Prefs.setBool("YouAreOld", true);
			Prime31.P31Prefs.setBool("UnlockOlderCar", true);

			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, RALVENIXGameConstants.DefaultCoinBalance);

			}


		}
		else if (!Prime31.P31Prefs.getBool("UnlockOlderCar"))
		{
			Prime31.P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCARUNLOCKED + RALVENIXGameConstants.DefaultCar, true);
			Prime31.P31Prefs.setBool("UnlockOlderCar", true);

			Debug.Log("OLD USER ONCE");


		}
		
		if (!Prime31.P31Prefs.hasKey("totalStarCount"))
		{
			TotalStarCalculator();
		}

		Debug.Log("totalStarCount " + RALVENIXGameConstants.totalStarCount);

	}
	void OnEnable()
	{


	}


	void OnDisable()
	{

	}

	public void OnNotificationReceived(System.Collections.IDictionary dict)
	{
	}


	public void localNotificationWasReceivedEvent(System.Collections.IDictionary dict)
	{
	}

	void TotalStarCalculator()
	{
		Debug.Log("totalStarCount " + RALVENIXGameConstants.totalStarCount);
	}

}
