/*
 * Keeps a UI toggle and the global ABS setting in step and logs each change as an analytics event
 * tagged with Screenname.
 */
using UnityEngine;
using UnityEngine.UI;

public class ABSToggle : MonoBehaviour {
	private Toggle absToggle;
	public string Screenname=string.Empty;


	void Awake () {
		absToggle = GetComponent<Toggle>();
	}
	void OnEnable()
	{
		if(absToggle)
		{
			absToggle.isOn=RALVENIXGameConstants.ABSOn;
			// The toggle is synced before the listener is added, so that sync fires no log; the
			// listener then follows every change.
			absToggle.onValueChanged.AddListener((a)=>
			{
				ToggleABS();
			});
		}
	}
	void OnDisable()
	{
		if(absToggle)
		{
			// Clears all listeners, so re-enabling never stacks a second callback.
			absToggle.onValueChanged.RemoveAllListeners();
		}
	}
	public void ToggleABS()
	{
		RALVENIXGameConstants.ABSOn=absToggle.isOn;
		if(RALVENIXGameConstants.ABSOn)
		{
			//if ABS is on
			RALVENIXFirebaseHelper.LogFireBaseEvent("screen_button_tap","abs_on",Screenname,false);
		}
		else{
			//if ABS is off
			RALVENIXFirebaseHelper.LogFireBaseEvent("screen_button_tap","abs_off",Screenname,false);
		}
	}
	}
