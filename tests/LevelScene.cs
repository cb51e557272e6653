/*
 * Builds the level scene that the level tests run in. BuildCar and BuildHud fill the public fields
 * that tests read and press. Notice gives each notice panel a portrait child that loads from this
 * scene's one InstructorData, so tests can compare the shown face with HappyFace or SternFace by
 * reference.
 */
using System;
using System.Collections.Generic;
using GameFramework.GameStructure;
using GameFramework.Localisation.ObjectModel;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// A level scene as the game's level scenes hold it: GamePlayManager, LevelManager, the HUD (UIManager with the panels,
// buttons and texts its code touches), the player car and the main camera; GameManager and AudioManager when missing.
// All is built in one EngineHost.Build, so fields are set before Awake; `more` adds the level's other objects in it.
class LevelScene
{
	public GamePlayManager Manager;
	public LevelManager Level;
	public UIManager UI;
	public GameObject Hud;
	public GameObject CarObject;
	public VehicleControl Car;
	public Cars Cars;
	public CustomPlayerController Controller;
	public Collider CarCollider;
	public Camera Camera;
	public CarCameras CarCameras;
	/// <summary>
	/// One group holding one instructor whose faces are HappyFace and SternFace; tests may add more
	/// groups.
	/// </summary>
	public InstructorData Instructors;
	public Sprite HappyFace, SternFace;

	public static LevelScene Build(Action<LevelScene> more = null)
	{
		var s = new LevelScene();
		EngineHost.Build(() =>
		{
			// Made only when missing, so a GameManager that the test built first, with its world
			// and level already chosen, is kept.
			if (!GameManager.Instance) Scene.Make("GameManager").AddComponent<GameManager>();
			if (!AudioManager.instance)
			{
				var audio = Scene.Make("AudioManager").AddComponent<AudioManager>();
				audio._audioMaster = new AudioMixer();
				// The clips are named so that played sounds can be told apart in checks.
				audio.honkAudio = new AudioClip { name = "Honk" };
				audio.blipAudio = new AudioClip { name = "Blip" };
			}
			s.Level = Scene.Make("LevelManager").AddComponent<LevelManager>();
			s.Manager = Scene.Make("GamePlayManager").AddComponent<GamePlayManager>();
			// The level's music, which the ad helper turns back on after a video.
			s.Manager.gameObject.AddComponent<AudioSource>();

			s.HappyFace = new Sprite { name = "Happy" };
			s.SternFace = new Sprite { name = "Stern" };
			s.Instructors = ScriptableObject.CreateInstance<InstructorData>();
			s.Instructors._InstructorGroups = new List<InstructorGroup> { new InstructorGroup() };
			s.Instructors._InstructorGroups[0]._Instructors.Add(new Instructor { Happy = s.HappyFace, Stern = s.SternFace });

			GameObject cam = Scene.Make("Main Camera", null, "MainCamera");
			s.Camera = cam.AddComponent<Camera>();
			// CarCameras sits on the main camera, and tests read its backView after BackCam and
			// NormalCam.
			s.CarCameras = cam.AddComponent<CarCameras>();

			// The car is built before the HUD, and `more` runs last so it can reach both.
			s.BuildCar();
			s.BuildHud();
			if (more != null) more(s);
		});
		return s;
	}

	void BuildCar()
	{
		CarObject = Scene.Make("PlayerCar", null, "Car");
		CarObject.AddComponent<Rigidbody>();
		CarCollider = CarObject.AddComponent<BoxCollider>();
		// Rigidbody, collider, control, Cars and controller all sit on one object, so a message
		// sent to the car reaches every one of them.
		Car = CarObject.AddComponent<VehicleControl>();
		Cars = CarObject.AddComponent<Cars>();
		Cars.carName = "Sedan";
		Cars.body = Scene.Make("Body", CarObject).AddComponent<MeshRenderer>();
		Cars.myMaterials = new[] { new Material(), new Material(), new Material(), new Material(), new Material() };
		Cars.myDecalMaterials = new Material[0];
		Cars.ToHide = new GameObject[0];
		Cars.interiorPoint = Scene.Make("InteriorPoint", CarObject).transform;
		Cars.interiorPoint2 = Scene.Make("BonnetPoint", CarObject).transform;
		// The gauges are child transforms whose z rotation the tests read.
		Cars.speedometer = Scene.Make("Speedometer", CarObject).transform;
		Cars.tacometer = Scene.Make("Tacometer", CarObject).transform;
		GameObject skid = Scene.Make("Skidmarks");
		skid.AddComponent<Skidmarks>();
		// The skid-mark object is kept inactive, like the prefabs the cars take it from.
		skid.SetActive(false);
		Cars.SkidMarksPrefab = skid;
		Controller = CarObject.AddComponent<CustomPlayerController>();
	}

