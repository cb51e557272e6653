/*
 * Runs a toll gate. A traffic car entering opens every gate animator at once. The player car, when
 * heading the same way as this trigger, pauses time and gets a PayTollPopup dialog. Choosing OK
 * restores the time scale, marks the toll paid and opens the gates. When the car leaves, the gates
 * close and any open popup is cancelled. isTollPaid and isPopUpShown are static, so all booths
 * share them.
 */
using GameFramework.GameObjects.Components;
using GameFramework.UI.Dialogs.Components;
using UnityEngine;

public class TollBooth_Trigger : MonoBehaviour
{
    public Animator[] allTollBoothAnimators;
    private static bool isTollPaid = false, isPopUpShown;

    private DialogInstance _popup;

    private bool isCarEnteringFromRightSide
    {
        get
        {
            // A dot product above 0.8 means the car's forward lies within about 37 degrees of the
            // trigger's forward; a car turned 45 degrees gives 0.71 and gets no popup.
            if (Vector3.Dot(GamePlayManager.gameManager.myCar.transform.forward, transform.forward) > 0.8f)
            {
                return true;
            }
            return false;
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "TrafficCar")
        {
            isTollPaid = true;
            OpenGate();
        }
    }
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Car" && !isTollPaid)
        {
            if (!isCarEnteringFromRightSide)
            {
                return;
            }

			if(!isPopUpShown && !isTollPaid)
            {
                ShowPayTollPopup(true);
            }
            
            }
	}
	void OnTriggerExit(Collider col)
	{
        if (col.gameObject.tag == "Car")
        {
            if(isTollPaid)
            {
                isTollPaid = false;
                for (int i = 0; i < allTollBoothAnimators.Length; i++)
                {
                    allTollBoothAnimators[i].SetTrigger("CloseGate");
                }
            }
			// Runs whether or not the toll was paid, so a popup still open is cancelled as the car
			// leaves.
			ShowPayTollPopup(false);
        }
        if (col.gameObject.tag == "TrafficCar")
        {
			CloseGate();
		}
	}
    public void ShowPayTollPopup(bool show)
    {
        if(show)
        {
            isPopUpShown = true;

            // Time stays stopped until the OK branch of DoneCallback sets timeScale back to 1.
            Time.timeScale = 0;
            _popup = DialogManager.Instance.Show("PayTollPopup", null, null, null, null, null, null, null, DoneCallback, DialogInstance.DialogButtonsType.Custom);
            }
        else
        {
            if(_popup)
            {
                _popup.DoneCancel();
            }
        }
    }

    public void DoneCallback(DialogInstance _dialoginstance)
    {
        switch (_dialoginstance.DialogResult)
        {
            case DialogInstance.DialogResults.OK:
               
                isTollPaid = true;
                Time.timeScale = 1;
                isPopUpShown = false;
                for (int i = 0; i < allTollBoothAnimators.Length; i++)
                {
                    allTollBoothAnimators[i].SetTrigger("OpenGate");
                }
                break;
                
        }
    }
    public void OpenGate()
    {
        for (int i = 0; i < allTollBoothAnimators.Length; i++)
        {
            allTollBoothAnimators[i].SetTrigger("OpenGate");
        }
    }
    public void CloseGate()
    {
        if (isTollPaid)
        {
            isTollPaid = false;
            for (int i = 0; i < allTollBoothAnimators.Length; i++)
            {
                allTollBoothAnimators[i].SetTrigger("CloseGate");
            }
        }
    }
}
