// Stand-ins for Time, Input, Screen, SystemInfo, Application and QualitySettings: what the device tells the code, set by the host.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Reset()
		{
			deltaTime = time = unscaledTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
			frameCount = 0;
			timeScale = 1f;
		}

		internal static void Advance(float delta)
		{
			frameCount++;
			deltaTime = delta * timeScale;
			time += deltaTime;
			unscaledTime += delta;
			// Advances by the host's delta, not the wall clock, so waits on real time pass only as
			// frames are stepped.
			realtimeSinceStartup += delta;
			timeSinceLevelLoad += deltaTime;
		}

		internal static void LevelLoaded() { timeSinceLevelLoad = 0; }
	}

	public enum KeyCode { None = 0, Escape = 27, A = 97, F = 102, O = 111, S = 115, W = 119 }

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), pressing = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsDownNext = new HashSet<int>();

		public static Vector3 mousePosition;
		public static int touchCount;

		// The host presses a key or a mouse button: it reads as down for the next frame only.
		public static void PressKey(KeyCode key) { pressing.Add(key); }
		public static void PressMouseButton(int button) { buttonsDownNext.Add(button); }

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		/// <summary>
		/// Always false: no button is ever reported released, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return false; }

		internal static void BeginFrame()
		{
			Move(pressing, pressed);
			Move(buttonsDownNext, buttonsDown);
		}

		static void Move<T>(HashSet<T> next, HashSet<T> now)
		{
			now.Clear();
			now.UnionWith(next);
			next.Clear();
		}

		internal static void Reset()
		{
			pressed.Clear(); pressing.Clear();
			buttonsDown.Clear(); buttonsDownNext.Clear();
			mousePosition = Vector3.zero;
			touchCount = 0;
		}
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static float dpi = 320;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
		internal static void Reset() { width = 1920; height = 1080; dpi = 320; }
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Host Device";
		public static int systemMemorySize = 4096;
		public static int graphicsMemorySize = 1024;
		internal static void Reset() { deviceModel = "Host Device"; systemMemorySize = 4096; graphicsMemorySize = 1024; }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		/// <summary>
		/// Null until the host sets it, and Reset leaves it alone; Unity always supplies a path.
		/// </summary>
		public static string persistentDataPath;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Always Android, whatever machine runs the code.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version = "1.6";
		public static int targetFrameRate = -1;
		// Raised once a frame, after LateUpdate, as before rendering.
		public static event UnityAction onBeforeRender;

		internal static void RaiseBeforeRender()
		{
			if (onBeforeRender != null) onBeforeRender();
		}

		internal static void Reset()
		{
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			version = "1.6";
			targetFrameRate = -1;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
			EngineHost.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			// Only logs; the program keeps running, where a Unity player would close.
			Debug.Log("Application.Quit");
		}

		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
		public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }
		public static void LoadLevelAdditive(int index) { SceneManager.LoadScene(index, LoadSceneMode.Additive); }
		public static AsyncOperation LoadLevelAsync(int index) { return SceneManager.LoadSceneAsync(SceneManager.NameOf(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive); }
	}

	public static class QualitySettings
	{
		static int level;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}
}