	void BuildHud()
	{
		Hud = Scene.Make("HUD");
		UIManager ui = UI = Hud.AddComponent<UIManager>();
		// Every control lives under onScreenUIPanel, so hiding that panel hides the whole control
		// HUD at once.
		ui.onScreenUIPanel = Scene.Make("OnScreenUI", Hud);
		GameObject ctl = ui.onScreenUIPanel;
		ui.LHPanel = Scene.Make("LHPanel", ctl);
		ui.RHPanel = Scene.Make("RHPanel", ctl);
		GameObject lh = ui.LHPanel, rh = ui.RHPanel;
		// Each control exists twice, on the left-hand and on the right-hand panel, so either
		// driving side finds its own set.
		ui.LeftBrakeButton = Make<Button>("BrakeButton", lh);
		ui.RightBrakeButton = Make<Button>("BrakeButton", rh);
		ui.LeftSteering = Make<Steering>("Steering", lh);
		ui.RightSteering = Make<Steering>("Steering", rh);
		ui.LeftSeatBeltButton = Make<Button>("SeatBeltButton", lh).gameObject;
		ui.RightSeatBeltButton = Make<Button>("SeatBeltButton", rh).gameObject;
		ui.leftBlinkersNotification = Notice("BlinkersNotification", lh);
		ui.rightBlinkersNotification = Notice("BlinkersNotification", rh);
		ui.touchButtonsLeft = Scene.Make("TouchButtons", lh);
		ui.touchButtonsRight = Scene.Make("TouchButtons", rh);
		ui.LeftManualButton = Scene.Make("ManualButton", lh);
		ui.RightManualButton = Scene.Make("ManualButton", rh);
		ui.LHgearOn = Scene.Make("GearOn", lh);
		ui.RHgearOn = Scene.Make("GearOn", rh);
		ui.LHgearReverse = Scene.Make("GearReverse", lh);
		ui.RHgearReverse = Scene.Make("GearReverse", rh);
		ui.LeftTiltPanel = Scene.Make("TiltPanel", lh);
		ui.RightTiltPanel = Scene.Make("TiltPanel", rh);
		ui.LeftControlPanel = Scene.Make("ControlPanel", lh);
		ui.RightControlPanel = Scene.Make("ControlPanel", rh);
		(ui.LeftTutorialPanel = Scene.Make("TutorialPanel", lh)).SetActive(false);
		(ui.RightTutorialPanel = Scene.Make("TutorialPanel", rh)).SetActive(false);

		// The centre notice and the reward notice start hidden; the tests read the text children
		// built under them.
		ui.notificationPanel = Notice("NotificationPanel", Hud);
		ui.notificationTextCenter = Make<Text>("NotificationText", ui.notificationPanel);
		(ui.revivePanel = Scene.Make("RevivePanel", Hud)).SetActive(false);
		ui.DamageFill = Make<Image>("DamageFill", ctl);
		ui.FullHealthColor = Color.green;
		ui.NoHealthColor = Color.red;
		ui.speedText = Make<Text>("SpeedText", ctl);
		ui.headlightButtonImage = Make<Image>("HeadlightButton", ctl);
		// The headlight button gets an Animator, but it is disabled.
		ui.headlightButtonImage.gameObject.AddComponent<Animator>().enabled = false;
		ui.headlightOff = new Sprite { name = "HeadlightOff" };
		ui.headlightUpper = new Sprite { name = "HeadlightUpper" };
		ui.headlightDipper = new Sprite { name = "HeadlightDipper" };
		ui.carTypetext = Make<Text>("CarTypeText", ctl);
		ui.engineButton = Make<Button>("EngineButton", ctl);
		ui.engineButton.gameObject.AddComponent<Image>();
		ui.engineStartedSprite = new Sprite { name = "EngineStarted" };
		ui.engineStoppedSprite = new Sprite { name = "EngineStopped" };
		ui.CoinsAddedText = new LocalisableText(false, "coins added");
		ui.CoinsLostText = new LocalisableText(false, "coins lost");
		ui.rewardPenaltyNotification = Notice("RewardPenaltyNotification", Hud);
		ui.rewardText = Make<Text>("RewardText", ui.rewardPenaltyNotification);
		ui.coinsRewardText = Make<Text>("CoinsRewardText", ui.rewardPenaltyNotification);
		ui.greenCoinsColor = Color.green;
		ui.redCoinsColor = Color.red;
	}

	// A notice panel, hidden, with the instructor's portrait in it.
	GameObject Notice(string name, GameObject parent)
	{
		// Each notice panel holds its portrait as a child, so GetComponentInChildren<Image> on the
		// panel finds the instructor's face.
		GameObject panel = Scene.Make(name, parent);
		GameObject face = Scene.Make("Instructor", panel);
		face.AddComponent<Image>();
		face.AddComponent<LoadInstructorImage>()._instructorData = Instructors;
		panel.SetActive(false);
		return panel;
	}

	static T Make<T>(string name, GameObject parent) where T : Component
	{
		// Makes a named child of the parent and adds one component to it.
		return Scene.Make(name, parent).AddComponent<T>();
	}
}
