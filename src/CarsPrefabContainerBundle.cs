/*
 * Scene-persistent singleton that holds car prefabs and two flags, lockedBuild and deleteData;
 * later duplicates are destroyed in Awake.
 */
using UnityEngine;

public class CarsPrefabContainerBundle : MonoBehaviour {

	public static CarsPrefabContainerBundle instance;
	public GameObject[] allCars;
	public bool lockedBuild;
	public bool deleteData;

	void Awake()
	{

		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}


	}

	void Start () {
	}
}
