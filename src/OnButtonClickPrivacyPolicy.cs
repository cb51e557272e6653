/*
 * Button handler that opens the privacy policy page when any network is reachable, otherwise
 * showing an offline alert.
 */
using GameFramework.UI.Buttons.Components.AbstractClasses;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

[RequireComponent(typeof(Button))]
[AddComponentMenu("Game Framework/UI/Buttons/OnButtonClickPrivacyPolicy")]
public class OnButtonClickPrivacyPolicy : OnButtonClick {

    public override void OnClick()
    {
        // Reachability reports only whether a network route exists, not that the page will load.
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            Application.OpenURL("http://www.publisher.example/corporate/privacy-policy-mobile.asp");
        }
        else
        {

            EtceteraAndroid.showAlert("Please check your network", "You need to be online to continue.", "OK");
        }


    }
}
