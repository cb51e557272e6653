/*
 * Drives one level-select button from the saved value stored under the key "Level" plus the number
 * in the GameObject's name. A value of 0 locks every level except level 1. A value of 1 plays the
 * "pingpong" animation. Values 2, 3 and 4 fill one, two and three stars. Clicking the button loads
 * the "Loading" scene additively.
 */
using UnityEngine;
using UnityEngine.UI;

//Script to load respective levels
public class SelectLevelButtons : MonoBehaviour
{

    public Sprite star;
    public Sprite noStar;
    public Sprite lockIcon;

    public Image star1;
    public Image star2;
    public Image star3;
    public GameObject locksprite;
    public GameObject text;

    private Animator _anim;
    private Button thisButton;

    [HideInInspector]
    public int myButtonNumber=1;

    public bool isNight;

    private void TaskOnClick()
    {

        Application.LoadLevelAdditive("Loading");
    }

    void Start()
    {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);

        // The name must be numeric or Convert throws, so a button named "7" reads the key
        // "Level7".
        myButtonNumber = System.Convert.ToInt16(gameObject.name);
		_anim=GetComponent<Animator>();
        // Level 1 stays unlocked even when nothing has been saved for it yet.
        if (PlayerPrefs.GetInt("Level" + myButtonNumber) == 0 && myButtonNumber!=1)
        {
            GetComponent<Button>().interactable = false;
            star2.gameObject.SetActive(false);
            star1.gameObject.SetActive(false);
            star3.gameObject.SetActive(false);
            text.SetActive(false);
            locksprite.SetActive(true);
        }
        else
            locksprite.SetActive(false);



        // With a saved 3, only star1 and star2 get the filled sprite, and star3 keeps the sprite
        // it already had.
        if (PlayerPrefs.GetInt("Level" + myButtonNumber) == 4)
        {
            star1.sprite = star;
            star2.sprite = star;
            star3.sprite = star;
            text.SetActive(true);
            locksprite.SetActive(false);
        }
        else if(PlayerPrefs.GetInt("Level" + myButtonNumber) == 3)
        {
            star1.sprite = star;
            star2.sprite = star;
            text.SetActive(true);
            locksprite.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Level" + myButtonNumber) == 2)
        {
            star1.sprite = star;
            text.SetActive(true);
            locksprite.SetActive(false);
        }
            else if (PlayerPrefs.GetInt("Level" + myButtonNumber) == 1)
        {
			_anim.Play ("pingpong");
		}

    }

	
	void OnEnable()
    {
		_anim=GetComponent<Animator>();
        // The first enable comes before Start, so the number is read from the name here too.
        myButtonNumber = System.Convert.ToInt16(gameObject.name);
        // This check runs on every enable, so the animation restarts each time the button is shown
        // again.
        if (PlayerPrefs.GetInt("Level" + myButtonNumber) == 1)
        {
            _anim.Play("pingpong");
        }
    }
}
