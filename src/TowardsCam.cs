/*
 * Turns this object to face the car camera each frame while staying upright, and hides its first
 * child while a "Car" is inside its trigger.
 */
using UnityEngine;

public class TowardsCam : MonoBehaviour {

	private Transform Target;
	void Awake()
	{
	}

	void Update() 
	{
		
		Vector3 cameraPosition = CarCameras.instance.transform.position;
		Quaternion rotation = Quaternion.LookRotation(cameraPosition - transform.position);
		
		// 500 × deltaTime exceeds 1 for any frame longer than 2 ms, and Slerp clamps t to 1, so
		// the turn nearly always completes within the frame.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 500 * Time.deltaTime); 
		// Zeroing the X angle removes pitch, so the object only turns about its vertical axis and
		// can still roll.
		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
	}

	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.tag == "Car")
		{
			// Assumes at least one child; the exit handler below shows it again.
			transform.GetChild(0).gameObject.SetActive (false);
		}
	}

	void OnTriggerExit(Collider obj)
	{
		if (obj.gameObject.tag == "Car")
		{
			transform.GetChild(0).gameObject.SetActive (true);
		}
	}

}
