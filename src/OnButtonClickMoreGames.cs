/*
 * Button handler that, when online, logs an analytics event and opens the publisher's games page
 * in the browser; offline it shows an alert and stops.
 */
using GameFramework.UI.Buttons.Components.AbstractClasses;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

[RequireComponent(typeof(Button))]
[AddComponentMenu("Game Framework/UI/Buttons/OnButtonClickMoreGames")]
public class OnButtonClickMoreGames : OnButtonClick
{
    public override void OnClick()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
            return;
        }
        // Logged only after the connectivity check, so offline taps are not counted.
        RALVENIXFirebaseHelper.LogFireBaseEvent("options", "more_game", "tap", false);

        Application.OpenURL("http://www.publisher.example/en/android-games/android-game-apps.asp");
    }

}
