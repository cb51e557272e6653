/*
 * Tracks whether an on-screen accelerate or brake button is held: UI events call isDown and isUp
 * to set isPressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrivingButtons : MonoBehaviour{

	public bool isPressed;

	public bool isAcce;
	public bool isBrake;
	private bool blinked;

	private Animator myAnimator;
	private Image myImage;
    // Use this for initialization
    void Start () {

		if (isAcce || isBrake) {
			myAnimator = GetComponent<Animator>();
			myImage = GetComponent<Image>();

			// While the PlayerPrefs First Time flag is 1, the button's animation is stopped and it
			// is shown plain white; otherwise a brake button is deactivated.
			if(PlayerPrefs.GetInt("First Time") ==1){ //DRIVING_TUT IS SHOWING
				if(myAnimator != null){
					myAnimator.enabled = false;
				} 
				myImage.color = Color.white;
			}else{
				if(isBrake){ //BRAKE DISABLED
					gameObject.SetActive(false);
				}
			}
		}
	}
public void isDown(){
	isPressed = true;
	blinked = true;

	if(PlayerPrefs.GetInt("First Time") == 1)return; //DRIVING_TUT IS SHOWING
	if(myAnimator != null)
		myAnimator.enabled =false;
	if(myImage != null)
		myImage.color = Color.white;
}

public void isUp(){
	isPressed = false;
 }
}
