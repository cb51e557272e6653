/*
 * A Car-tagged entry marks this zone active and shows oneWay. Leaving a zone flagged isExitArea
 * clears isActive on the parent's TurnRestriction, so an exit zone must sit under a parent that
 * has one.
 */
using UnityEngine;

public class TurnRestriction : MonoBehaviour {
    public bool isDetector;
    public bool isActive;
    public bool isExitArea;
    public GameObject oneWay;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Car")
        {
            isActive = true;
            if (oneWay != null)
            {
                oneWay.SetActive(true);
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Car")
        {
            if (isExitArea)
            {
                transform.parent.GetComponent<TurnRestriction>().isActive = false;
            }
        }
    }
}
