// Stand-in for Prime31's EtceteraAndroid and EtceteraAndroidManager: alerts and permission requests are
// logged and recorded, nothing is granted; a host plays the user by raising the alert button event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		/// <summary>Every alert shown, as "title: message".</summary>
		public static readonly List<string> Alerts = new List<string>();

		/// <summary>Every permission asked for.</summary>
		public static readonly List<string> PermissionRequests = new List<string>();

		public static void showAlert(string title, string message, string positiveButton)
		{
			showAlert(title, message, positiveButton, null);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Alerts.Add(title + ": " + message);
			Debug.Log("Alert: " + title + ": " + message + " [" + positiveButton + (negativeButton == null ? "" : "] [" + negativeButton) + "]");
		}

		public static void requestPermissions(string[] permissions, int requestCode)
		{
			foreach (string permission in permissions)
			{
				PermissionRequests.Add(permission);
				Debug.Log("Permission requested: " + permission + " (" + requestCode + ")");
			}
		}

		public static bool checkSelfPermission(string permission)
		{
			return false;
		}

		public static bool shouldShowRequestPermissionRationale(string permission)
		{
			return false;
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;

		/// <summary>Host-side: the user tapped the alert button with this text.</summary>
		public static void RaiseAlertButtonClicked(string buttonText)
		{
			if (alertButtonClickedEvent != null)
				alertButtonClickedEvent(buttonText);
		}
	}
}
