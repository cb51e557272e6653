/*
 * When a "Car" enters this trigger, it turns on both stop animators and the tail lights, switches
 * the lights off again ten seconds later, and disables its own box collider so it fires once.
 */
using UnityEngine;

public class BusStopTrigger : MonoBehaviour {

	public Animator stop1;
	public Animator stop2;

	public GameObject tailLights;
	public GameObject colliderBus;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{

			stop1.enabled = true;
			stop2.enabled = true;
			Invoke("DisableTailLights", 10);
			tailLights.SetActive(true);
			GetComponent<BoxCollider>().enabled = false;
			if (colliderBus != null)
			{
				colliderBus.SetActive(true);
			}
		}
	}

	void DisableTailLights()
	{
		tailLights.SetActive(false);
	}
}
