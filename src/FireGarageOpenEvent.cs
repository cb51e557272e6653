/*
 * Stores EventValue as the garage source, then logs the same event as its base.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireGarageOpenEvent : FireAnalyticsEvent {
    public override void FireAnEvent()
    {
        RALVENIXGameConstants.garageSource = EventValue;
        base.FireAnEvent();
    }
}
