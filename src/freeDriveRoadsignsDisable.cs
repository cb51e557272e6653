using UnityEngine;

public class freeDriveRoadsignsDisable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Road signs are only hidden in free mode, and only once at start.
		if(GamePlayManager.gameManager.isFreeMode)
			gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
