/*
 * A car-tagged collider entering this trigger reports the checkpoint's number, parsed from its
 * object name, to the parent Checkpointer.
 */
using UnityEngine;

public class CheckpointCollision : MonoBehaviour {

	Checkpointer cpr;
	void Start () {
		cpr = transform.GetComponentInParent<Checkpointer> ();
	}

	void OnTriggerEnter(Collider c){
		if (c.gameObject.tag == "Car") {
			// int.Parse throws if the object's name is not an integer string.
			cpr.SetLast (int.Parse(gameObject.name));
			Debug.Log ("boom");
		}
	}
}
