using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the objects a test's scene would hold.
static class Scene
{
	public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	// The store helper that the first scene keeps for the whole run, with the twelve packs the ad helper reads
	// (pack 11 removes the ads).
	public static G2WIAPHelper Store()
	{
		var store = Make("IAP").AddComponent<G2WIAPHelper>();
		store.Store_IAPPacks = Enumerable.Range(0, 12).Select(i => new IAPPack { IAPName = "PACK" + i, OnPurchase = new IntEvent(), OnUnlock = new UnityEngine.Events.UnityEvent() }).ToList();
		return store;
	}

	// The analytics helper sends an event left open at the end of a frame, so a frame is stepped to send what an
	// earlier test left before the recorded events are forgotten.
	public static void ForgetAnalytics()
	{
		EngineHost.Step();
		FirebaseAnalytics.Events.Clear();
	}

	// The Loading scene's screen, built each time that scene loads.
	public static void Loading()
	{
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Loading") Make("Loading").AddComponent<LoadingTips>(); };
	}

	// The player's car: a body and a collider tagged "Car", as the rule triggers meet it.
	public static Collider Car(string tag = "Car")
	{
		GameObject car = Make("Car", null, tag);
		car.AddComponent<Rigidbody>();
		return car.AddComponent<BoxCollider>();
	}
}
