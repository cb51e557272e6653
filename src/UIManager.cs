using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;
using GameFramework.Localisation;
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure;
using GameFramework.GameStructure.Levels;
using GameFramework.Localisation.ObjectModel;
using UnityEngine;
using UnityEngine.UI;

//Manages UI in game
public class UIManager : MonoBehaviour {
	
	public static UIManager ui = null;

	//onScreenUI panel to activate after revive
	public GameObject onScreenUIPanel, LHPanel, RHPanel;

	// Left Panel Stuffs
	[Header ("LHPanel")]
	public Button LeftBrakeButton;
	public Steering LeftSteering;
	public GameObject touchButtonsLeft;
	public GameObject
		LeftSeatBeltButton,
		LeftManualButton,
		LHgearOn,
		LHgearReverse,
		leftBlinkersNotification,
		LeftTiltPanel,
		LeftControlPanel,
		LeftTutorialPanel;

	// Right Panel Stuffs
	[Header ("RHPanel")]
	public Button RightBrakeButton;
	public Steering RightSteering;
	public GameObject touchButtonsRight;
	public GameObject
		RightSeatBeltButton,
		RightManualButton,
		RHgearOn,
		RHgearReverse,
		rightBlinkersNotification,
		RightTiltPanel,
		RightControlPanel,
		RightTutorialPanel;

	public Button brakeButton {
		get {
			if (RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND) {
				return LeftBrakeButton;
			} else {
				return RightBrakeButton;
			}
		}
	}

	public Steering steering {
		get {
			if (RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND) {
				return LeftSteering;
			} else {
				return RightSteering;
			}
		}
	}
	public GameObject seatBeltButton {
		get {
			if (RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND) {
				return LeftSeatBeltButton;
			} else {
				return RightSeatBeltButton;
			}
		}
	}
	public GameObject manualGearButton {
		get {
			if (RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND) {
				return LeftManualButton;
			} else {
				return RightManualButton;
			}
		}
	}

	public GameObject touchButtons {
		get {
			if (RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND) {
				return touchButtonsLeft;
			} else {
				return touchButtonsRight;
			}
		}
	}
	public GameObject TiltPanel {
		get {
			if (RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND) {
				return LeftTiltPanel;
			} else {
				return RightTiltPanel;
			}
		}
	}
	public GameObject ControlPanel {
		get {
			if (RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND) {
				return LeftControlPanel;
			} else {
				return RightControlPanel;
			}
		}
	}
	public GameObject tutorialPanel {
		get {
			if (RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND) {
				return LeftTutorialPanel;
			} else {
				return RightTutorialPanel;
			}
		}
	}

	// Other Panel Stuffs
	[Header ("Other Elements")]
	public GameObject notificationPanel;
	public Text notificationTextCenter;
	bool isShowingImportantNotifiacation=false;
	string pendingNotification=string.Empty;

	//LocalisableTexts
	[Header ("Localised strings")]
	public LocalisableText SeatBeltIndicatorText = new LocalisableText (false, "you have to put the seat belts on!!");
	[Header ("Localised strings")]
	public LocalisableText SeatBeltNotificationText = new LocalisableText (false, "PLEASE FASTEN YOUR SEAT BELTS BEFORE DRIVING!");
	[HideInInspector]
	public bool engineStarted = false;
	public bool seatBeltOn = false;
	//Revive panel
	public GameObject revivePanel;
	//Show lives left fill
	public Image DamageFill;
	public Color FullHealthColor, NoHealthColor;
	//Speed text
	public Text speedText;
	public bool doNotShowStartScreen = false;
	public Image headlightButtonImage;
	public Sprite headlightOff, headlightUpper, headlightDipper;
	//CarType text
	public Text carTypetext;

	public static bool IsWatchingVideoAd = false;
	public RectTransform hudCanvas;
	public static bool IsEscapePause=false;

	void Awake()
	{
		ui=this;
	}

