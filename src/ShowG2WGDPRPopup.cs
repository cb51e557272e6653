using UnityEngine;
using GameFramework.UI.Dialogs.Components;

/// <summary>
/// The intro's consent popup, shown until closed once; closing it records
/// RALVENIXGameConstants.G2WGDPRPopupShown and lets the intro continue.
/// </summary>
public class ShowG2WGDPRPopup : MonoBehaviour
{
	public static ShowG2WGDPRPopup instance;

	public DialogInstance _popup;

	void Awake()
	{
		instance = this;
		if (_popup == null)
		{
			_popup = GetComponent<DialogInstance>();
		}
	}

	public void ShowPopUp()
	{
		_popup.Show(null, null, null, null, null, null, null, DoneCallback, false, DialogInstance.DialogButtonsType.Custom);
	}

	void DoneCallback(DialogInstance dialogInstance)
	{
		RALVENIXGameConstants.G2WGDPRPopupShown = true;
		Intro intro = FindObjectOfType<Intro>();
		if (intro)
		{
			intro.SendMessage("JustContinue");
		}
	}
}
