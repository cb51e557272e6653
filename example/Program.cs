// The start: plays the host's part for the game's first scene (Intro) and prints the log.
// Usage: dotnet run --project example [-- folder]   (the folder holds the saved prefs; run it twice to see them kept)
using System;
using System.IO;
using GameFramework.GameStructure;
using GameFramework.UI.Dialogs.Components;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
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
			Make("G2WIAPHelper").AddComponent<G2WIAPHelper>();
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
		EngineHost.Quit();

		Console.WriteLine("== Session " + RALVENIXGameConstants.SessionCounter + ", coins " + ScoreManager.GetCoinBalance()
			+ ", blueprints " + ScoreManager.GetBluePrintsBalance() + ", keys " + ScoreManager.GetKeysBalance()
			+ ", scene " + SceneManager.GetActiveScene().name + ", errors " + EngineHost.Exceptions.Count);
	}

	// The next scene's objects: its camera; the managers of the first scene are kept across the load.
	static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		Console.WriteLine("== " + scene.name + " scene loaded");
		EngineHost.Build(() => Make("Main Camera", "MainCamera").AddComponent<Camera>());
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
