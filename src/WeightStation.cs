/*
 * Opens the weight popup once while the car's mass is at or above WeightLimit, and allows it to
 * open again only after the mass drops below the limit. Choosing OK in the dialog raises
 * OnWeightChekOK.
 */
using UnityEngine;
using UnityEngine.Events;
using GameFramework.GameObjects.Components;
using GameFramework.Localisation;
using GameFramework.UI.Dialogs.Components;

public class WeightStation : MonoBehaviour
{
	private bool isPopUpShown;

	public float WeightLimit = 2000;

	public UnityEvent OnWeightChekOK = new UnityEvent();


	public void ShowPopUp()
	{
		if (GamePlayManager.gameManager.myCar.MyRigidbody.mass >= WeightLimit && !isPopUpShown)
		{
			isPopUpShown = true;
			DialogManager.Instance.Show("WeightStationPopup", null, null, null, null, null, null, null, DoneCallBack, DialogInstance.DialogButtonsType.Custom);
		}
		else if (GamePlayManager.gameManager.myCar.MyRigidbody.mass < WeightLimit)
		{
			isPopUpShown = false;
		}
	}

	private void DoneCallBack(DialogInstance _dialogInstance)
	{
		if (_dialogInstance.DialogResult == DialogInstance.DialogResults.OK) OnWeightChekOK.Invoke();
	}
}
