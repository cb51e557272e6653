/*
 * Drives the level-select screen: it keeps the coin text current every frame, opens levels and
 * free-drive modes, and handles the fog and snow unlock popups. Levels above the grace-play count,
 * and every free-drive mode, need an internet connection, otherwise noInternetPopup opens.
 * Starting a level or free drive adds the Loading scene and then uses a short coroutine delay
 * before loading the target scenes. Start also adds the daily-reward scene, shows a random car on
 * the garage button and unloads a leftover Pause scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class LevelSelect : MonoBehaviour
{
    public Text coinBalance;
    public GameObject CarUnlockBlip;
    public Image CarOnGarageBtn;
    /// <summary>
    /// Static, so the chosen free-drive mode (1–5) outlives this scene for a later restart.
    /// </summary>
    public static int FreeDriveRestartNumber;

    public Text gracePlayMsg;

    public GameObject noInternetPopup;

    // day to dusk to night
    public GameObject LightButton;
    public Text LightText;
    
    
    
    // Fog Unlock 
    public GameObject fogUnlockedPopUp;
    public GameObject fogLockedPopUp;
    public Text fogRequiredCoinsText;
    public Text fogTotalCoinsText;
    public Text fogRequiredCoinsLocked;
    public GameObject fogCongratsPopUp;

    // Snow Unlock 
    public GameObject snowUnlockedPopUp;
    public GameObject snowLockedPopUp;
    public Text snowRequiredCoinsText;
    public Text snowTotalCoinsText;
    public Text snowRequiredCoinsLocked;
    public GameObject snowCongratsPopUp;

    void Awake()
    {
        if (LightButton != null)
        {
            LightButton.SetActive(false);
        }
    }

    void Start()
    {
        print("current Date " + DateMaster.instance.returnDays());
        gracePlayMsg.text = RALVENIXGameConstants.Grace_plays_message;

        // The daily-reward scene is added on top only while the saved day count is below 30.
        if (PlayerPrefs.GetInt("currentDay") < 30)
        {
            SceneManager.LoadScene("DailyReward", LoadSceneMode.Additive);

        }

        coinBalance.text = ScoreManager.GetCoinBalance().ToString();

        // The int overload excludes the max, so the name is a number from 1 to 9.
        CarOnGarageBtn.sprite = GetSpriteFromResources(Random.Range(1, 10).ToString());

        // A Pause scene left over from a level is unloaded, and time is unpaused in every case.
        if (GetLoadedSceneByName("Pause"))
        {
            SceneManager.UnloadScene("Pause");
            Time.timeScale = 1;
        }

        Time.timeScale = 1;
    }


    /// <summary>
    /// Checks every loaded scene, additive ones included, for an exact name match.
    /// </summary>
    public bool GetLoadedSceneByName(string name)
    {
        // Check scenes are loaded
        int sceneCount = SceneManager.sceneCount;

        for (int i = 0; i < sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == name)
            {
                return true;
            }
        }
        return false;
    }

    Sprite GetSpriteFromResources(string name)
    {
        // The texture is loaded by name from Resources; the pivot is at its centre, normalized,
        // with 100 pixels per unit.
        return Sprite.Create((Texture2D)Resources.Load(name), new Rect(0, 0, ((Texture2D)Resources.Load(name)).width, ((Texture2D)Resources.Load(name)).height), new Vector2(0.5f, 0.5f), 100);
    }

    void Update()
    {
        // Refreshed every frame so coins changed by additively loaded scenes such as Store show
        // here.
        coinBalance.text = ScoreManager.GetCoinBalance().ToString();
    }

    public void StartLevel(string levelNo)
    {
        // The level's number is the name's last part, e.g. 2 for "Level_1_2".
        string levelNumber = levelNo.Substring(levelNo.LastIndexOf('_') + 1);
        Debug.Log("String replace " + levelNumber);
        // Only levels numbered above the grace-play count need a connection; a non-numeric suffix
        // makes int.Parse throw.
        if (int.Parse(levelNumber) > RALVENIXGameConstants.Grace_plays && Application.internetReachability == NetworkReachability.NotReachable)
            noInternetPopup.SetActive(true);
        else if (int.Parse(levelNumber) > RALVENIXGameConstants.Grace_plays && Application.internetReachability != NetworkReachability.NotReachable)
        {
            Application.LoadLevelAdditive("Loading");
            StartCoroutine("StartSceneCo", levelNo);
        }
        else if (int.Parse(levelNumber) <= RALVENIXGameConstants.Grace_plays)
        {
            Application.LoadLevelAdditive("Loading");
            StartCoroutine("StartSceneCo", levelNo);
        }
    }

    /// <summary>
    /// The 0.1 s wait lets the additively loaded Loading scene come up before the level itself is
    /// added.
    /// </summary>
    IEnumerator StartSceneCo(string levelno)
    {
        Debug.Log("levelno " + levelno);
        if (levelno == "Level_1_1")
        {
            // The tap time is recorded only for the first level.
            RALVENIXGameConstants.level_1TapTime = System.DateTime.Now;
        }
        int tempRandomLevel = Random.Range(0, 2);
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene(levelno, LoadSceneMode.Additive);
    }

    public void OpenStore()
    {
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);
    }

    public void BackButton()
    {
        SceneManager.LoadScene("ChapterSelect");

    }

    public void BackFromSeasons()
    {
        SceneManager.LoadScene("LevelSelect_Seasons");
    }

    public void GarageBtn()
    {
        SceneManager.LoadScene("Garage");
    }

    public void SettingsBtn()
    {
        SceneManager.LoadScene("Settings", LoadSceneMode.Additive);
    }

    // Free Drive Code
    public void OpenFreeDrive(int DriveMode)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {			
            FreeDriveRestartNumber = DriveMode;

            // Modes 1–3 load the same scenes and differ only in the stored FreeDriveRestartNumber;
            // modes 4 and 5 switch to the fog and snow level-select scenes. Other values do
            // nothing.
            switch (DriveMode)
            {
                case 1:
                    Application.LoadLevelAdditive("Loading");
                    StartCoroutine(StartFreeDrive_Day());
                    break;

                    case 2:
                    Application.LoadLevelAdditive("Loading");
                    StartCoroutine(StartFreeDrive_Dusk());
                    break;

                    case 3:
                    Application.LoadLevelAdditive("Loading");
                    StartCoroutine(StartFreeDrive_Night());
                    break;

                    case 4:
                    SceneManager.LoadScene("LevelSelect_fog");
                    break;

                    case 5:
                    SceneManager.LoadScene("LevelSelect_snow");
                    break;

            }

            
        }
        else
        {
            noInternetPopup.SetActive(true);
        }
    }

    public IEnumerator StartFreeDrive_Day()
    {
        yield return new WaitForSeconds(0.1f);

        // Loading in single mode replaces every open scene, Loading included, and the free-drive
        // scenes are then added on top.
        SceneManager.LoadScene("Roadsign_City");
        SceneManager.LoadScene("Level_free", LoadSceneMode.Additive);
        SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);


    }

    public IEnumerator StartFreeDrive_Dusk()
    {
        yield return new WaitForSeconds(0.1f);

        SceneManager.LoadScene("Roadsign_City");
        SceneManager.LoadScene("Level_free", LoadSceneMode.Additive);
        SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);

    }

    public IEnumerator StartFreeDrive_Night()
    {
        yield return new WaitForSeconds(0.1f);

        SceneManager.LoadScene("Roadsign_City");
        SceneManager.LoadScene("Level_free", LoadSceneMode.Additive);
        SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);

    }
    
    // Fog  
    public void OpenFog()
    {
    }

    public void FogLater()
    {
        // late button on fog unlock pop up
        fogUnlockedPopUp.SetActive(false);
    }

    /// <summary>
    /// Persists the fog unlock, closes both fog offer popups and opens the congratulations one.
    /// </summary>
    public void FogUnlocked()
    {
        // close here til fog unlocks forever
        P31Prefs.setBool("IsFogUnlocked", true);
        PlayerPrefs.Save();
        fogLockedPopUp.SetActive(false);
        fogUnlockedPopUp.SetActive(false);
        fogCongratsPopUp.SetActive(true);
            coinBalance.text = ScoreManager.GetCoinBalance().ToString();
    }

    public void FogCongratsLater()
    {
        // later or done buttons after the unlock - confirmation pop ups
        fogCongratsPopUp.SetActive(false);
    }

    public void FogCongratsTryNow()
    {
        // going to that location
        SceneManager.LoadScene("LevelSelect_fog");
    }

    public void FogLaterLocked()
    {
        // later button on fog locked pop up
        fogLockedPopUp.SetActive(false);
    }

    public void FogOpenStore()
    {
        // open store - blueprint
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);

    }


    // Snow 

    public void OpenSnow()
    {
    }

    public void SnowLater()
    {
        // late button on snow unlock pop up
        snowUnlockedPopUp.SetActive(false);
    }

    /// <summary>
    /// Same sequence as FogUnlocked, using the snow flag and popups.
    /// </summary>
    public void SnowUnlocked()
    {
                // close here til snow unlocks forever
        P31Prefs.setBool("IsSnowUnlocked", true);
        PlayerPrefs.Save();
        snowLockedPopUp.SetActive(false);
        snowUnlockedPopUp.SetActive(false);
        snowCongratsPopUp.SetActive(true);
        coinBalance.text = ScoreManager.GetCoinBalance().ToString();
    }

    public void SnowCongratsLater()
    {
        // later or done buttons after the unlock - confirmation pop ups
        snowCongratsPopUp.SetActive(false);
    }

    public void SnowCongratsTryNow()
    {
        // going to that location
        SceneManager.LoadScene("LevelSelect_snow");
    }

    public void SnowLaterLocked()
    {
        // later button on snow locked pop up
        snowLockedPopUp.SetActive(false);
    }

    public void SnowOpenStore()
    {
        // open store - blueprint
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);

    }


    // Light day to dusk
    public void LightOnOff()
    {
        if (LightText.text == "Day")
        {
            LightText.text = "Dusk";
        }
        else if (LightText.text == "Dusk")
        {
            LightText.text = "Day";
        }
    }
}
