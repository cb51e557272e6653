/*
 * When a car-tagged collider enters this trigger, it sets collidedWithWrongSide on the linked
 * StopSign.
 */
using UnityEngine;

public class CorrectEntryForStop : MonoBehaviour {

	public StopSign myStop;
	void Start () {
	
	}
	
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Car") {
			myStop.collidedWithWrongSide= true;
		}
	}
}
