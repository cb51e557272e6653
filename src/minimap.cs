/*
 * Editor aid that draws a small yellow sphere at the camera's top-right viewport corner on the
 * near clip plane while the object is selected.
 */
using UnityEngine;

public class minimap : MonoBehaviour {

	void OnDrawGizmosSelected() {
		Vector3 corner = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1, 1, GetComponent<Camera>().nearClipPlane));
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(corner, 0.1f);
	}
}
