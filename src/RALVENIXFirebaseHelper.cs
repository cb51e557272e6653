using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;

/// <summary>
/// Reports analytics to Firebase. An event's parameters are gathered call by call and sent as one
/// event by the call whose last argument is true. A call for another event, or one that repeats a
/// parameter already gathered, first sends what was gathered, and what is still gathered at the end
/// of the frame is sent then, so a single call without true is not held back.
/// </summary>
public static class RALVENIXFirebaseHelper
{
	static string pendingEvent;
	static List<string> pendingNames = new List<string>();
	static List<Parameter> pendingParameters = new List<Parameter>();

	static RALVENIXFirebaseHelper()
	{
		Application.onBeforeRender += SendPendingEvent;
	}

	public static void LogFireBaseEvent(string eventName)
	{
		SendPendingEvent();
		FirebaseAnalytics.LogEvent(eventName);
	}

	public static void LogFireBaseEvent(string eventName, string parameterName, string value, bool isLastParameter = false)
	{
		AddParameter(eventName, parameterName, new Parameter(parameterName, value), isLastParameter);
	}

	public static void LogFireBaseEvent(string eventName, string parameterName, int value, bool isLastParameter = false)
	{
		AddParameter(eventName, parameterName, new Parameter(parameterName, value), isLastParameter);
	}

	public static void UserProperty(string propertyName, string value)
	{
		FirebaseAnalytics.SetUserProperty(propertyName, value);
	}

	static void AddParameter(string eventName, string parameterName, Parameter parameter, bool isLastParameter)
	{
		if (eventName != pendingEvent || pendingNames.Contains(parameterName))
		{
			SendPendingEvent();
		}
		pendingEvent = eventName;
		pendingNames.Add(parameterName);
		pendingParameters.Add(parameter);
		if (isLastParameter)
		{
			SendPendingEvent();
		}
	}

	static void SendPendingEvent()
	{
		if (pendingEvent == null)
		{
			return;
		}
		FirebaseAnalytics.LogEvent(pendingEvent, pendingParameters.ToArray());
		pendingEvent = null;
		pendingNames.Clear();
		pendingParameters.Clear();
	}
}
