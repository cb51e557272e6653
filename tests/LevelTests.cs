/*
 * Plays levels through the gameplay and HUD code. Level picks a chapter's world and a level number
 * on a fresh GameManager, builds a LevelScene on it and runs one frame. Tests then call
 * UIManager's handlers, send collisions and triggers by message as the physics would, and read the
 * HUD, the saved balances and the logged analytics events. Hit and PauseWindow build pieces that
 * several tests share. The constructor resets the engine and the run state, with the rewarded
 * video unavailable, so a test that wants a revive turns it on itself.
 */
using System;
using System.Linq;
using Firebase.Analytics;
using GameFramework.GameStructure;
using GameFramework.Localisation.ObjectModel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	public LevelTests()
	{
		EngineHost.Reset();
		RALVENIXGameConstants.currentStarCount = 0;
		RALVENIXGameConstants.isWatchReviveVideo = false;
		IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(false);
	}

	// The level with this number (of the academy unless another chapter is given): its scene built and one frame run.
	static LevelScene Level(int number, Action<LevelScene> more = null, GameMode chapter = GameMode.Academy)
	{
		// GameManager is built alone first, so its world and level can be chosen before the
		// level's objects wake; LevelScene.Build then keeps this one.
		EngineHost.Build(() => Scene.Make("GameManager").AddComponent<GameManager>());
		// The chapter's world is chosen by its GameMode value plus one.
		GameManager.Instance.Worlds.SetSelected((int)chapter + 1);
		GameManager.Instance.Levels = GameManager.Instance.Worlds.Selected.Levels;
		GameManager.Instance.Levels.SetSelected(number);
		LevelScene s = LevelScene.Build(more);
		EngineHost.Step();
		return s;
	}

	// A thing with this tag hits the car (collider two levels down, as trains have it); the damage lockouts then pass.
	static GameObject Hit(LevelScene s, string tag)
	{
		GameObject other = Scene.Make(tag);
		// Only the collider, two levels down, carries the tag; its parents are untagged objects.
		GameObject collider = Scene.Make("Collider", Scene.Make("Body", other), tag);
		// The hit is sent as a message, reaching the car's components the way a physics callback
		// would.
		s.CarObject.SendMessage("OnCollisionEnter", new Collision(collider.AddComponent<BoxCollider>()));
		EngineHost.Run(1.1f);
		// A pedestrian hit deactivates the collider itself, so the collider is what a test checks.
		return tag == "Pedestrian" ? collider : other;
	}

	static DA2PauseWindow PauseWindow(LevelScene s)
	{
		GameObject go = Scene.Make("PauseWindow", s.Hud);
		var w = go.AddComponent<DA2PauseWindow>();
		w.ControlPanel = Scene.Make("Controls", go);
		w.SoundPanel = Scene.Make("Sounds", go);
		w.PauseMessage = Scene.Make("Message", go);
		w.RestartButton = Scene.Make("Restart", go);
		return w;
	}

	[Fact]
	public void TheHudFollowsTheSettingsAndCarriesTheDriversInputsToTheCar()
	{
		// With left-hand driving, the steering wheel and manual gears, the HUD shows the left
		// panel with its manual button and wheel, and the right panel stays hidden.
		RALVENIXGameConstants.CurrentDrivingType = DrivingType.LEFTHAND;
		RALVENIXGameConstants.CurrentControlType = ControlType.STEERING;
		RALVENIXGameConstants.IsManualTransmission = true;
		RealisticEngineSound sound = null;
		DrivingButtons gas = null, horn = null;
		LevelScene s = Level(1, l =>
		{
			// A gas pedal without its blink Animator, and a button that is neither pedal.
			gas = Scene.Make("GasPedal", l.Hud).AddComponent<Image>().gameObject.AddComponent<DrivingButtons>();
			gas.isAcce = true;
			horn = Scene.Make("HornButton", l.Hud).AddComponent<DrivingButtons>();
			GameObject engine = Scene.Make("EngineSound", l.CarObject);
			engine.AddComponent<AudioSource>();
			sound = engine.AddComponent<RealisticEngineSound>();
			engine.AddComponent<Mobile_RPMFromRCK>();
			engine.AddComponent<ControlEngineVolume>();
		});
		UIManager ui = s.UI;
		Assert.True(ui.LHPanel.activeSelf && !ui.RHPanel.activeSelf && ui.LeftManualButton.activeSelf && ui.LeftSteering.gameObject.activeSelf);
		Assert.Equal(0.5f, sound.GetComponent<AudioSource>().volume);

		// Each handler that a player's tap reaches is called once in a row, and one frame runs
		// before the checks.
		ui.ShowStartButton();
		ui.engineButton.onClick.AddListener(ui.StartEngine);
		ui.engineButton.onClick.Invoke();
		ui.SeatBelt();
		ui.Accelerator(1);
		ui.Turn(0.3f);
		ui.SwitchGear();
		ui.ToggleHeadlights();
		ui.Honk();
		ui.BackCam();
		s.Car.speed = 40;
		s.Car.motorRPM = 1000;
		// A speed of 40.4 shows as 40, and both gauges read 250 degrees about z for speed 40 and
		// 1000 RPM.
		ui.UpdateSpeed(40.4f);
		EngineHost.Step();

		Assert.True(ui.onScreenUIPanel.activeSelf && ui.rewardPenaltyNotification.activeSelf && !ui.engineButton.interactable);
		Assert.Equal(40, ScoreManager.GetCoinBalance());
		Assert.Equal("+20 COINS ADDED SEAT BELT ON", ui.coinsRewardText.text + " " + ui.rewardText.text);
		Assert.True(s.Car.accelForward == 0.5f && s.Car.steer == 0.3f && s.Car.headlightsOn);
		Assert.True(s.Car.reverseGearActive && ui.LHgearReverse.activeSelf && !ui.LHgearOn.activeSelf);
		// The honk plays as a one-shot on the car's own AudioSource.
		Assert.Contains(AudioManager.instance.honkAudio, s.CarObject.GetComponent<AudioSource>().oneShots);
		Assert.True(s.CarCameras.backView);
		Assert.Equal("40", ui.speedText.text);
		Assert.Equal(250, s.Cars.speedometer.localEulerAngles.z, 0.5);
		Assert.Equal(250, s.Cars.tacometer.localEulerAngles.z, 0.5);
		Assert.True(sound.engineCurrentRPM == 1000 && sound.carCurrentSpeed == 40 && sound.gasPedalPressing);

		// Pressed outside the tutorial, the pedal turns opaque and the other button just reads pressed.
		PlayerPrefs.SetInt("First Time", 0);
		// The pedal is made faint first, so its turning white can be seen.
		gas.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
		gas.isDown();
		horn.isDown();
		Assert.True(gas.GetComponent<Image>().color == Color.white && gas.isPressed && horn.isPressed);

		ui.ToggleHeadlights();
		ui.NormalCam();
		// Two notices in a row: after 4.1 s the text reads the second one in upper case, and 5 s
		// later the panel is gone.
		ui.ShowNotificationPanel("first", true);
		ui.ShowNotificationPanel("second");
		EngineHost.Run(4.1f);
		Assert.False(s.Car.headlightsOn || s.CarCameras.backView || ui.rewardPenaltyNotification.activeSelf);
		Assert.Equal("SECOND", ui.notificationTextCenter.text);
		EngineHost.Run(5f);
		Assert.False(ui.notificationPanel.activeSelf);
	}

	[Fact]
	public void HitsCostDamageAsCountedAndAPedestrianEndsTheRunInGameOver()
	{
		// In level 3, the first ai hit leaves the damage count at 3 and the second brings it to 2.
		// That fills the bar to two thirds and brings up the stern instructor's warning.
		LevelScene s = Level(3);

		Hit(s, "ai");
		Assert.Equal(3, s.Manager.currentDamage);
		Hit(s, "ai");

		Assert.Equal(2, s.Manager.currentDamage);
		Assert.Equal(2f / 3, s.UI.DamageFill.fillAmount, 3);
		Assert.Equal("CAREFUL! YOU’LL RUIN THE VEHICLE.", s.UI.notificationTextCenter.text);
		Assert.Same(s.SternFace, s.UI.notificationPanel.GetComponentInChildren<Image>().sprite);

		// A pedestrian hit ends the run: the pedestrian's collider is hidden and GameOver loads as
		// a loss.
		GameObject pedestrian = Hit(s, "Pedestrian");
		Assert.False(pedestrian.activeSelf);
		Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
		Assert.False(RALVENIXGameConstants.Level_win_lose);
	}

	[Fact]
	public void PauseHidesTheHudShowsItsPanelsResumeBringsTheHudBackAndRestartEndsTheLevel()
	{
		// The ad helper exists and a banner load is raised before the level is built, so pausing
		// and resuming show in the banner calls.
		Scene.Make("Ads").AddComponent<RALVENIXAdHelper>();
		Scene.Store();
		MoPubManager.RaiseAdLoaded(RALVENIXGameConstants.mopubBannerPhoneID, 50);
		DA2PauseWindow pause = null;
		// The third Extreme level (36th in all), started from its tile.
		RALVENIXGameConstants.gameMode = GameMode.Extreme;
		RALVENIXGameConstants.LevelSceneToLoad = "Level_36";
		Scene.Loading();
		// Level 36 of Extreme, which its end event later reports as level 3 of the chapter.
		LevelScene s = Level(36, l => pause = PauseWindow(l), GameMode.Extreme);
		s.UI.ShowStartButton();

		s.UI._Pause();
		// Pause stops time, shows the dialog with its message and hides the HUD controls; the last
		// banner call ends in False.
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.DialogInstance.IsShown && pause.PauseMessage.activeSelf && !s.UI.onScreenUIPanel.activeSelf);
		Assert.EndsWith("False", MoPubAndroid.Calls.Last());
		// Controls and Sounds each show their own panel and hide the other.
		pause.Controls();
		Assert.True(pause.ControlPanel.activeSelf && !pause.PauseMessage.activeSelf);
		pause.Sounds();
		Assert.True(pause.SoundPanel.activeSelf && !pause.ControlPanel.activeSelf);

		// Resume restarts time, closes the dialog and brings the HUD back, and the last ShowBanner
		// call ends in True.
		pause.Resume();
		Assert.Equal(1, Time.timeScale);
		Assert.True(!pause.DialogInstance.IsShown && s.UI.onScreenUIPanel.activeSelf);
		Assert.EndsWith("True", MoPubAndroid.Calls.Last(c => c.StartsWith("ShowBanner")));

		s.UI._Pause();
		// Restarting from pause logs the level's end with this reason and chapter, then reloads
		// Level_36.
		pause.Restart();
		EngineHost.Run(0.1f);
		LoggedEvent end = FirebaseAnalytics.Events.Last(e => e.Name == "end_level");
		Assert.Equal("abandoned_pause_restart", end["end_reason"]);
		Assert.Equal<object>("extreme", end["chapter_name"]);
		Assert.Equal<object>(3L, end["current_level_played"]);
		Assert.Equal("Level_36", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ANotificationZoneShowsItsMessageWithTheChosenInstructorsHappyFace()
	{
		LevelScene s = Level(1);
		var happy = new Sprite();
		// The added group's instructor has its own Happy sprite. Group 1 is selected with the
		// Stern mood, yet the zone's notice shows the Happy face, with its text in upper case.
		s.Instructors._InstructorGroups.Add(new InstructorGroup { _Instructors = { new Instructor { Happy = happy, Stern = new Sprite() } } });
		RALVENIXGameConstants.SelectedInstructorGroup = 1;
		RALVENIXGameConstants.SelectedInstructorMood = "Stern";
		GameObject zone = Scene.Make("Zone");
		zone.AddComponent<NotificationCollider>().message = new LocalisableText(false, "Keep to the left lane");

		zone.SendMessage("OnTriggerEnter", s.CarCollider);

		Assert.Equal("KEEP TO THE LEFT LANE", s.UI.notificationTextCenter.text);
		Assert.Same(happy, s.UI.notificationPanel.GetComponentInChildren<Image>().sprite);
	}

	[Fact]
	public void TheWorldAroundTheCarFollowsItAndTheLevel()
	{
		// Open world, with pindex saved as 1. Everything is built in the level's own build, with
		// the car at (10, 2, 30) and the camera at (50, 0, 0).
		RALVENIXGameConstants.gameMode = GameMode.Open_World;
		PlayerPrefs.SetInt("pindex", 1);
		WeatherParticles rain = null;
		pedestrianNew walker = null;
		AssignTrafficToCamera traffic = null;
		TowardsCam sign = null;
		freeDriveRoadsignsDisable signs = null;
		SeamlessLevelManager cityIn = null, cityOut = null;
		ParticleSpawner effects = null;
		tempCar temp = null;
		DynamicRange range = null;
		ColorChanger colours = null;
		UnityEngine.EventSystems.EventSystem events = null;
		DisableObject hidden = null;
		LevelScene s = Level(4, l =>
		{
			Scene.Make("Canvas").transform.localScale = new Vector3(2, 2, 2);
			events = Add<dpi>("EventSystem").gameObject.AddComponent<UnityEngine.EventSystems.EventSystem>();
			range = Add<TSTrafficSpawner>("Spawner").gameObject.AddComponent<DynamicRange>();
			colours = Add<ColorChanger>("Colours");
			colours.myMaterial = new Material();
			colours.myColors = new[] { Color.red, Color.blue };
			hidden = Add<DisableObject>("Hidden");
			l.CarObject.transform.position = new Vector3(10, 2, 30);
			l.Camera.transform.position = new Vector3(50, 0, 0);
			rain = Add<WeatherParticles>("Weather");
			rain.myParticles = new[] { rain.gameObject.AddComponent<ParticleEmitter>() };
			walker = Add<pedestrianNew>("Pedestrian");
			walker.gameObject.AddComponent<Rigidbody>();
			walker.waypoints = new[] { Scene.Make("0").transform, Scene.Make("1").transform };
			walker.waypoints[0].position = new Vector3(0, 0, 10);
			walker.waypoints[1].position = new Vector3(10, 0, 0);
			traffic = Add<AssignTrafficToCamera>("Traffic");
			Add<CullingOffTrigger>("Culling");
			sign = Add<TowardsCam>("Sign");
			signs = Add<freeDriveRoadsignsDisable>("RoadSigns");
			(cityIn = Add<SeamlessLevelManager>("CityIn")).createCity = true;
			cityIn.createRoadSigns = true;
			(cityOut = Add<SeamlessLevelManager>("CityOut")).destroyCity = true;
			cityOut.destroyRoadSigns = true;
			(effects = Add<ParticleSpawner>("Effects"))._particleSystems = new[] { Scene.Make("Rain"), Scene.Make("Snow") };
			temp = Add<tempCar>("TempCar");
		});

		// The weather sits 0.4 below the car, and a trigger tagged Stop turns its emitter off.
		Assert.Equal(new Vector3(10, 1.6f, 30), rain.transform.position);
		rain.SendMessage("OnTriggerEnter", Scene.Make("Tunnel", null, "Stop").AddComponent<BoxCollider>());
		Assert.False(rain.myParticles[0].emit);
		// The walker faces its first waypoint, ahead along z. After touching a trigger tagged way,
		// it turns toward the second waypoint, along x, and pushes its body.
		Assert.True(Vector3.Dot(walker.transform.forward, Vector3.forward) > 0.9f);
		walker.SendMessage("OnTriggerEnter", Scene.Make("1", null, "way").AddComponent<BoxCollider>());
		EngineHost.Run(3f);
		Assert.True(Vector3.Dot(walker.transform.forward, Vector3.right) > 0.9f && walker.rb.forces.Count > 0);
		// Traffic is parented to the camera, and the culling trigger switches occlusion culling
		// off.
		Assert.Same(s.Camera.transform, traffic.transform.parent);
		GameObject.Find("Culling").SendMessage("OnTriggerEnter", s.CarCollider);
		Assert.False(s.Camera.useOcclusionCulling);
		// The sign at the origin faces along x, toward the camera, and the road signs are hidden
		// in this mode.
		Assert.True(Vector3.Dot(sign.transform.forward, Vector3.right) > 0.99f);
		Assert.False(signs.gameObject.activeSelf);
		// Entering CityIn loads the cityday and roadsigns scenes within one frame; CityOut unloads
		// both within 2.1 s.
		cityIn.SendMessage("OnTriggerEnter", s.CarCollider);
		EngineHost.Step();
		Assert.True(SceneManager.GetSceneByName("cityday").isLoaded && SceneManager.GetSceneByName("roadsigns").isLoaded);
		cityOut.SendMessage("OnTriggerEnter", s.CarCollider);
		EngineHost.Run(2.1f);
		Assert.False(SceneManager.GetSceneByName("cityday").isLoaded || SceneManager.GetSceneByName("roadsigns").isLoaded);
		// With pindex 1, the spawner makes Snow and saves pindex as 0. The temp car object is
		// destroyed, and the dpi component sets the drag threshold to 17.
		Assert.True(effects.spawnedParticle.name.StartsWith("Snow") && PlayerPrefs.GetInt("pindex") == 0);
		Assert.False(temp);
		Assert.Equal(17, events.pixelDragThreshold);
		// With W held and four touches, one frame later the spawner range's MaxDistance is 180,
		// and the colour changer has already applied its first colour.
		Input.PressKey(KeyCode.W);
		Input.touchCount = 4;
		EngineHost.Step();
		Assert.Equal(180, range.tst.MaxDistance);
		Assert.Equal(Color.red, colours.myMaterial.color);
		hidden.DisableThisObject();
		Assert.False(hidden.gameObject.activeSelf);
	}

	static T Add<T>(string name) where T : Component
	{
		return Scene.Make(name).AddComponent<T>();
	}

	[Fact]
	public void DrivingOffUnbeltedIsFinedOnceAfterTheFirstLevelAndOnlyWarnedOnIt()
	{
		// In level 2, two presses without a seat belt are fined only once. After a reset, level 1
		// only warns and charges nothing.
		UIManager ui = Level(2).UI;
		ui.Accelerator(1);
		ui.Accelerator(1);
		Assert.Equal(-RALVENIXGameConstants.PutSeatBeltCoinsPenalty, ScoreManager.GetCoinBalance());
		Assert.StartsWith("-", ui.coinsRewardText.text);
		EngineHost.Reset();
		LevelScene s = Level(1);
		s.UI.Accelerator(1);
		Assert.Equal(0, ScoreManager.GetCoinBalance());
		Assert.Equal("PLEASE FASTEN YOUR SEAT BELTS BEFORE DRIVING!", s.UI.notificationTextCenter.text);
	}

	[Fact]
	public void WithReviveOnTheVideoRewardRevivesTheCarAndTheRunGoesOn()
	{
		// With a rewarded video available and an ad helper present, a pedestrian hit opens the
		// revive popup instead of ending the run. Time stops, and the 5 s counter reads 4.
		IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(true);
		Scene.Make("Ads").AddComponent<RALVENIXAdHelper>();
		RevivePopUp popup = null;
		LevelScene s = Level(3, l =>
		{
			PauseWindow(l);
			popup = l.UI.revivePanel.AddComponent<RevivePopUp>();
			popup.ReviveDuration = 5;
			popup.CounterText = Scene.Make("Counter", l.UI.revivePanel).AddComponent<Text>();
			popup.RingFill = Scene.Make("Ring", l.UI.revivePanel).AddComponent<Image>();
		});
		s.UI.ShowStartButton();

		Hit(s, "Pedestrian");
		Assert.True(s.UI.revivePanel.activeSelf && !s.UI.onScreenUIPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("4", popup.CounterText.text);

		s.UI.WatchAd();
		// The video reports its reward and then its close. Damage goes back to 3, the popup
		// closes, time runs again and the game is back in its INGAME state.
		IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement());
		IronSourceEvents.RaiseRewardedVideoAdClosed();
		EngineHost.Run(1f);

		Assert.Equal(3, s.Manager.currentDamage);
		Assert.True(!s.UI.revivePanel.activeSelf && s.UI.onScreenUIPanel.activeSelf && Time.timeScale == 1);
		Assert.Equal(GamePlayManager.AllGameStates.INGAME, s.Manager.currentGameState);
		Assert.NotEqual("GameOver", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void WithReviveOnAndNoVideoTheRunEndsInGameOverWithTimeRunning()
	{
		// Analytics are cleared first. With no video available, the popup is logged as skipped,
		// GameOver loads and time keeps running.
		Scene.ForgetAnalytics();
		LevelScene s = Level(3);

		Hit(s, "Trains");

		Assert.Equal("skip", FirebaseAnalytics.Events.Last(e => e.Name == "revive_popup_shown")["action"]);
		Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AWinScoresTheDamageLeftUnlocksAndSavesTheNextLevelAndOpensTheLevelEnd()
	{
		// Kept so the saved progress can be reopened after Reset.
		string saved = Application.persistentDataPath;
		// What an earlier level paid.
		RALVENIXGameConstants.RoadsignsCoinsEarned = 60;
		InterimScreen interim = null;
		// Every loaded scene gets an interim screen with a coins text, so the scene that the win
		// loads has one to read.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			interim = Scene.Make("Interim").AddComponent<InterimScreen>();
			interim.CoinsEarnedText = Scene.Make("Coins").AddComponent<Text>();
		};
		// Two hits cost one of the two damage points: half is left, percent2_Star's 50.
		LevelScene s = Level(3, l => l.Manager.maxDamage = 2);
		s.UI.ShowStartButton();
		s.UI.StartEngine();
		s.UI.SeatBelt();
		Hit(s, "ai");
		Hit(s, "ai");

		s.UI.WinLevel();
		EngineHost.Run(0.1f);

		// The win gives two stars. The interim screen shows 40 coins, doubling makes it 80, and
		// the balance is 80.
		Assert.Equal(2, RALVENIXGameConstants.currentStarCount);
		Assert.True(RALVENIXGameConstants.Level_win_lose);
		Assert.Equal("Interim", SceneManager.GetActiveScene().name);
		Assert.Equal("40", interim.CoinsEarnedText.text);
		interim.GiveDoubleCoins();
		Assert.Equal("80", interim.CoinsEarnedText.text);
		Assert.Equal(80, ScoreManager.GetCoinBalance());
		// Reopened on the same saved data, level 4 is unlocked and level 3 keeps its two stars.
		EngineHost.Reset(saved);
		EngineHost.Build(() => Scene.Make("GameManager").AddComponent<GameManager>());
		Assert.True(GameManager.Instance.Levels.GetItem(4).IsUnlocked);
		Assert.Equal(2, GameManager.Instance.Levels.GetItem(3).StarsWon);
	}
}