	void Start () {
		onScreenUIPanel.SetActive(false);
		UpdateDrive ();
		if (SceneManager.GetActiveScene().name == "roadsigns_night" && GamePlayManager.gameManager.isFreeMode) {
			ToggleUpperDipper ();
		}
		GameConstants.gamesPlayed++;
		//Update firt time values
		PlayerPrefs.SetInt ("First Time", 1);
        if (doNotShowStartScreen)
        {
            onScreenUIPanel.SetActive(true);
        }
		HideNotificationPanel();
		onScreenUIPanel.SetActive(doNotShowStartScreen);
		UpdateDamage ();
	}

	bool seatBeltRewarded = false;

	public Button engineButton;
	public Sprite engineStartedSprite, engineStoppedSprite;

	public void UpdateSpeed(float value)
	{
		if (speedText != null)
		{
			speedText.text = Convert.ToInt16(value).ToString ();
		}
	}
	//Show Lives left for a drive
	public void UpdateDamage()
	{
		Debug.Log("UpdateDamage");
		int clampedFillValue = Mathf.Clamp((GamePlayManager.gameManager.currentDamage),0,GamePlayManager.gameManager.maxDamage);
		DamageFill.fillAmount=(float)GamePlayManager.gameManager.currentDamage/ GamePlayManager.gameManager.maxDamage;
		DamageFill.color = Color.Lerp(NoHealthColor, FullHealthColor, DamageFill.fillAmount);
	}
	//Function to show words/toasts and pause game to show the tutorial
	
	public void ShowFirstTimeTutorial () {
		
		Time.timeScale = 0;//pause the game
		
	}
	
	//Hide words or toasts and start gameplay
	public void ShowStartButton()
	{
		Time.timeScale=1;
		StartGame2 ();
	}

    public void skipIntro()
    {
    }

    public void StartGame2()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("First time", 1);

        onScreenUIPanel.SetActive(true);
        GamePlayManager.gameManager.timeToStartGame = (int)(Time.timeSinceLevelLoad);

