/*
 * Lowers the rendering resolution by a percentage chosen from the quality level, as a singleton
 * that survives scene loads. Start captures the native screen size and aspect once and applies the
 * first change. Each later ChangeResolution or RevertResolution call starts a coroutine that
 * scales from that stored size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenResManager : MonoBehaviour
{
    public static ScreenResManager instance;
    float _aspect;
    Vector2 ScreenRes;
    // Resolution scale based on the quality level
    public float lowResPercent = 0.6f;
    public float midResPercent = 0.7f;
    public float defaultResPercent = 0.8f;
    public int maxpixelWidth = 960;

    void Awake()
    {
        // A later instance destroys its own GameObject, so only the first one persists.
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    void Start()
    {
        ScreenRes.x = Screen.width;
        ScreenRes.y = Screen.height;
        Debug.Log("Setting Screen Resolution " + ScreenRes.ToString());
        _aspect = ScreenRes.x / ScreenRes.y;
        ChangeResolution();
    }
    //The resolution change for performance optimization
    public void ChangeResolution()
    {
        // QLevel 0 uses lowResPercent, 1 uses midResPercent, and any other value uses
        // defaultResPercent.
        if (RALVENIXGameConstants.QLevel == 0)
        {
            Debug.Log("Use low res");
            StartCoroutine(UpdateResolution(lowResPercent));
        }
        else if (RALVENIXGameConstants.QLevel == 1)
        {
            StartCoroutine(UpdateResolution(midResPercent));
        }
        else
        {
            StartCoroutine(UpdateResolution(defaultResPercent));
        }
    }

    IEnumerator UpdateResolution(float resPercent)
    {
        int w = (int)(ScreenRes.x * resPercent);
        int h = (int)(ScreenRes.y * resPercent);
        // For example, 1920x1080 at 0.8 gives a width of 1536, which is capped to 960, and the
        // height becomes 960 / (1920/1080) = 540.
        if (w > maxpixelWidth)
            w = maxpixelWidth;
        h = (int)(w / _aspect);
        
        Screen.SetResolution(w, h, true);
        yield return new WaitForEndOfFrame();
    }

    public void RevertResolution()
    {
        // A scale of 1 still passes through the maxpixelWidth cap.
        StartCoroutine(UpdateResolution(1f));
    }

    private void OnDisable()
    {
        
    }
}
