using UnityEngine;

public class tempCar : MonoBehaviour {

	private void Start () {
	
		// Removes this object five seconds after it starts.
		Destroy(gameObject, 5);
	}
	
	// Update is called once per frame
	void Update() {
	
	}
}
