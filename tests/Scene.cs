using UnityEngine;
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

	// The player's car: a body and a collider tagged "Car", as the rule triggers meet it.
	public static Collider Car(string tag = "Car")
	{
		GameObject car = Make("Car", null, tag);
		car.AddComponent<Rigidbody>();
		return car.AddComponent<BoxCollider>();
	}
}
