using UnityEngine;

public class Train_Trigger : MonoBehaviour {
    public Animator[] allTrainAnimators;
	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {

	}
    /// <summary>
    /// Enabling the animators starts the trains; nothing here disables them again.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Car")
        {
            for (int i = 0; i < allTrainAnimators.Length; i++)
            {
                allTrainAnimators[i].enabled = true;
            }
        }
    }

}
