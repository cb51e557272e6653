/*
 * Sets up one level-select button from saved progress. The level key and number come from the
 * GameObject's name, the saved value decides between locked and unlocked, and the star sprites,
 * animator and tint are then set to match.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;

public class LevelStatus : MonoBehaviour
{
	protected int stars;
	public GameObject[] star;
	public GameObject LockImg;
	public Sprite StarON;
	public Sprite StarOff;
	int CurrentLevelNumber;
	
	void Start () {
		
		// Splits a name like "Level12" into Alpha "Level" and Numeric "12", which form the key
		// "Level12"; a name with no digits after its letters leaves Numeric empty, and the
		// conversion below then throws.
		Regex regex = new Regex(@"(?<Alpha>[a-zA-Z_]*)(?<Numeric>[0-9]*)");
		System.Text.RegularExpressions.Match matchResults = regex.Match(gameObject.name);
		string alphaPart = matchResults.Groups["Alpha"].Value;
		string numericPart = matchResults.Groups["Numeric"].Value;
		
		// Expects a child named "lock"; Find returns null without one, and .gameObject then
		// throws.
		LockImg = transform.Find("lock").gameObject;
		CurrentLevelNumber = Convert.ToInt16 (numericPart);
		// Saved as SelectLevelButtons reads it: 0 locked (level 1 is always open), n is n-1 stars.
		int saved = PlayerPrefs.GetInt(alphaPart + CurrentLevelNumber);
		stars = Mathf.Max(0, saved - 1);
		// Level 1 is never locked, even with nothing saved.
		if (saved == 0 && CurrentLevelNumber != 1)
			Lock();
		else
			Unlock();

	}

	void Update () {


		
	}

	void Unlock(){
		GetComponent <Button>().interactable = true;
		if(LockImg!=null){
			LockImg.SetActive (false);
		}
		star[0].SetActive (true);
		star[1].SetActive (true);
		star[2].SetActive (true);
		
		// For example, a saved value of 3 gives stars = 2: two on sprites and one off. Only zero
		// stars keeps the animator running and leaves the button untinted.
		switch(stars)
		{
		case 0:
			star[0].GetComponent<Image>().sprite = StarOff;
			star[1].GetComponent<Image>().sprite = StarOff;
			star[2].GetComponent<Image>().sprite = StarOff;
			GetComponent <Animator>().enabled = true;
			break;
		case 1:
			star[0].GetComponent<Image>().sprite = StarON;
			star[1].GetComponent<Image>().sprite = StarOff;
			star[2].GetComponent<Image>().sprite = StarOff;
			GetComponent <Animator>().enabled = false;
			GetComponent <Image>().color  = new Color(0,0,0,0.58f);
			break;
		case 2:
			star[0].GetComponent<Image>().sprite = StarON;
			star[1].GetComponent<Image>().sprite = StarON;
			star[2].GetComponent<Image>().sprite = StarOff;
			GetComponent <Animator>().enabled = false;
			GetComponent <Image>().color  = new Color(0,0,0,0.58f);
			break;
		case 3:
			star[0].GetComponent<Image>().sprite = StarON;
			star[1].GetComponent<Image>().sprite = StarON;
			star[2].GetComponent<Image>().sprite = StarON;
			GetComponent <Animator>().enabled = false;
			GetComponent <Image>().color  = new Color(0,0,0,0.58f);
			break;
		}
	}
	/// <summary>
	/// Greys the button, disables clicks and the animator, and hides all three stars.
	/// </summary>
	void Lock(){
		if(LockImg!=null){
			LockImg.SetActive (true);
		}
		GetComponent <Button>().interactable = false;
		GetComponent <Animator>().enabled = false;
		GetComponent <Image>().color  = new Color(0,0,0,0.58f);
		star[0].SetActive (false);
		star[1].SetActive (false);
		star[2].SetActive (false);
	}

}
