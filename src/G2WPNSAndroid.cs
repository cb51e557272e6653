/*
 * Keeps one persistent object that listens to Firebase Cloud Messaging on Android. Awake enforces
 * a single instance. The token and message handlers are attached on enable once the Firebase
 * dependency check has passed, attached again when the app loses focus, and detached on disable.
 * SubscribetoEvents attaches them without that check. When a message carries an "open_url" data
 * entry and the user opened the notification, the link opens in the system browser, at most once
 * per run through a shared flag in RALVENIXGameConstants. Tokens are only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using Firebase.Messaging;

public class G2WPNSAndroid : MonoBehaviour
{
    /// <summary>
    /// The first instance to run Awake stores itself here; later copies find it set and destroy
    /// themselves.
    /// </summary>
    private static G2WPNSAndroid instance = null;

    private string regURL;
    private const string host = "androidpns.example/android_devices/add";
    private const string pnsEnvironment = "production";
    private string pnsID = RALVENIXGameConstants.PNSID;
    private string message = string.Empty;
    /// <summary>
    /// Static, so every instance shares this version string.
    /// </summary>
    static string pnsAppVersion;

    private void Awake()
    {
        // Runs before the duplicate check, so even a copy that is about to be destroyed refreshes
        // the shared version string.
        pnsAppVersion = RALVENIXGameConstants.ApplicationVersion().ToString();
        // Unity's bool conversion treats a destroyed instance as absent, so a new object can take
        // over once the old one is gone.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    //Registering For Firebase
    void OnEnable()
    {
        // Handlers are attached here only after Firebase reports its dependencies as checked;
        // otherwise SubscribetoEvents or the focus handler must attach them later.
        if (RALVENIXFirebaseInitialize.FirebaseDependenciesChecked)
        {
            Debug.LogError("BUG --> subscribing firebase pns events");
            FirebaseMessaging.TokenReceived += onRegistrationReceived;
            FirebaseMessaging.MessageReceived += onNotificationReceived;
        }
    }

    /// <summary>
    /// Attaches both handlers without testing the dependency flag; the flag is only logged.
    /// </summary>
    public void SubscribetoEvents()
    {
        Debug.Log("<FIREBASE PNS>: Checking for dependencies = " + RALVENIXFirebaseInitialize.FirebaseDependenciesChecked);
        Debug.Log("<FIREBASE PNS>: Checked for dependencies, returned = " + RALVENIXFirebaseInitialize.FirebaseDependenciesChecked);
        FirebaseMessaging.TokenReceived += onRegistrationReceived;
        FirebaseMessaging.MessageReceived += onNotificationReceived;
    }

    /// <summary>
    /// Removing a handler that was never added has no effect, so this needs no check that OnEnable
    /// actually subscribed.
    /// </summary>
    void OnDisable()
    {
        FirebaseMessaging.TokenReceived -= onRegistrationReceived;
        FirebaseMessaging.MessageReceived -= onNotificationReceived;
    }

    void OnApplicationFocus(bool focus)
    {
        // On losing focus, each handler is removed and then added again, so it ends up attached
        // exactly once whether or not it was attached before.
        if (!focus && RALVENIXFirebaseInitialize.FirebaseDependenciesChecked)
        {
            Debug.LogError("BUG --> subscribing firebase pns events");
            FirebaseMessaging.TokenReceived -= onRegistrationReceived;
            FirebaseMessaging.MessageReceived -= onNotificationReceived;
            FirebaseMessaging.TokenReceived += onRegistrationReceived;
            FirebaseMessaging.MessageReceived += onNotificationReceived;
        }
    }

    //Notification received from Firebase
    private void onNotificationReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.LogError("BUG --> notification firebase pns events received");
        Debug.Log("JSONDict: " + e.ToString());
        try
        {
            Debug.Log("JSONDict: " + e.ToString() + " >> " + e.Message.NotificationOpened);
            string linkValue = null;
            
            // Data is a key/value map; the loop keeps the value stored under "open_url", and an
            // empty map skips all of this.
            if (e.Message.Data.Count > 0)
            {
                foreach (var item in e.Message.Data)
                {
                    if(item.Key.Equals("open_url"))
                    {
                        linkValue = item.Value;
                    }
                }
                // Needs three things: a non-empty link, no link opened yet in this run, and a
                // message that was delivered because the user opened the notification.
                if (!string.IsNullOrEmpty(linkValue) && !RALVENIXGameConstants.isPNSURLOpened && e.Message.NotificationOpened) // Added condition to open url only on click
                {
                    // The flag is set before opening, so later messages in this run never open
                    // another link.
                    RALVENIXGameConstants.isPNSURLOpened = true;
                    Debug.LogError("BUG --> notification firebase pns opening url");
                    Application.OpenURL(linkValue);
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any exception thrown while reading the message is logged and swallowed, and no link
            // is opened.
            Debug.Log("PNS NOTIFICATION RECEIVED error: " + ex.Message + " with stacktrace: " + ex.StackTrace);
        }
    }

    private void onRegistrationReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.Log("Registration Recieved " + token.Token);
    }

    //PNS Failure
    private void onRegFailed(string error)
    {
        Debug.Log("Register Failed: " + error);
    }

    //To send POST url with device credentials to PNS
    private IEnumerator RegDeviceForPush()
    {

        WWW w = new WWW("http://" + host + regURL, System.Text.Encoding.UTF8.GetBytes(regURL));
        yield return w;
        Debug.Log("Credentials: " + regURL + " ");
    }
}
