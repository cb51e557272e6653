// Stand-in for UnityEngine.SceneManagement: scenes load at the next frame; a single load destroys every object not kept
// on load, an additive load adds to the list; sceneLoaded fires after each load, and the host builds the scene's objects
// in its handler (scenes themselves are not written).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public int handle { get; internal set; }
		public string name { get; internal set; }
		public bool isLoaded { get { int h = handle; return SceneManager.scenes.Any(s => s.handle == h); } }
		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
		public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		internal static readonly List<Scene> scenes = new List<Scene>();
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
		static int nextHandle, activeHandle, buildingHandle;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static int sceneCount { get { return scenes.Count; } }
		public static Scene GetActiveScene() { return ByHandle(activeHandle); }
		public static Scene GetSceneAt(int index) { return scenes[index]; }
		public static Scene GetSceneByName(string name) { return scenes.FirstOrDefault(s => s.name == name); }

		internal static int SceneForNewObjects { get { return buildingHandle != 0 ? buildingHandle : activeHandle; } }
		internal static Scene ByHandle(int handle) { return scenes.FirstOrDefault(s => s.handle == handle); }

		internal static void Reset(string firstScene)
		{
			scenes.Clear();
			pending.Clear();
			// Handles go on counting, as Unity never gives two loads the same handle while the process lives.
			buildingHandle = 0;
			activeHandle = Add(firstScene).handle;
			sceneLoaded = null;
		}

		static Scene Add(string name)
		{
			var scene = new Scene { handle = ++nextHandle, name = name };
			scenes.Add(scene);
			return scene;
		}

		internal static string NameOf(int index) { return index < EngineHost.BuildScenes.Count ? EngineHost.BuildScenes[index] : "Scene" + index; }

		public static void LoadScene(string name) { LoadScene(name, LoadSceneMode.Single); }
		public static void LoadScene(int index) { LoadScene(NameOf(index), LoadSceneMode.Single); }
		public static void LoadScene(int index, LoadSceneMode mode) { LoadScene(NameOf(index), mode); }
		public static void LoadScene(string name, LoadSceneMode mode) { LoadSceneAsync(name, mode); }
		public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(name, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
		{
			Debug.Log("LoadScene " + name + " " + mode);
			var op = new AsyncOperation();
			pending.Add((name, mode, op));
			return op;
		}

		internal static void ProcessPending()
		{
			foreach (var load in pending.ToList())
			{
				if (!load.op.allowSceneActivation) { load.op.progress = 0.9f; continue; }
				pending.Remove(load);
				if (load.mode == LoadSceneMode.Single)
				{
					foreach (Scene s in scenes.ToList()) Unload(s);
					EngineHost.DestroyScene(0);
				}
				Scene scene = Add(load.name);
				if (load.mode == LoadSceneMode.Single)
				{
					activeHandle = scene.handle;
					foreach (GameObject kept in EngineHost.gameObjects.Where(g => g.transform.parent == null)) EngineHost.MoveToScene(kept, scene.handle);
					Time.LevelLoaded();
				}
				buildingHandle = scene.handle;
				// Each handler's objects wake before the next handler runs, so the host's builder, subscribed
				// first, leaves the scene awake for the game's own handlers, as Unity wakes a scene before sceneLoaded.
				try
				{
					if (sceneLoaded != null)
						foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
							EngineHost.Build(() => Call(() => handler(scene, load.mode)));
				}
				finally { buildingHandle = 0; }
				load.op.Finish();
			}
		}

		static void Unload(Scene scene)
		{
			scenes.Remove(scene);
		}

		// A handler's error is logged and the others still run, as the engine does.
		static void Call(Action handler)
		{
			try { handler(); }
			catch (Exception e) { EngineHost.Report(e); }
		}

		public static bool UnloadScene(string name) { return UnloadScene(GetSceneByName(name)); }
		public static bool UnloadScene(Scene scene)
		{
			if (!scene.isLoaded || scenes.Count < 2) return false;
			Unload(scene);
			EngineHost.DestroyScene(scene.handle);
			if (activeHandle == scene.handle) activeHandle = scenes[0].handle;
			return true;
		}
		public static AsyncOperation UnloadSceneAsync(string name) { return UnloadSceneAsync(GetSceneByName(name)); }
		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			if (!UnloadScene(scene)) return null;
			var op = new AsyncOperation();
			op.Finish();
			return op;
		}
	}
}