        GamePlayManager.gameManager.currentGameState = GamePlayManager.AllGameStates.INGAME;
    }
    public void StartGame()
    {
        if (!GamePlayManager.gameManager.addedNewHud && !GamePlayManager.gameManager.isFreeMode)
        {
			ui = null;
            Application.LoadLevelAdditive("HUD");
            GamePlayManager.gameManager.addedNewHud = true;
            Destroy(this.gameObject);
        }
        else if (!GamePlayManager.gameManager.addedNewHud && GamePlayManager.gameManager.isFreeMode)
        {
			ui=null;
            Application.LoadLevelAdditive("HUD free");
            GamePlayManager.gameManager.addedNewHud = true;
            Destroy(this.gameObject);
        }

        Camera.main.GetComponent<CarCameras>().isWaiting = false;

        Time.timeScale = 1;
        PlayerPrefs.SetInt("First time", 1);

        onScreenUIPanel.SetActive(true);
        GamePlayManager.gameManager.timeToStartGame = (int)(Time.timeSinceLevelLoad);

        GamePlayManager.gameManager.currentGameState = GamePlayManager.AllGameStates.INGAME;
        if (GamePlayManager.gameManager.startupText != string.Empty)
        {
            ShowNotificationPanel(GamePlayManager.gameManager.startupText, true);

        }
    }
	public void UpdateStars(int num)
	{
	}

    //Update driving type.
	public void UpdateDrive()
	{
		LHPanel.SetActive(RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND);
		RHPanel.SetActive(RALVENIXGameConstants.CurrentDrivingType == DrivingType.RIGHTHAND);
		manualGearButton.gameObject.SetActive (RALVENIXGameConstants.IsManualTransmission);
		touchButtons.SetActive (RALVENIXGameConstants.CurrentControlType == ControlType.TOUCHBUTTONS);
		steering.gameObject.SetActive (RALVENIXGameConstants.CurrentControlType == ControlType.STEERING);
		TiltPanel.gameObject.SetActive (RALVENIXGameConstants.CurrentControlType == ControlType.TILTACCELEROMETER);
		ControlPanel.gameObject.SetActive (RALVENIXGameConstants.CurrentControlType != ControlType.TILTACCELEROMETER);

		if (GamePlayManager.gameManager.myCar != null) {
			GamePlayManager.gameManager.myCar.UpdateManualDrive ();
		}

		if (FindObjectOfType<NightTutorial> () != null) {
			FindObjectOfType<NightTutorial> ().UpdateNightTutorial ();
		}
	}
	
	public void ShowGoodText()
	{
		
	}
	
	public void HideGoodText()
	{
	}

	public void Next()
	{
	}

	public void ShowNotificationPanel(string message,bool isImportant = false)
	{
		if (message == null) return;
		
		notificationPanel.GetComponentInChildren<LoadInstructorImage>(true).SetProperInstructorMood();
		
		if(isImportant)
		{

			CancelInvoke("HideNotificationPanel");

			notificationPanel.SetActive(true);
			notificationTextCenter.text = message.ToUpper();
			Invoke("HideNotificationPanel",GamePlayManager.gameManager.notificationTime-1);
			isShowingImportantNotifiacation=true;
			pendingNotification=string.Empty;
		}
		else
		{
			if(!isShowingImportantNotifiacation)
			{
				CancelInvoke("HideNotificationPanel");
			
				notificationPanel.SetActive(true);
				notificationTextCenter.text = message.ToUpper();
				Invoke("HideNotificationPanel",GamePlayManager.gameManager.notificationTime);
				isShowingImportantNotifiacation=false;
				pendingNotification=string.Empty;
			}
			else
			{
				pendingNotification=message;
			}
		}
			
	
	}

	public void HideNotificationPanel()
	{
		
		CancelInvoke("HideNotificationPanel");
		isShowingImportantNotifiacation=false;
	
		if(pendingNotification!=string.Empty)
		{
			ShowNotificationPanel(pendingNotification,false);
			isShowingImportantNotifiacation=false;
			pendingNotification=string.Empty;
			return;
		}
		else
		{
			notificationPanel.SetActive(false);
			return;
		}
		
	}

	public void HideOnScreenUI()
	{
		onScreenUIPanel.SetActive(false);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Check to make sure that we aren't watching a video ad, as it pauses the game but isn't an actual pause
		if (!RALVENIXGameConstants.isWatchReviveVideo)
		{
			if (FindObjectOfType<LoadingTips>() != null)
			{
				Time.timeScale = 1f;
				Debug.Log("Resuming the loading screen");
			}
			else if (GamePlayManager.gameManager.currentGameState == GamePlayManager.AllGameStates.INGAME && pauseStatus && Time.timeScale == 1)
			{
				if( LevelManager.Instance )
					LevelManager.Instance.PauseLevel(true, 0);

				if (SettingsManager.settings != null)
					Destroy(SettingsManager.settings.gameObject);
			}
		}
	}

	//Feedback

	public void ShowFeedbackPanel()
	{
		if(Application.internetReachability==NetworkReachability.NotReachable )
		{
			
			#if UNITY_ANDROID	
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			#endif
			return;
		}


	}
	public void HideFeedbackPanel()
	{
		FeedbackScript.feedbackScript.feedbackText.text=string.Empty;
	}

	public void HideFeedbackPanelLater()
	{
		FeedbackScript.feedbackScript.feedbackText.text=string.Empty;
	}

	public void OpenSettings()
	{
		Application.LoadLevelAdditive("Settings");
	}

	public void MoreGames()
	{
	}

	public void ToGarage()
	{
		
		Application.LoadLevelAdditive("Loading");
		GameConstants.constants.currentScene = GameConstants.Scenes.CAR_SELECT;
	
		if (GameConstants.constants.currentMode ==GameConstants.Modes.City_test)
		{
			GameConstants.fromScreen="citytest";
			GameConstants.themeNumber = 3;
		}
		else if (GameConstants.constants.currentMode ==GameConstants.Modes.Rain)
		{
			GameConstants.fromScreen="cityrain";
			GameConstants.themeNumber = 4;
		}
		else if (GameConstants.constants.currentMode ==GameConstants.Modes.Snow)
		{
			GameConstants.fromScreen="citysnow";
			GameConstants.themeNumber = 5;
		}
		else if (GameConstants.constants.currentMode ==GameConstants.Modes.Road_Signs)
		{
			GameConstants.fromScreen="roadsigns";
			GameConstants.themeNumber = 6;
		}
		else if (GameConstants.constants.currentMode ==GameConstants.Modes.New_City1)
		{
			GameConstants.fromScreen="newcity1";
			GameConstants.themeNumber = 7;
		}
		else if (GameConstants.constants.currentMode ==GameConstants.Modes.New_City2)
		{
			GameConstants.fromScreen="newcity2";
			GameConstants.themeNumber = 8;
		}
		else if (GameConstants.constants.currentMode ==GameConstants.Modes.New_City3)
		{
			GameConstants.fromScreen="newcity3";
			GameConstants.themeNumber = 9;
		}
		else
		{
			if (GameConstants.constants.currentMode ==GameConstants.Modes.City_test)
			{
				GameConstants.fromScreen="city";
				GameConstants.themeNumber = 2;
			}
			if (GameConstants.constants.currentMode == GameConstants.Modes.Parking_garage)
			{
				GameConstants.fromScreen="basement";
				GameConstants.themeNumber = 1;
			}
			else if (GameConstants.constants.currentMode == GameConstants.Modes.Parking_lot)
			{
				GameConstants.fromScreen="parking";
				GameConstants.themeNumber = 0;
			}
			if (GameConstants.constants.currentMode == GameConstants.Modes.Car_test)
			{
				GameConstants.fromScreen="cartest";
				GameConstants.themeNumber = 10;
			}
		}
		if (GamePlayManager.gameManager.isFreeMode)
		{
			GameConstants.fromScreen = "free";
		}

		if (GameConstants.ShowNewxCarBlip)
		{
			GameConstants.comingFromCarUnlockPopUp = true;
            GameConstants.carCounterOverride = CarAndLevelUnlockManager.instance.GetLatestUnlockedCar2();
		}
        Application.LoadLevelAdditive("Loading");
        StartCoroutine(StartLevelDelayedMain());
        Debug.Log("garageeeee level");
    }
    IEnumerator StartLevelDelayedMain()
    {
        yield return new WaitForSeconds(0.01f);
        Application.LoadLevelAsync(0);
    }


	public void _Pause()
	{
		GamePlayManager.gameManager.myCar.CarAccelForward(0f);
		if( LevelManager.Instance )
			LevelManager.Instance.PauseLevel(true, 0f);
	}

	public void ShowRevivePanel(bool show)
	{
		if (revivePanel != null && show)
		{
            Time.timeScale = 0;
            onScreenUIPanel.SetActive(false);

			if (IronSource.Agent.isRewardedVideoAvailable())
				revivePanel.SetActive(true);
			else
			{
				revivePanel.SetActive(false);
				NoThanksOnRevive();
			}
        }
		else if (revivePanel != null)
		{
			NoThanksOnRevive();
		}
	}
    public void NoThanksOnRevive()
    {
        if (revivePanel != null)
        {
            Time.timeScale = 1;
			onScreenUIPanel.SetActive(true);
			revivePanel.SetActive(false);
        }

		RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower(), false);
		if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("revive_popup_shown", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower (), false);
		else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("revive_popup_shown", "chapter_played", "extreme", false);
		else
			RALVENIXFirebaseHelper.LogFireBaseEvent ("revive_popup_shown", "chapter_played", "day", false);
		RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, false);
		RALVENIXFirebaseHelper.LogFireBaseEvent("revive_popup_shown", "action", "skip", true);

        RALVENIXGameConstants.Level_win_lose = false;
        GamePlayManager.gameManager.currentGameState = GamePlayManager.AllGameStates.GAMELOSE;
        SceneManager.LoadScene("GameOver");

    }

    public void WatchAd()
    {
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			GamePlayManager.gameManager.currentDamage = GamePlayManager.gameManager.maxDamage;
			onScreenUIPanel.SetActive (true);
			revivePanel.SetActive (false);
			return;
		}
        RALVENIXGameConstants.isWatchReviveVideo = true;
        
        RALVENIXAdHelper.ShowRewardedVideo();

        UpdateDamage();
        GamePlayManager.gameManager.currentGameState = GamePlayManager.AllGameStates.INGAME;
        RALVENIXGameConstants.NoOFAdsWatched++;
    }
    void CloseAd(string str)
    {
        NoThanksOnRevive();
    }
	
    //Steer
	public void Turn(float amount)
	{
		GamePlayManager.gameManager.myCar.steer = amount;
	}
	public void Update()
	{
	}
    public void Accelerator(float value)
    {
        if (tutorialPanel.activeInHierarchy)
        {
            tutorialPanel.SetActive(false);
        }
		if (RALVENIXGameConstants.gameMode == GameMode.Extreme && PlayerPrefs.GetInt ("ExtremeFTUE", 0) == 0) {
			PlayerPrefs.SetInt ("ExtremeFTUE", 1);
			ui.ShowNotificationPanel ("YOU HAVE ONLY ONE HEALTH! DRIVE SAFE!", true);
		}
        engineStarted = true;
        if(engineButton)
        {
            engineButton.image.sprite = engineStartedSprite;
            engineButton.interactable = false;
        }
		if (engineStarted == true)
        {
            if (!seatBeltRewarded)
            {
                if (!seatBeltOn)
                {
                    if (GameManager.Instance.Levels.Selected.Number != 1)
                    {
						if (value > 0) {
							ScoreManager.UpdateCoinBalance (-RALVENIXGameConstants.PutSeatBeltCoinsPenalty);
							RALVENIXGameConstants.noOfRulesNotFollowed++;
							ShowRewardPenaltyNotification (-RALVENIXGameConstants.PutSeatBeltCoinsPenalty, SeatBeltIndicatorText.FormatValue ());
							RALVENIXGameConstants.totallevelCoinsDeducted += RALVENIXGameConstants.PutSeatBeltCoinsPenalty;
						}
                    }
                    else if (value >0 && ui)
                    {
                        ui.ShowNotificationPanel(SeatBeltNotificationText.FormatValue(), true);
                    }
                }
                //If already engine has started then its fine
                seatBeltRewarded = true;
            }
            if (value > 0.01f)
            {
                if (GamePlayManager.gameManager != null)
				  {
                    if ((RALVENIXGameConstants.gameMode == GameMode.Academy))
                    {
                        if (LevelManager.Instance.Level.Number == 1 || LevelManager.Instance.Level.Number == 2 || LevelManager.Instance.Level.Number == 3)
                        {
                            GamePlayManager.gameManager.myCar.CarAccelForward(0.5f);
                        }
                        else
                        {
                            GamePlayManager.gameManager.myCar.CarAccelForward(1f);
                        }
                    }
                    else
                    {
                        GamePlayManager.gameManager.myCar.CarAccelForward(1f);
                    }
				  }
			}
			else
			{
				GamePlayManager.gameManager.myCar.CarAccelForward(0f);

		    }
		}
    }

	public void Brake(float value)
	{
        if (tutorialPanel.activeInHierarchy)
        {
            tutorialPanel.SetActive(false);
        }
		engineStarted = true;

		if(engineButton)
		{
			engineButton.image.sprite=engineStartedSprite;
			engineButton.interactable=false;
		}

		if (engineStarted == true)
		{
            if (!seatBeltRewarded)
            {
                if (!seatBeltOn)
                {
                    if (value > 0)
                    {
                        ScoreManager.UpdateCoinBalance(-RALVENIXGameConstants.PutSeatBeltCoinsPenalty);
                        RALVENIXGameConstants.totallevelCoinsDeducted += RALVENIXGameConstants.PutSeatBeltCoinsPenalty;
                        RALVENIXGameConstants.noOfRulesNotFollowed++;
                        ShowRewardPenaltyNotification(-RALVENIXGameConstants.PutSeatBeltCoinsPenalty, "you have to put the seat belts on!!"
                            );
                        
                    }
                }
                //If already engine has started then its fine
                seatBeltRewarded = true;
            }
            if (GamePlayManager.gameManager != null)
			{
				
				if (value <= -0.01f)
				{
                    if ((RALVENIXGameConstants.gameMode == GameMode.Academy))
                    {
                        if (LevelManager.Instance.Level.Number == 1 || LevelManager.Instance.Level.Number == 2 || LevelManager.Instance.Level.Number == 3)
                        {

                            GamePlayManager.gameManager.myCar.CarAccelBack(-0.5f);
                        }
                        else
                        {
                            GamePlayManager.gameManager.myCar.CarAccelBack(-1f);
                        }
                    }
                    else
                    {
                        GamePlayManager.gameManager.myCar.CarAccelBack(-1f);
                    }
				}
				else
				{
					GamePlayManager.gameManager.myCar.CarAccelBack(0f);
				}
			}
		}
	}

	public void TurnLeftButton(float value)
	{
		GamePlayManager.gameManager.buttonSensitivity=value;
	}
	public void TurnRightButton(float value)
	{
		GamePlayManager.gameManager.buttonSensitivity=value;
	}

	public void BuyInvincibility()
	{
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			#if UNITY_ANDROID	
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			#endif
			return;
		}
	}

	public void Honk()
	{
		GameObject.FindObjectOfType<Cars> ().Honk();
	}

	public void BackCam()
	{
		Camera.main.GetComponent<CarCameras> ().BackCam ();
	}
	public void NormalCam()
	{
		Camera.main.GetComponent<CarCameras> ().NormalCam ();
	}

	public void GotoModeSelect()
	{
		GameConstants.restartCount = 0;

		Application.LoadLevel (0);
		Application.LoadLevelAdditive ("Garage");
	}

	public Sprite GetSpriteFromResources(string name)
	{
		Texture2D tex = Resources.Load(name) as Texture2D;
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100.0f);
	}

	public void ShowOfferWall()
	{
		Application.LoadLevelAdditive ("Offers");
	}

	//Update stars of ended level
	public void UpdateStars()
	{
		FindObjectOfType<LevelEnd> ().UpdateStars ();
	}

    public void StartEngine()
    {
        engineStarted = !engineStarted;
        if (engineStarted)
        {
            engineButton.image.sprite = engineStartedSprite;
            engineButton.interactable = false;

            ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.EngineStartReward);
            ShowRewardPenaltyNotification(RALVENIXGameConstants.EngineStartReward, "Engine Started!");

            RALVENIXGameConstants.RoadsignsCoinsEarned += RALVENIXGameConstants.EngineStartReward;
            RALVENIXGameConstants.CoinsEarned += RALVENIXGameConstants.EngineStartReward;
        }
        else
        {
            engineButton.image.sprite = engineStoppedSprite;
            Accelerator(0);
            Brake(0);
        }
    }

    public void SeatBelt()
    {
		RALVENIXFirebaseHelper.LogFireBaseEvent("screen_button_tap", "seat_belt", "tap", false);
        seatBeltOn = !seatBeltOn;
        if(seatBeltOn)
        {
            seatBeltButton.GetComponent<Button>().interactable = false;
        }
        if (!seatBeltRewarded)
        {
            ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.PutSeatBeltCoinsReward);
            ShowRewardPenaltyNotification(RALVENIXGameConstants.PutSeatBeltCoinsReward, GlobalLocalisation.GetText("SeatBelt.IsOn", null, false));
            
            RALVENIXGameConstants.RoadsignsCoinsEarned += RALVENIXGameConstants.PutSeatBeltCoinsReward;
            RALVENIXGameConstants.CoinsEarned += RALVENIXGameConstants.PutSeatBeltCoinsReward;
            seatBeltRewarded = true;
        }
    }

    bool headlightsOn = false;
    public void ToggleHeadlights()
    {
        if (headlightsOn)
        {
            GamePlayManager.gameManager.myCar.HeadlightsOn(false);
            headlightsOn = false;

        }
        else
        {
            GamePlayManager.gameManager.myCar.HeadlightsOn(true);
            headlightsOn = true;
        }
    }

    int currentGear = 0;
    public void SwitchGear()
    {
        if (currentGear == 0)
        {
            GamePlayManager.gameManager.myCar.reverseGearActive = true;
            currentGear = 1;
			LHgearOn.SetActive (false);
			RHgearOn.SetActive (false);
			LHgearReverse.SetActive (true);
			RHgearReverse.SetActive (true);
        }
        else
        {
			GamePlayManager.gameManager.myCar.reverseGearActive = false;
			currentGear = 0;
			LHgearOn.SetActive (true);
			RHgearOn.SetActive (true);
			LHgearReverse.SetActive (false);
			RHgearReverse.SetActive (false);
        }
    }

	[Header ("Reward Penalty Notification")]
	public LocalisableText CoinsAddedText;
	[Header ("Reward Penalty Notification")]
	public LocalisableText CoinsLostText;

    public Text rewardText, coinsRewardText;
    public GameObject rewardPenaltyNotification;
	public Color redCoinsColor, greenCoinsColor;


    public void ShowRewardPenaltyNotification(int reward, string reason)
    {
        if (reward >= 0)
        {
			RALVENIXGameConstants.SelectedInstructorMood = "Happy";
			coinsRewardText.color = greenCoinsColor;
			coinsRewardText.text = ("+" + reward + " " + CoinsAddedText.FormatValue ()).ToUpper ();
        }
        else
        {
			Debug.Log ("noOfRulesNotFollowed " + RALVENIXGameConstants.noOfRulesNotFollowed);
			RALVENIXGameConstants.SelectedInstructorMood = "Stern";
			coinsRewardText.color = redCoinsColor;
            coinsRewardText.text = (reward + " " + CoinsLostText.FormatValue ()).ToUpper ();
        }
        if (rewardText)
            rewardText.text = reason.ToUpper();

        if (rewardPenaltyNotification != null)
        {
            rewardPenaltyNotification.SetActive(true);
        }

		rewardPenaltyNotification.GetComponentInChildren<LoadInstructorImage>().SetProperInstructorMood();

        Invoke("HideReward", 1.5f);
    }

    void HideReward()
    {
        rewardPenaltyNotification.SetActive(false);
        CancelInvoke("HideReward");
    }
	public GameObject blinkersNotificationPanel {
		get {
			if (RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND) {
				return leftBlinkersNotification;
			} else {
				return rightBlinkersNotification;
			}
		}
	}

    public void ShowBlinkersNotification()
    {
		blinkersNotificationPanel.GetComponentInChildren<LoadInstructorImage>().SetProperInstructorMood();
		blinkersNotificationPanel.SetActive (true);
        Invoke("HideBlinkersNotification", 5);
    }
    void HideBlinkersNotification()
    {
		blinkersNotificationPanel.SetActive(false);
    }

    public void ToggleUpperDipper()
	{
        GamePlayManager.gameManager.myCar.ToggleUpperDipper();
    }

    public void UpdateHeadlightButton(int state)
    {
        if (state == 0)
        {
            headlightButtonImage.sprite = headlightUpper;
            Camera.main.GetComponent<CarCameras>().headlightsOn = true;

        }
        else if(state == 1)
        {
            Camera.main.GetComponent<CarCameras>().headlightsOn = true;
            headlightButtonImage.sprite = headlightDipper;
        }
        else if(state == 2)
        {
            Camera.main.GetComponent<CarCameras>().headlightsOn = false;
            headlightButtonImage.sprite = headlightOff;
            
        }
    }

    public void BlinkHeadlightsButton()
    {
        headlightButtonImage.GetComponent<Animator>().enabled = true;
        Invoke("StopHeadlightBlink",4.0f);
    }

    void StopHeadlightBlink()
    {
        headlightButtonImage.GetComponent<Animator>().enabled = false;
        headlightButtonImage.color = Color.white; 
    }

    public void WinLevel()
    {
        ui.HideGoodText();
        GameData.levelWon = true;
        GamePlayManager.gameManager.currentGameState=GamePlayManager.AllGameStates.GAMEWIN;
        GamePlayManager.levelEnd = true;
    }
    public void InGameTutorialPanel()
    {
        if(ui)
        ui.ShowNotificationPanel(SeatBeltIndicatorText.FormatValue(), true);

        RALVENIXFirebaseHelper.LogFireBaseEvent("first_time_tutorial_screen");
    }


}
