// The start: plays the host's part for the game's first scene (Intro) and the instructor choice, and prints the log.
// Usage: dotnet run --project example [-- folder]   (the folder holds the saved prefs; run it twice to see them kept)
using System;
using System.Collections.Generic;
using System.IO;
using GameFramework.GameStructure;
using GameFramework.UI.Dialogs.Components;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static InstructorSelect instructors;

	static void Main(string[] args)
	{
		string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "driving-school-example");
		EngineHost.Reset(folder, "Intro", "InstructorScene", "Menu");
		// The device has no network: the first run's coins come from the start's offline rules.
		Application.internetReachability = NetworkReachability.NotReachable;
		SceneManager.sceneLoaded += OnSceneLoaded;
		Console.WriteLine("== Intro scene (prefs in " + folder + ")");

		Intro intro = null;
		DialogInstance consent = null;
		EngineHost.Build(() =>
		{
			Make("Main Camera", "MainCamera").AddComponent<Camera>();
			GameObject game = Make("GameManager");
			game.AddComponent<GameManager>().BackGroundAudioSource = game.AddComponent<AudioSource>();
			Make("AudioManager").AddComponent<AudioManager>().BGAudio = new[] { new AudioClip(), new AudioClip() };
			Make("MainController").AddComponent<MainController>();
			Make("DateMaster").AddComponent<DateMaster>();
			Make("RALVENIXAdHelper").AddComponent<RALVENIXAdHelper>();
			Make("ScreenResManager").AddComponent<ScreenResManager>();
			Make("DeviceSize").AddComponent<DeviceSize>();
			// The store helper's packs from Resources/IAPConfig.json, as the editor fills its inspector lists.
			G2WIAPHelper store = Make("G2WIAPHelper").AddComponent<G2WIAPHelper>();
			store.IAPConfig = Resources.Load<TextAsset>("IAPConfig");
			store.Store_IAPPacks = new List<IAPPack>();
			store.Category_IAPPacks = new List<IAPCategoryPack>();
			store.LoadIAPConfigFile();
			store.LoadIAPData();
			// The car catalogue's holder, with its per-category slots filled as the inspector holds them.
			CarDynamicData cars = Make("CarDynamicData").AddComponent<CarDynamicData>();
			for (int i = 0; i < cars.SortedCategoryCars.Length; i++) cars.SortedCategoryCars[i] = new _SortedCarsPerCategory();
			GameObject popup = Make("G2WGDPRPopup");
			GameObject dialog = Make("Dialog", popup);
			consent = dialog.AddComponent<DialogInstance>();
			dialog.SetActive(false);
			popup.AddComponent<ShowG2WGDPRPopup>()._popup = consent;
			GameObject canvas = Make("Canvas");
			GameObject exitPanel = Make("ExitGamePanel", canvas);
			exitPanel.SetActive(false);
			intro = canvas.AddComponent<Intro>();
			intro.exitGamePanel = exitPanel;
		});
		EngineHost.Run(1f);

		Console.WriteLine("== The player taps to continue");
		intro.TapToContinue();
		EngineHost.Step();
		if (consent.IsShown)
		{
			Console.WriteLine("== The consent popup is shown; the player accepts it");
			consent.DoneOk();
		}
		EngineHost.Run(2f);
		if (instructors)
		{
			Console.WriteLine("== The player taps the first instructor");
			instructors.SelectInstructorGroup(0);
			EngineHost.Run(1f);
		}
		EngineHost.Quit();

		Console.WriteLine("== Session " + RALVENIXGameConstants.SessionCounter + ", coins " + ScoreManager.GetCoinBalance()
			+ ", blueprints " + ScoreManager.GetBluePrintsBalance() + ", keys " + ScoreManager.GetKeysBalance()
			+ ", scene " + SceneManager.GetActiveScene().name + ", errors " + EngineHost.Exceptions.Count);
	}

	// The next scene's objects: its camera, and InstructorScene's instructor buttons; the managers of the first scene
	// are kept across the load.
	static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		Console.WriteLine("== " + scene.name + " scene loaded");
		EngineHost.Build(() =>
		{
			Make("Main Camera", "MainCamera").AddComponent<Camera>();
			if (scene.name == "InstructorScene") instructors = Make("Instructors").AddComponent<InstructorSelect>();
		});
	}

	static GameObject Make(string name, string tag = "Untagged")
	{
		return new GameObject(name) { tag = tag };
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
