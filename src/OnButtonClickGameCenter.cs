/*
 * Button handler for the achievements view. When the device has network, it opens achievements if
 * already signed in to Play Games; otherwise it sets the achievement flag and starts sign-in. When
 * offline, it shows a native alert instead.
 */
using GameFramework.UI.Buttons.Components.AbstractClasses;
using UnityEngine.UI;
using UnityEngine;
using Prime31;

[RequireComponent(typeof(Button))]
[AddComponentMenu("Game Framework/UI/Buttons/OnButtonClickGameCenter")]
public class OnButtonClickGameCenter : OnButtonClick
{
    public override void OnClick()
    {
        if (Application.internetReachability !=NetworkReachability.NotReachable)
        {
            if (!PlayGameServices.isSignedIn())
            {
                GameServicesHelper.shouldShowAchievement = true;
                GameServicesHelper.authenticate();
            }
            else
            {
                GameServicesHelper.showAchievements();
            }
        }
        else
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
    }
}
