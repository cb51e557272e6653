/*
 * Turns off occlusion culling on the car camera while a Car-tagged collider is inside this trigger
 * and turns it back on when that collider leaves. OnTriggerStay keeps culling off for as long as
 * the collider stays inside.
 */
using UnityEngine;

public class CullingOffTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Car" && CarCameras.instance && CarCameras.instance.cam.useOcclusionCulling){
			CarCameras.instance.cam.useOcclusionCulling = false;
		}
	}
	void OnTriggerStay (Collider col)
	{
		if (col.tag == "Car" && CarCameras.instance && CarCameras.instance.cam.useOcclusionCulling){
			CarCameras.instance.cam.useOcclusionCulling = false;
		}
	}
	void OnTriggerExit (Collider col)
	{
		if (col.tag == "Car" && CarCameras.instance){
			CarCameras.instance.cam.useOcclusionCulling = true;

		}
	}
}
