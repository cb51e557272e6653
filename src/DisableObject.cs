/*
 * Switches off the GameObject carrying this component whenever called.
 */
using UnityEngine;

public class DisableObject : MonoBehaviour {

	public void DisableThisObject(){
		// Child objects go inactive too; only outside code can reactivate them.
		this.gameObject.SetActive (false);
	}
}
