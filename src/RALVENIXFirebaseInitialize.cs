using UnityEngine;

/// <summary>
/// Starts Firebase for the app. FirebaseDependenciesChecked tells the push-notification code that
/// Firebase is ready; the stand-in SDK needs nothing fixed, so the check passes in Start, after
/// every object's OnEnable as the real check does, and the push-notification object subscribes then.
/// </summary>
public class RALVENIXFirebaseInitialize : MonoBehaviour
{
	public static bool FirebaseDependenciesChecked;

	void Start()
	{
		FirebaseDependenciesChecked = true;
		G2WPNSAndroid pns = FindObjectOfType<G2WPNSAndroid>();
		if (pns != null)
		{
			pns.SubscribetoEvents();
		}
	}
}
