/*
 * Runs the intro screen: on start it picks a random background track, mirrors each world's saved
 * unlock flag into analytics, tops up coins when offline and broke, loads the coin, blueprint and
 * key balances into ScoreManager, asks once for game-services login and reconciles the stored app
 * version. Leaving the screen goes through JustContinue, which runs the consent popups before
 * ContinueGame picks the next scene. JustContinue does nothing while exitGamePanel is open, so
 * Escape, ExitGameNo and the optional timed auto-continue all work together around that panel.
 * Awake first rewrites the saved car-unlock popup flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameFramework.GameStructure;
using Prime31;
using Firebase.Analytics;

public class Intro : MonoBehaviour
{
	public GameObject exitGamePanel;
    /// <summary>
    /// When true, JustContinue runs by itself DelayDuration seconds after Start, and again after
    /// each ExitGameNo.
    /// </summary>
    public bool isDelay;
    public float DelayDuration = 3.0f;

    private void Awake()
    {
        
        UpdatePopUpArray();
    }

    void Start()
    {
        // Start playing intro music as random
        if (AudioManager.instance != null && AudioManager.instance.BGAudio.Length > 1 && GameManager.Instance.BackGroundAudioSource)
        {
            // Only runs with more than one clip; the int overload of Random.Range excludes its
            // max, so any clip from index 0 to Length-1 can play.
            GameManager.Instance.BackGroundAudioSource.clip = AudioManager.instance.BGAudio[Random.Range(0, AudioManager.instance.BGAudio.Length)];
            GameManager.Instance.BackGroundAudioSource.PlayDelayed(1.0F);
        }
        for (int i = 0; i < GameManager.Instance.Worlds.Items.Length; i++) {
            // Index i is cast to GameMode to build the key, so world i must line up with the enum
            // value i.
            GameManager.Instance.Worlds.Items[i].IsUnlocked = P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED + ((GameMode)i).ToString());
            if (GameManager.Instance.Worlds.Items[i].IsUnlocked)
            {
                RALVENIXFirebaseHelper.UserProperty("unlock_" + ((GameMode)i).ToString(), "1");
            }
            else
            {
                RALVENIXFirebaseHelper.UserProperty("unlock_" + ((GameMode)i).ToString(), "0");
            }

        }

        // An offline player with zero or fewer saved coins gets the giveaway coins before the
        // balance below is read back.
        if (Application.internetReachability == NetworkReachability.NotReachable && P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0) <= 0)
        {
            ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.AdditionalGiveAwayCoins);
        }

        ScoreManager.SetCoinBalance(P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0));
        ScoreManager.SetBluePrintsBalance(P31Prefs.getInt(RALVENIXGameConstants.KEY_BLUEPRINTBALANCE, 0));
        ScoreManager.SetKeysBalance(P31Prefs.getInt(RALVENIXGameConstants.KEY_KEYSBALANCE, 0));

        if (!GameServicesHelper.isAuthenticated() && !RALVENIXGameConstants.HasBeenAskedToLogin)
        {
            // The static flag is set even when offline, so login is offered at most once per run
            // of the app.
            RALVENIXGameConstants.HasBeenAskedToLogin = true;
            if (Application.internetReachability != NetworkReachability.NotReachable)
                GameServicesHelper.authenticate();
        }

        Debug.Log("oldAppVersion " + RALVENIXGameConstants.oldAppVersion);

        Debug.Log("currentAppVersion " + PlayerPrefs.GetFloat("currentAppVersion"));
        Debug.Log("ApplicationVersion " + RALVENIXGameConstants.ApplicationVersion());

        // A missing key reads as 0.
        RALVENIXGameConstants.oldAppVersion = PlayerPrefs.GetFloat("currentAppVersion");

        Debug.Log("oldAppVersion " + RALVENIXGameConstants.oldAppVersion);

        // oldAppVersion is raised to the current version only when a stored version exists and is
        // older.
        if (PlayerPrefs.HasKey("currentAppVersion") && RALVENIXGameConstants.oldAppVersion < RALVENIXGameConstants.ApplicationVersion())
        {
            RALVENIXGameConstants.oldAppVersion = RALVENIXGameConstants.ApplicationVersion();
            Debug.Log("oldAppVersion " + RALVENIXGameConstants.oldAppVersion);
        }
        
        if (isDelay)
        {
            Invoke("JustContinue", DelayDuration);
        }       
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape first closes the consent popup and goes no further.
            if (ShowG2WGDPRPopup.instance._popup.IsShown)
            { 
                ShowG2WGDPRPopup.instance._popup.DoneOk();
                return;
            }

            if (exitGamePanel.activeInHierarchy)
            {
                exitGamePanel.SetActive(false);
                // Closing the panel with Escape goes through ExitGameNo, which re-arms the
                // auto-continue that JustContinue skipped while the panel was open.
                ExitGameNo();
            }
            else
            {
                exitGamePanel.SetActive(true);
            }
        }
    }

    public void TapToContinue()
    {

        RALVENIXFirebaseHelper.LogFireBaseEvent("install_day", "day_count", DateMaster.instance.returnDays().ToString(), false);
        // The first-tap event is logged only once per install, guarded by this key.
        if (!PlayerPrefs.HasKey("FTUE_Intro"))
        {
            PlayerPrefs.SetString("FTUE_Intro", "oneTime");
            RALVENIXFirebaseHelper.LogFireBaseEvent("ftue_intro_screen", "tap", "tap", false);
        }

        JustContinue();
    }

    void JustContinue()
    {
        // Keeps a timed Invoke from leaving the screen while the exit dialog is up.
        if (exitGamePanel.activeInHierarchy )
            return;

        if (!RALVENIXGameConstants.G2WGDPRPopupShown)
        {
            ShowG2WGDPRPopup.instance.ShowPopUp();
        }
        else if ((RALVENIXAdHelper.IsGDPRApplicable() && MoPubAndroid.CurrentConsentStatus == MoPubAndroid.Consent.Unknown && !RALVENIXGameConstants.G2WGDPRPopupShown))
        {
            MoPubAndroid.LoadConsentDialog();
        }
        else if ((RALVENIXAdHelper.IsGDPRApplicable() && MoPubAndroid.CurrentConsentStatus == MoPubAndroid.Consent.Unknown && RALVENIXGameConstants.G2WGDPRPopupShown))
        {
            MoPubAndroid.ShowConsentDialog();
            ContinueGame();
        }
        else
        {
            ContinueGame();
        }
    }


    /// <summary>
    /// Players with no saved instructor group go to InstructorScene first; everyone else goes
    /// straight to Menu.
    /// </summary>
    void ContinueGame() {
        RALVENIXAdHelper.instance.CheckPermission();

        if (!PlayerPrefs.HasKey("SelectedInstructorGroup"))
        {
            SceneManager.LoadScene("InstructorScene");
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }
    }



    //Back button function for both yes and no
    public void ExitGameNo()
    {
        exitGamePanel.SetActive(false);
        if (isDelay)
        {
            Invoke("JustContinue", DelayDuration);
        }
    }

    public void ExitGameYes()
    {
        Application.Quit();
    }

    public void StaticExitAd(){
        if(Application.internetReachability!= NetworkReachability.NotReachable)
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralnovan.highschooldt&hl=en");
		else
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION." , "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER." , "OK");
    }

    /// <summary>
    /// Copies the current car-unlock popup flags into a fresh 129-slot array and saves it; slots
    /// past the source's length stay false.
    /// </summary>
    void UpdatePopUpArray()
    {
        Debug.Log("UpdatePopUpArray");
        Debug.Log("Length of the pop up array is " + RALVENIXGameConstants.isCarUnlockPopUpShown.Length.ToString());

        bool[] TempArray = new bool[129];
        for (int i = 0; i < RALVENIXGameConstants.isCarUnlockPopUpShown.Length; i++)
        {
            TempArray[i] = RALVENIXGameConstants.isCarUnlockPopUpShown[i];
        }
        PlayerPrefsX.SetBoolArray("isCarUnlockPopUpShown", TempArray);
        Debug.Log("Length of the pop up array is " + RALVENIXGameConstants.isCarUnlockPopUpShown.Length.ToString());

    }

}
