/*
 * Wraps Google Play Games sign-in, sign-out, achievements and leaderboards in static helpers.
 * Sign-in attaches the success and failure handlers and starts authentication. When the device is
 * offline it shows a native alert instead, and that alert's Retry button calls back into the same
 * method. The static shouldShowAchievement flag carries a request to open the achievement UI
 * across the asynchronous sign-in, and the success handler clears it. Achievement unlocks are
 * remembered in PlayerPrefs under the achievement id, so each one is sent at most once.
 */
using UnityEngine;
using Prime31;

public class GameServicesHelper : MonoBehaviour
{
    public static void authenticate()
    {
        // Reuses the current value of shouldShowAchievement, so a pending request to show
        // achievements survives this call.
        SignIn(shouldShowAchievement);
    }

    public static bool isAuthenticated()
    {
        return PlayGameServices.isSignedIn();
    }

    public static bool shouldShowAchievement = false;
    /// <summary>
    /// Only achSignal is read here; trigFlurry and flurryProp are not used in this body.
    /// </summary>
    public static void SignIn(bool achSignal = false, bool trigFlurry = true, string flurryProp = null)
    {
        Debug.LogError("BUG --> GPGS SignIN");
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Each handler is removed and then added, so repeated sign-in attempts never stack
            // duplicate handlers.
            GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
            GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
            GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
            GPGManager.authenticationFailedEvent += authenticationFailedEvent;

            // Remembered so that authenticationSucceededEvent can open the achievement UI once
            // authentication completes.
            shouldShowAchievement = achSignal;

            // Authentication is started only when not already signed in; otherwise nothing further
            // happens here.
            if (!PlayGameServices.isSignedIn())
                PlayGameServices.authenticate();
        }
        else
        {
            // Remove-then-add keeps exactly one alert handler attached while the offline alert is
            // shown.
            EtceteraAndroidManager.alertButtonClickedEvent -= SignInHandler;
            EtceteraAndroidManager.alertButtonClickedEvent += SignInHandler;
            EtceteraAndroid.showAlert("Google+ sign in", "Unable to Connect to the Internet", "OK!", "Retry");
        }
    }

    /// <summary>
    /// Maps a boolean outcome onto the two handlers, passing an empty string on success or "error"
    /// on failure.
    /// </summary>
    static void AuthHandle(bool success, string s)
    {
        if (success)
        {
            authenticationSucceededEvent(string.Empty);
        }
        else
        {
            authenticationFailedEvent("error");
        }
    }

    static void SignInHandler(string text)
    {
        // Detaches itself first, so each alert button press is handled at most once.
        EtceteraAndroidManager.alertButtonClickedEvent -= SignInHandler;
        if (text == "OK!")
        {
        }
        else if (text == "Retry")
        {
            // Retry calls SignIn again and keeps any pending request to show achievements.
            if (shouldShowAchievement)
                SignIn(true, true);
            else
                SignIn(false, true);
        }
        else if (text == "Update Now")
        {
            // Reached from the "Update Now" button of the alert shown by
            // authenticationFailedEvent, and opens the Play Store page of Google Play services.
            Application.OpenURL("market://details?id=com.google.android.gms");
        }
    }

    static void SignOutHandler(string text)
    {
        // Any pending achievement request is dropped whatever button was pressed.
        shouldShowAchievement = false;
        EtceteraAndroidManager.alertButtonClickedEvent -= SignOutHandler;
        if (text == "OK!")
        {
        }
        else if (text == "Retry")
        {
            SignOut();
        }
    }

    public static void SignOut()
    {
        Debug.Log("SignOut");
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            PlayGameServices.signOut();
            Debug.Log("SignOut");
        }
        else
        {
            // Subscribes SignOutHandler so that Retry on the offline alert calls SignOut again.
            EtceteraAndroidManager.alertButtonClickedEvent += SignOutHandler;
            EtceteraAndroid.showAlert("Google+ sign in", "Unable to Connect to the Internet", "OK!", "Retry");
        }
    }

    static private void authenticationSucceededEvent(string param)
    {
        Debug.LogError("BUG --> GPGS -  Auth Succeeds GameServiceHelper Class");
        Debug.Log("authenticationSucceededEvent: " + param);

        // The flag is consumed here, so the achievement UI opens once per request.
        if (shouldShowAchievement)
        {
            shouldShowAchievement = false;
            showAchievements();
        }
    }

    static private void authenticationFailedEvent(string error)
    {
        Debug.Log("GPGS -  Auth Fails GameServiceHelper Class");
        Debug.Log("authenticationFailedEvent: " + error);

        if (error == "Canceled")
        {
            Debug.Log("Canceled by User");
            // Persists a user cancellation under "StopAutoSignIn"; this method does not read it
            // back.
            PlayerPrefs.SetInt("StopAutoSignIn", 1);
        }

        // SignInHandler is attached even when no alert follows; the remove before the add keeps it
        // to a single subscription.
        EtceteraAndroidManager.alertButtonClickedEvent -= SignInHandler;
        EtceteraAndroidManager.alertButtonClickedEvent += SignInHandler;
        if (error.Contains("SERVICE_VERSION_UPDATE_REQUIRED"))
        {
            EtceteraAndroid.showAlert("Update Google Play Services", "Unfortunately your Google Play Services App is not updated. Please update it with the latest version and restart the game.", "Update Now");
        }
    }

    public static void UnlockAchievements(string id)
    {
        Debug.Log("GPGS  - Unlock achievement");
        // A PlayerPrefs key named after the achievement id marks it as sent. If the player is not
        // signed in, nothing is stored and a later call tries again.
        if (!PlayerPrefs.HasKey(id))
        {
            if (isAuthenticated())
            {
                PlayGameServices.unlockAchievement(id, true);
                PlayerPrefs.SetInt(id, 1);
                PlayerPrefs.Save();
            }
        }
    }

    static private void AchievementUnlockHandler(bool success)
    {
        if (success)
        {
            Debug.Log("GPGS -  Achievement unlocked successfully");
        }
        else
        {
            Debug.Log("GPGS -  Achievement unlock failed");
        }
    }

    public static void showAchievements()
    {
        Debug.Log("GPGS  - Open achievemetn UI");
        // When not signed in, the call silently does nothing; showLeaderboard below follows the
        // same rule.
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showAchievements();
        }
    }

    public static void showLeaderboard(string id)
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showLeaderboard(id);
        }
    }
}
