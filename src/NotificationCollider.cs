/*
 * Shows a localised message on the notification panel when a "Car" touches this object, by trigger
 * or by collision, and sets the shared instructor mood to "Happy" first. If the formatted message
 * is null or empty, nothing happens.
 */
using UnityEngine;
using GameFramework.Localisation.ObjectModel;

public class NotificationCollider : MonoBehaviour {


	public LocalisableText message;


	void OnTriggerEnter(Collider col)
	{
		if (string.IsNullOrEmpty(message.FormatValue()))
			return;

		if (col.gameObject.tag == "Car")
		{
			RALVENIXGameConstants.SelectedInstructorMood = "Happy";
			UIManager.ui.ShowNotificationPanel(message.FormatValue());
		} 
	}

	void OnCollisionEnter(Collision col)
	{
		if (string.IsNullOrEmpty(message.FormatValue()))
			return ;

		// Collisions carry a Collision, so the tag is read from the other collider's object.
		if (col.collider.gameObject.tag == "Car")
		{
			RALVENIXGameConstants.SelectedInstructorMood = "Happy";
			UIManager.ui.ShowNotificationPanel(message.FormatValue());
		}
	}
}
