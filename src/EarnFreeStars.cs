using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EarnFreeStars : MonoBehaviour {

    public GameObject congratsPopUp;
    public Text starsText;

    public int numOfAdsWatched {
        get {
            return PlayerPrefs.GetInt("numOfAdsWatched",0);
        }
        set {
            PlayerPrefs.SetInt("numOfAdsWatched",value);
            PlayerPrefs.Save();
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Escape)){
            Invoke("CloseOffers",0.5f);
        }
	}

    public void CloseOffers(){
        SceneManager.UnloadScene("Offers");
    }

    public void ShowOffers() {
        Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
    }
	public void CloseThankYouPopUp(){
		congratsPopUp.SetActive(false);
	}

	public void ShowThankYou(int stars){
		congratsPopUp.SetActive(true);
        starsText.text = "You have earned "+stars+" stars!";
	}

	public void ShowAd(){
        if (Application.platform == RuntimePlatform.OSXEditor) {
            GameConstants.collectedStars += 3;
            if(UIManager.ui!=null)
            UIManager.ui.UpdateStars();
        }
#if UNITY_ANDROID || UNITY_IOS
        if(Application.internetReachability != NetworkReachability.NotReachable){
            Dictionary<string,string> eventParams = new Dictionary<string,string>();
            numOfAdsWatched++;
            eventParams.Add("Property",numOfAdsWatched.ToString());
        }else{
            Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
#endif
	}



}
