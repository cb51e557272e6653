// The host's side of the engine stand-in (not a Unity class): steps frames, runs messages, coroutines, invokes,
// scene loads and deferred destroys, and resets the whole engine state between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object target, float at)> pendingDestroys = new List<(Object, float)>();
		static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static int building;

		// Every error a message, coroutine or invoke threw; the engine logs them and goes on, as Unity does.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		// Every URL Application.OpenURL was asked to open.
		public static readonly List<string> OpenedUrls = new List<string>();
		// The scenes in build order, for loads by index.
		public static List<string> BuildScenes = new List<string>();
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Empties the engine: objects, scenes, time, input, prefs (read again from the given folder, or a fresh one).
		public static void Reset(string persistentDataPath = null, params string[] buildScenes)
		{
			building = 0;
			// What the last run left behind is torn down as on quit (OnDisable, OnDestroy), so it lets go of the
			// events it joined, and reads as destroyed to statics that still hold it.
			foreach (GameObject go in gameObjects.ToList())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			gameObjects.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			pendingAwake.Clear();
			assets.Clear();
			Exceptions.Clear();
			OpenedUrls.Clear();
			BuildScenes = buildScenes.ToList();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			SystemInfo.Reset();
			Application.Reset();
			Application.persistentDataPath = persistentDataPath ?? Directory.CreateTempSubdirectory("engine").FullName;
			PlayerPrefs.Reset();
			SceneManager.Reset(buildScenes.Length > 0 ? buildScenes[0] : "Main");
			Random.InitState(0);
		}

		// The player leaves the app: every object hears OnApplicationQuit and the prefs are saved, as Unity does on quit.
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Live()) Messages.Send(mb, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static void RegisterAsset(string path, Object asset) { assets[path] = asset; }
		internal static Object Asset(string path) { return assets.TryGetValue(path, out Object a) ? a : null; }

		// Runs build with Awake and OnEnable held back until it ends, as a scene's objects are all made before they wake.
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally
			{
				if (--building == 0)
				{
					List<Behaviour> woken = pendingAwake.ToList();
					pendingAwake.Clear();
					foreach (Behaviour b in woken)
						if (!b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
				}
			}
		}

		// One frame of the given length (scaled by Time.timeScale for game time).
		public static void Step(float deltaTime = 1f / 30f)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			SceneManager.ProcessPending();
			StartPending();
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");
			RunInvokes();
			RunCoroutines(false);
			Each("LateUpdate");
			Application.RaiseBeforeRender();
			RunCoroutines(true);
			RunDestroys();
		}

		// Steps frames of the given length until that much unscaled time has passed.
		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in gameObjects.ToList())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
			return list;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.isActiveAndEnabled && mb.started) Messages.Send(mb, message, null);
		}

		static void StartPending()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> waiting = Live().Where(mb => !mb.started).ToList();
				if (waiting.Count == 0) return;
				foreach (MonoBehaviour mb in waiting)
					if (mb.isActiveAndEnabled && !mb.started)
					{
						mb.started = true;
						Messages.Send(mb, "Start", null);
					}
			}
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Send(b, "Awake", null);
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && !b.onEnableCalled)
			{
				b.onEnableCalled = true;
				Messages.Send(b, "OnEnable", null);
			}
		}

		static void Sleep(Behaviour b)
		{
			if (!b.onEnableCalled) return;
			b.onEnableCalled = false;
			Messages.Send(b, "OnDisable", null);
		}

		internal static void ComponentAdded(Component c)
		{
			if (!(c is Behaviour b) || !c.gameObject.activeInHierarchy) return;
			if (building > 0) pendingAwake.Add(b);
			else Wake(b);
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (enabled) { if (building > 0) pendingAwake.Add(b); else Wake(b); }
			else Sleep(b);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			var behaviours = new List<Behaviour>();
			Gather(go, behaviours);
			foreach (Behaviour b in behaviours)
			{
				if (b.destroyed) continue;
				if (active) { if (building > 0) pendingAwake.Add(b); else Wake(b); }
				else
				{
					Sleep(b);
					StopCoroutines(b, c => true);
					invokes.RemoveAll(i => i.owner == b);
				}
			}
		}

		static void Gather(GameObject go, List<Behaviour> found)
		{
			found.AddRange(go.components.OfType<Behaviour>());
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) Gather(child.gameObject, found);
		}

		// Destroy

		internal static void ScheduleDestroy(Object o, float delay) { pendingDestroys.Add((o, Time.time + delay)); }

		static void RunDestroys()
		{
			foreach (var p in pendingDestroys.Where(p => p.at <= Time.time + 1e-6f).ToList())
			{
				pendingDestroys.Remove(p);
				if (p.target) DestroyNow(p.target);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				bool wasActive = go.activeInHierarchy;
				foreach (Component c in go.components.ToList())
				{
					if (c is Behaviour b && wasActive) Sleep(b);
					if (c is MonoBehaviour mb && mb.awoken) Messages.Send(mb, "OnDestroy", null);
					Forget(c);
				}
				go.transform.SetParentSilently(null);
				go.destroyed = true;
				gameObjects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Transform) throw new InvalidOperationException("Can't destroy Transform component.");
				if (c is Behaviour b && c.gameObject.activeInHierarchy) Sleep(b);
				if (c is MonoBehaviour mb && mb.awoken) Messages.Send(mb, "OnDestroy", null);
				c.gameObject.components.Remove(c);
				Forget(c);
			}
			else o.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, x => true);
				invokes.RemoveAll(i => i.owner == mb);
			}
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner, routine, methodName);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(Behaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToList())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && (c.waiting is WaitForEndOfFrame) == endOfFrame && c.Ready())
					Advance(c);
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Report(e);
					moved = false;
					c.stack.Clear();
				}
				if (!moved)
				{
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.done = true;
						coroutines.Remove(c);
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
				c.Wait(y);
				return;
			}
		}

		// Invokes

		internal sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.OrderBy(i => i.at).ToList())
			{
				if (i.at > Time.time + 1e-6f || !invokes.Contains(i) || !i.owner) continue;
				if (i.repeat > 0) i.at += i.repeat;
				else invokes.Remove(i);
				Messages.Invoke(i.owner, i.method, null, false);
			}
		}

		// Scenes

		internal static void MoveToScene(GameObject go, int handle)
		{
			go.sceneHandle = handle;
			foreach (Transform child in go.transform.children) MoveToScene(child.gameObject, handle);
		}

		// Destroys every root object of the scene (all scenes when the handle is 0) that was not kept on load.
		internal static void DestroyScene(int handle)
		{
			foreach (GameObject go in gameObjects.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && (handle == 0 || go.sceneHandle == handle))
					DestroyNow(go);
			pendingDestroys.RemoveAll(p => !p.target);
		}
	}
}
