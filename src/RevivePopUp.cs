/*
 * Counts down a revive window in real time while enabled, updating a number and a filling ring
 * each frame; each enable restarts the countdown and hides the banner ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevivePopUp : MonoBehaviour {

    public int ReviveDuration;
    private float startTime;
    public bool isCounting;

    public Text CounterText;
    public Image RingFill;

    public static RevivePopUp instance;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {   
        if(instance == null)
        {
            instance = this;
        }

        // Unscaled time keeps the countdown running while the game's time scale is 0.
        startTime = Time.unscaledTime;
        isCounting = true;
        RALVENIXAdHelper.ToggleBanner (false);

    }

    void Update () {
        if (isCounting)
        {
            // On reaching zero, counting stops without a final redraw, so the text keeps its last
            // value, 1.
            if (TimeRemaining() <= 0)
            {
                isCounting = false;
            }
            else
            {
                CounterText.text = TimeRemaining().ToString("D1");
                // With ReviveDuration 5 and 1.3 s elapsed, remaining is 4 and the fill is 1 − 4/5
                // = 0.2.
                RingFill.fillAmount = 1 - (float)TimeRemaining() / (float)ReviveDuration;
            }
        }
    }

    int TimeRemaining()
    {
        // Rounds up, so the counter shows 5 for the whole first second of a 5-second window.
        return Mathf.CeilToInt(ReviveDuration - (Time.unscaledTime - startTime));
    }
}
