using UnityEngine;

/// <summary>
/// Switches the traffic spawner's MaxDistance with key W to 180 and key S to 80.
/// </summary>
public class DynamicRange : MonoBehaviour {
    public TSTrafficSpawner tst;
	// Use this for initialization
	void Start () {
        tst = GetComponent<TSTrafficSpawner>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.W)) {
            tst.MaxDistance = 180;
        }
        if (Input.GetKeyDown(KeyCode.S)) {
            tst.MaxDistance = 80;
        }
	}
}
