using UnityEngine;

public class DynamicRateUs : MonoBehaviour {

    public GameObject puchaseButton;
    public GameObject rateUsButton;

    // Use this for initialization
    void Start () {
        // With no network the rate-us button is never shown, and the flag stays false for the rest
        // of the session.
        if(Application.internetReachability == NetworkReachability.NotReachable){
            GameConstants.dynamic_rateus = false;
        }
        if (GameConstants.dynamic_rateus) { rateUsButton.SetActive(true); }
        else{puchaseButton.SetActive(true);}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
