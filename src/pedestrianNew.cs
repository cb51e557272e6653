/*
 * Walks a rigidbody toward its current waypoint, turning smoothly toward it on the horizontal
 * plane and pushing forward each physics step. A way-tagged trigger sets the next target.
 */
using System;
using UnityEngine;

public class pedestrianNew : MonoBehaviour {

	public Vector3 teleportPoint;

	public Transform[] waypoints;

	public Rigidbody rb;

	int currentWaypoint = 0;
	GameObject target;
	Vector3 targetDirection;
	Quaternion targetRotation;

	// Use this for initialization
	void Start () {
	
		rb = GetComponent<Rigidbody>();
		
	}
	
	void FixedUpdate() {

		target = waypoints[currentWaypoint].gameObject;
		targetDirection = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z) - transform.position;
		targetRotation = Quaternion.LookRotation(targetDirection, Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2);
		rb.AddForce(transform.forward * 5000 * Time.deltaTime);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "way")
		{
			// Trigger names must be integers, and a non-numeric name throws FormatException. An
			// index at or beyond the waypoint count wraps to 0.
			currentWaypoint = System.Convert.ToInt16(col.gameObject.name);
			if (currentWaypoint >= waypoints.Length)
				currentWaypoint = 0;
		}
	}
}
