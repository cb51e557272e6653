/*
 * Logs a configured Firebase event each time the Button on this object is clicked, and once at
 * Start if FireOnStart is set. A Button component is required. FireAnEvent is virtual so that
 * subclasses can act before logging.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireAnalyticsEvent : MonoBehaviour {

    public string EventLabel;
    public string EventParameter;
    public string EventValue;

    Button _b;

    public bool FireOnStart;

    void Awake()
    {
        _b = GetComponent<Button>();
        _b.onClick.AddListener(() => {
            FireAnEvent();
        });
    }

    void Start()
    {
        if (FireOnStart)
        {
            FireAnEvent();
        }
    }

    public virtual void FireAnEvent()
    {
        RALVENIXFirebaseHelper.LogFireBaseEvent(EventLabel, EventParameter, EventValue, true);
    }

}
