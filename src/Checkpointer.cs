/*
 * Turns a scene arrow toward the next checkpoint. Start collects this object's transform and all
 * its descendants into cp, then calls PointAt every 0.05 s.
 */
using UnityEngine;

public class Checkpointer : MonoBehaviour {

	Transform[] cp;
	Vector3 cpPosition;
	int lookAtIndex=0;
	Transform arrow;

	void Start () {
		if (GameObject.Find ("CheckpointArrow")) {
			arrow = GameObject.Find ("CheckpointArrow").transform;
		} else {
			Debug.LogWarning ("No Checkpoint Arrow found.");
		}
		int i = 0;
		// GetComponentsInChildren includes this object itself, so cp[0] is the Checkpointer's own
		// transform.
		foreach(Transform t in GetComponentsInChildren<Transform>()){
			i++;
		}
		cp = new Transform[i];
		i = 0;
		foreach(Transform t in GetComponentsInChildren<Transform>()){
			cp[i] = t;
			i++;
		}

		Debug.Log (cp.Length);
		InvokeRepeating ("PointAt", .05f, .05f);
	}

	void PointAt(){
		if (arrow != null && lookAtIndex < 
			cp.Length) {
			// Before any SetLast call, cpPosition is the zero vector, so the arrow turns toward
			// the world origin.
			Quaternion targetRotation = Quaternion.LookRotation (cpPosition - arrow.position);
			arrow.rotation = Quaternion.Slerp (arrow.rotation, targetRotation, 5 * Time.deltaTime);
		}
	}

	public void SetLast(int last){
		// With four transforms, SetLast(2) targets cp[3] and shows the arrow; SetLast(3) gives
		// index 4 and hides it.
		lookAtIndex = last + 1;
		if (arrow == null)
			return;
		if (lookAtIndex < 
			cp.Length) {
			cpPosition = cp [lookAtIndex].position;
			arrow.gameObject.SetActive (true);
		}else{
			arrow.gameObject.SetActive (false);
		}
	}

}
