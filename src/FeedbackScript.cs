/*
 * Runs the feedback panel: Start fills the age and gender dropdowns with a leading <CHOOSE> entry,
 * Update enables the submit button only while the text holds a non-space character, and feedback
 * posts the text with the chosen age group, gender, app version and device model as a form, then
 * hides the panel and resets the choices. The response is only logged, after which the text box is
 * cleared. A static field keeps the latest instance for other scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FeedbackScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened panel; this class never clears it.
    /// </summary>
    public static FeedbackScript feedbackScript;

    public InputField feedbackText;
    public Button submitButton;
    public Text SubmitButtonText;

    private string uploadurl = "http://feedback.example/feedback/submit";

    /// <summary>
    /// Recomputed every frame in Update from the text box; true once a character other than a space
    /// is found.
    /// </summary>
    private bool hasOneKey = false;

    /// <summary>
    /// Constant sent as the game_id form field by feedback.
    /// </summary>
    public string FeedbackId{
        get{
                return "da2_android";
        }
    }
    public Dropdown age;
    public Dropdown gender;

    void Awake()
    {
        feedbackScript = this;
        print("good here");
    }

	// Use this for initialization
	void Start () {
        // Submit starts disabled, with its image and label drawn at quarter alpha; Update restores
        // full alpha once there is text.
        submitButton.interactable = false;
        print("age "+age.value);
        gender.ClearOptions();
		submitButton.GetComponent<Image>().color = new Color(1f,1f,1f,0.25f);
		SubmitButtonText.color = new Color(0f,0f,0f,0.25f);
        var genderOptions = new System.Collections.Generic.List<Dropdown.OptionData>();

        Dropdown.OptionData boyOption = new Dropdown.OptionData();
        boyOption.text = "Boy";
        Dropdown.OptionData girlOption = new Dropdown.OptionData();
        girlOption.text = "Girl";
        // One shared <CHOOSE> entry heads both lists, so index 0 means no choice and GetAge and
        // GetGender map it to NONE and X.
        Dropdown.OptionData chooseOption = new Dropdown.OptionData();
        chooseOption.text = "<CHOOSE>";
        gender.transform.GetChild(0).GetComponent<Text>().text = "I am a";
        genderOptions.Add(chooseOption);
        // Order matters: index 1 is Girl and 2 is Boy, matching GetGender's F and M.
        genderOptions.Add(girlOption);
        genderOptions.Add(boyOption);
		gender.value = 0;

        gender.AddOptions(genderOptions);
        gender.RefreshShownValue();

        age.ClearOptions();
        var ageOptions = new System.Collections.Generic.List<Dropdown.OptionData>();

        Dropdown.OptionData below13Option = new Dropdown.OptionData();
        below13Option.text = "Below 13";
        Dropdown.OptionData from13To16Option = new Dropdown.OptionData();
        from13To16Option.text = "13 - 16";
        Dropdown.OptionData from17To20Option = new Dropdown.OptionData();
        from17To20Option.text = "17 - 20";
        Dropdown.OptionData above21Option = new Dropdown.OptionData();
        above21Option.text = "Above 21";
        age.transform.GetChild(0).GetComponent<Text>().text = "My age group is";
        ageOptions.Add(chooseOption);
        // Indices 1 to 4 here match the cases in GetAge.
        ageOptions.Add(below13Option);
        ageOptions.Add(from13To16Option);
        ageOptions.Add(from17To20Option);
        ageOptions.Add(above21Option);
		age.value = 0;

        age.AddOptions(ageOptions);
        age.RefreshShownValue();

    }

    void OnDisable()
    {

    }

    void OnEnable()
    {


    }

    /// <summary>
    /// The success alert is shown at once; it doesn't wait for the request, whose result only
    /// reaches the log.
    /// </summary>
    public void feedback()
    {
        // When offline nothing is sent: the panel stays open with the text, and the no-internet
        // alert is shown instead of the success one.
        if (Application.internetReachability != NetworkReachability.NotReachable){
		RALVENIXFirebaseHelper.LogFireBaseEvent("feedback","submit","tap",false);
            sendfeedback(feedbackText.text,FeedbackId);
        }
        else
        {
            Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
            return;
        }
        // Dropdowns go back to index 0 so the next opening starts at <CHOOSE>; the text itself is
        // cleared later by startupdating.
        gameObject.SetActive(false);
        UIManager.ui.HideFeedbackPanel();
        age.value = 0;
        gender.value = 0;
        Prime31.EtceteraAndroid.showAlert("SUCCESS", "YOUR FEEDBACK IS SUCCESSFULLY SUBMITTED.", "OK");
        print("HELLO");
    }

	// Update is called once per frame
	void Update () {
        // The A and F keys print the current age and gender codes to the console.
        if(Input.GetKeyDown(KeyCode.A)){
            print(GetAge());
        }

        if(Input.GetKeyDown(KeyCode.F)){
            print(GetGender());
        }

        // Example: "   " leaves hasOneKey false and the button disabled, while " a" enables it;
        // only the space counts as blank, so a tab or newline counts as content. The branches just
        // below set the button enabled, but the hasOneKey check after them decides the final state
        // each frame.
        hasOneKey = false;
        char[] chars = feedbackText.text.ToCharArray();
        if (feedbackText.text != null) {
            submitButton.interactable = true;
			submitButton.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			SubmitButtonText.color = new Color(0f,0f,0f,1f);
            foreach (char c in chars)
            {
                if (c != ' ')
                {
                    hasOneKey = true;
                    break;
                }
            }
        }
        else
        {
            submitButton.interactable = true;
			submitButton.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			SubmitButtonText.color = new Color(0f,0f,0f,1f);
        }
        if (hasOneKey)
        {
            submitButton.interactable = true;
			submitButton.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			SubmitButtonText.color = new Color(0f,0f,0f,1f);
        }
        else
        {
            submitButton.interactable = false;
			submitButton.GetComponent<Image>().color = new Color(1f,1f,1f,0.25f);
			SubmitButtonText.color = new Color(0f,0f,0f,0.25f);
        }
	}

    /// <summary>
    /// Maps the dropdown index to the age code sent in the form; 0, the &lt;CHOOSE&gt; entry, or
    /// any index above 4 gives NONE.
    /// </summary>
    string GetAge()
    {
        if(age.value==1)
			return "Below13";
        else if(age.value==2)
			return "13-16";
        else if(age.value==3)
			return "17-20";
        else if(age.value==4)
			return "Above21";
        return "NONE";
    }

    /// <summary>
    /// Index 1 (Girl) gives F, 2 (Boy) gives M, anything else X.
    /// </summary>
    string GetGender()
    {
        if (gender.value == 1)
            return "F";
        else if (gender.value == 2)
            return "M";
        return "X";
    }
    /// <summary>
    /// WWW starts the POST as soon as it is built; the coroutine only waits for it to finish.
    /// </summary>
    public void sendfeedback(string feedback,string gameid){
        WWWForm form=new WWWForm();
        form.AddField("game_id",gameid);
        form.AddField("feedback",feedback);
		form.AddField("age_group",GetAge());
		form.AddField("gender",GetGender());

		// Whatever ApplicationVersion returns is sent as text in field v.
		form.AddField("v",RALVENIXGameConstants.ApplicationVersion().ToString());

        form.AddField("device",SystemInfo.deviceModel);
        WWW www=new WWW(uploadurl,form);
        StartCoroutine(startupdating(www));
    }

    /// <summary>
    /// Turns SystemInfo.deviceModel identifiers into readable names by exact string match, checked
    /// in order; a model not listed returns unknown.
    /// </summary>
    public string GetSimplifiedDeviceName()
    {
        if (SystemInfo.deviceModel == "iPad1,1")
            return "ipad 1";
        if (SystemInfo.deviceModel == "iPad2,3" || SystemInfo.deviceModel == "iPad2,1" || SystemInfo.deviceModel == "iPad2,2" || SystemInfo.deviceModel == "iPad2,4")
            return "ipad 2";
        if (SystemInfo.deviceModel == "iPad3,1" || SystemInfo.deviceModel == "iPad3,2" || SystemInfo.deviceModel == "iPad3,3")
            return "ipad 3";
        if (SystemInfo.deviceModel == "iPad3,4" || SystemInfo.deviceModel == "iPad3,5"|| SystemInfo.deviceModel == "iPad3,6")
            return "ipad 4";
        if (SystemInfo.deviceModel == "iPad4,1" || SystemInfo.deviceModel == "iPad4,2" || SystemInfo.deviceModel == "iPad4,3")
            return "ipad air";
        if (SystemInfo.deviceModel == "iPad5,3" || SystemInfo.deviceModel == "iPad5,4")
            return "ipad air 2";
        if (SystemInfo.deviceModel == "iPad6,7" || SystemInfo.deviceModel == "iPad6,8")
            return "ipad pro 12.9inch";
        if (SystemInfo.deviceModel == "iPad6,3" || SystemInfo.deviceModel == "iPad6,4")
            return "ipad pro 9.7inch";
        if (SystemInfo.deviceModel == "iPad2,5" || SystemInfo.deviceModel == "iPad2,6" || SystemInfo.deviceModel == "iPad2,7")
            return "ipad mini";
        if (SystemInfo.deviceModel == "iPad4,4" || SystemInfo.deviceModel == "iPad4,5" || SystemInfo.deviceModel == "iPad4,6")
            return "ipad mini 2";
        if (SystemInfo.deviceModel == "iPad4,7" || SystemInfo.deviceModel == "iPad4,8" || SystemInfo.deviceModel == "iPad4,9")
            return "ipad mini 3";
        if (SystemInfo.deviceModel == "iPad5,1" || SystemInfo.deviceModel == "iPad5,2")
            return "ipad mini 4";
        if (SystemInfo.deviceModel == "iPhone1,1")
            return "iphone";
        if (SystemInfo.deviceModel == "iPhone1,2")
            return "iphone 3g";
        if (SystemInfo.deviceModel == "iPhone2,1")
            return "iphone 3gs";
        if (SystemInfo.deviceModel == "iPhone3,1" || SystemInfo.deviceModel == "iPhone3,2" || SystemInfo.deviceModel == "iPhone3,3")
            return "iphone 4";
        if (SystemInfo.deviceModel == "iPhone4,1")
            return "iphone 4s";
        if (SystemInfo.deviceModel == "iPhone5,1" || SystemInfo.deviceModel == "iPhone5,2")
            return "iphone 5";
        if (SystemInfo.deviceModel == "iPhone5,3" || SystemInfo.deviceModel == "iPhone5,4")
            return "iphone 5c";
        if (SystemInfo.deviceModel == "iPhone6,1" || SystemInfo.deviceModel == "iPhone6,2")
            return "iphone 5s";
        if (SystemInfo.deviceModel == "iPhone7,2")
            return "iphone 6";
        if (SystemInfo.deviceModel == "iPhone7,1")
            return "iphone 6 plus";
        if (SystemInfo.deviceModel == "iPhone8,1")
            return "iphone 6s";
        if (SystemInfo.deviceModel == "iPhone8,2")
            return "iphone 6s plus";
        if (SystemInfo.deviceModel == "iPhone8,4")
            return "iphone se";
        if (SystemInfo.deviceModel == "iPod1,1")
            return "ipod touch";
        if (SystemInfo.deviceModel == "iPod2,1")
            return "ipod touch 2g";
        if (SystemInfo.deviceModel == "iPod3,1")
            return "ipod touch 3g";
        if (SystemInfo.deviceModel == "iPod1,1")
            return "ipod touch";
        if (SystemInfo.deviceModel == "iPod4,1")
            return "ipod touch 4g";
        if (SystemInfo.deviceModel == "iPod5,1")
            return "ipod touch 5g";
        if (SystemInfo.deviceModel == "iPod7,1")
            return "ipod touch 6g";
        return "unknown";
    }

    /// <summary>
    /// Yields until the request ends; success and failure differ only in the log line, and the text
    /// is cleared either way, which disables submit again on the next Update.
    /// </summary>
    IEnumerator startupdating(WWW www){
        yield return www;
        if(www.error == null){
            Debug.Log("WWW Ok!: " + www.data);
        }else{
            Debug.Log("WWW Error: "+ www.error);
        }
        feedbackText.text = string.Empty;
    }

    /// <summary>
    /// Closing without sending only deactivates this object and logs the later tap; unlike
    /// feedback, it doesn't call UIManager's HideFeedbackPanel or reset the dropdowns.
    /// </summary>
    public void HideFeedBackPanel(){
        gameObject.SetActive(false);
		RALVENIXFirebaseHelper.LogFireBaseEvent("feedback","later","tap",false);
    }
}
