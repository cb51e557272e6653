/*
 * Binds the control-settings UI to the values stored in the game constants class. Initialize, run
 * from Start, copies the control type, transmission, hand layout and tilt sensitivity into the
 * widgets. The Select methods write a widget's change back into those constants. All but
 * SelectSteeringSensitivity also log an analytics button event tagged with SourceForEvent and
 * invoke OnDriveControlChanged so listeners can react. OnDisable resets the segmented panel to the
 * stored control type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;
using GameFramework.Localisation;
using GameFramework.Localisation.ObjectModel;

public class ControlSelect : MonoBehaviour {

	public SegmentedControl ControlsTypePanel;
	public Toggle ManualToggle;
	public Text ManualToggleStatus;
	public Toggle FlipToggle;
	public Slider SteerSensitivity;
	public Image[] LeftHandControlImages;
	public Image[] RightHandControlImages;
	public Toggle[] ControlToggles;
	public LocalisableText ONText;
	public LocalisableText OFFText;
	public UnityEvent OnDriveControlChanged=new UnityEvent();
	public string SourceForEvent = "home_screen";

	void Start ()
	{
		Initialize();
	}

	void Initialize(){
		if (ControlsTypePanel) {
			ControlsTypePanel.selectedSegmentIndex = (int)RALVENIXGameConstants.CurrentControlType;
		}
		ManualToggle.isOn = RALVENIXGameConstants.IsManualTransmission;
		FlipToggle.isOn = RALVENIXGameConstants.CurrentDrivingType==DrivingType.RIGHTHAND;
		// The slider runs from 0 to sensitivity.Length-1 so its value can index that array; five
		// entries give 0..4.
		SteerSensitivity.maxValue = RALVENIXGameConstants.sensitivity.Length-1;
		SteerSensitivity.value =RALVENIXGameConstants.tiltSensitivity;
		ChangeHandControlImages();
		if (ControlsTypePanel) {
		}
		if (ControlToggles != null && ControlToggles.Length > 0) {
			// This also goes through SelectControlType, so Start logs an event and fires
			// OnDriveControlChanged.
			SetControlTypeForToggle ((int)RALVENIXGameConstants.CurrentControlType);
		}
	}

	void OnEnable(){
	}
	
	void OnDisable(){
		if (ControlsTypePanel) {
			ControlsTypePanel.selectedSegmentIndex = (int)RALVENIXGameConstants.CurrentControlType;
		}
	}

	public void SelectControlType(int _controlType){
		RALVENIXGameConstants.CurrentControlType = (ControlType)_controlType;
		// The event label is the control type's enum name in lower case.
		RALVENIXFirebaseHelper.LogFireBaseEvent ("screen_button_tap", RALVENIXGameConstants.CurrentControlType.ToString ().ToLower (), SourceForEvent, true);
		OnDriveControlChanged.Invoke ();
	}
	
	void SetControlTypeForToggle(int n){
		
		for (int i = 0; i < ControlToggles.Length; i++) {
			// Exactly one toggle ends up on: the one whose index equals n.
			ControlToggles [i].isOn = i == n;
		}
		SelectControlType (n);
	}
	
	/// <summary>
	/// A true value (the flip toggle on) means the default right-hand layout and logs "flip_on".
	/// </summary>
	public void SelectDrivingType(bool isDefault){
		RALVENIXGameConstants.CurrentDrivingType = isDefault ? DrivingType.RIGHTHAND : DrivingType.LEFTHAND;
		ChangeHandControlImages ();
		if (isDefault) {
			RALVENIXFirebaseHelper.LogFireBaseEvent ("screen_button_tap", "flip_on", SourceForEvent, true);
		} else {
			RALVENIXFirebaseHelper.LogFireBaseEvent ("screen_button_tap", "flip_off", SourceForEvent, true);
		}
		OnDriveControlChanged.Invoke ();
	}
	
	public void SelectManualTransmission(bool isOn){
		RALVENIXGameConstants.IsManualTransmission = isOn;
		// Shows the localized ON or OFF text.
		ManualToggleStatus.text = RALVENIXGameConstants.IsManualTransmission ? ONText.FormatValue() : OFFText.FormatValue();
		RALVENIXFirebaseHelper.LogFireBaseEvent ("screen_button_tap", "manual", SourceForEvent, true);
		OnDriveControlChanged.Invoke ();
	}
	
	public void SelectSteeringSensitivity(float _sensitivity){
		// The cast truncates: 2.7 becomes 2.
		RALVENIXGameConstants.tiltSensitivity =(int) _sensitivity;
	}
	
	void ChangeHandControlImages(){
		
		for (int i = 0; i < LeftHandControlImages.Length; i++) {
			// Left-hand images are shown only for LEFTHAND and right-hand images only for
			// RIGHTHAND.
			LeftHandControlImages [i].enabled = RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND;
		}
		for (int i = 0; i < RightHandControlImages.Length; i++) {
			RightHandControlImages [i].enabled = RALVENIXGameConstants.CurrentDrivingType == DrivingType.RIGHTHAND;
		}
	}
}
