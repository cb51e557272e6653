using UnityEngine;
using GameFramework.UI.Dialogs.Components;

/// <summary>
/// Menu popup asking to update while the installed version is below
/// RALVENIXGameConstants.LatestAppVersion, at most three times; OK opens the store page.
/// </summary>
public class ShowUpdatePopUp : MonoBehaviour
{
	public static ShowUpdatePopUp instance;

	public DialogInstance _popup;

	void Awake()
	{
		instance = this;
		if (_popup == null)
		{
			_popup = GetComponent<DialogInstance>();
		}
	}

	void Start()
	{
		ShowPopUp();
	}

	public void ShowPopUp()
	{
		if (RALVENIXGameConstants.ApplicationVersion() < RALVENIXGameConstants.LatestAppVersion && RALVENIXGameConstants.TimesUpdatePopupShown < 3)
		{
			RALVENIXGameConstants.TimesUpdatePopupShown++;
			_popup.Show(null, null, null, null, null, null, null, DoneCallback, false, DialogInstance.DialogButtonsType.Custom);
		}
	}

	void DoneCallback(DialogInstance dialogInstance)
	{
		if (dialogInstance.DialogResult == DialogInstance.DialogResults.OK)
		{
			Application.OpenURL(RALVENIXGameConstants.RateUsLink);
		}
	}
}
