/*
 * Keeps hinge J tied to this object's Rigidbody until a Tow_car collider hits it, then joins J to
 * that collider's body, anchored at the collider's local position.
 */
using UnityEngine;

public class Tow_Trigger : MonoBehaviour {
    public HingeJoint J;
	void Awake ()
    {
        J.connectedBody = this.gameObject.GetComponent<Rigidbody>();
    }
    void OnCollisionEnter(Collision col)
    {
        if(col.collider.gameObject.tag == "Tow_car")
        {
            J.autoConfigureConnectedAnchor = false;
            J.connectedBody = col.collider.attachedRigidbody;
            J.connectedAnchor = col.collider.transform.localPosition;
		}
    }
	void OnTriggerStay(Collider col)
	{
	}

}
