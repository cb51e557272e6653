// Stand-in for Firebase Analytics: each event and user property is logged and kept in a public list for tests.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public class Parameter
	{
		public readonly string Name;
		public readonly object Value;

		public Parameter(string parameterName, string parameterValue)
		{
			Name = parameterName;
			Value = parameterValue;
		}

		public Parameter(string parameterName, long parameterValue)
		{
			Name = parameterName;
			Value = parameterValue;
		}

		public Parameter(string parameterName, double parameterValue)
		{
			Name = parameterName;
			Value = parameterValue;
		}

		public override string ToString()
		{
			return Name + "=" + System.Convert.ToString(Value, CultureInfo.InvariantCulture);
		}
	}

	public class LoggedEvent
	{
		public readonly string Name;
		public readonly Parameter[] Parameters;

		public LoggedEvent(string name, Parameter[] parameters)
		{
			Name = name;
			Parameters = parameters;
		}

		/// <summary>The value of the named parameter, or null.</summary>
		public object this[string parameterName]
		{
			get
			{
				Parameter p = Parameters.FirstOrDefault(x => x.Name == parameterName);
				return p == null ? null : p.Value;
			}
		}

		public override string ToString()
		{
			return Name + "(" + string.Join(", ", Parameters.Select(p => p.ToString())) + ")";
		}
	}

	public static class FirebaseAnalytics
	{
		/// <summary>Every event logged, in order.</summary>
		public static readonly List<LoggedEvent> Events = new List<LoggedEvent>();

		/// <summary>Every user property set, in order.</summary>
		public static readonly List<KeyValuePair<string, string>> UserProperties = new List<KeyValuePair<string, string>>();

		public static void LogEvent(string name)
		{
			LogEvent(name, new Parameter[0]);
		}

		public static void LogEvent(string name, string parameterName, string parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void LogEvent(string name, string parameterName, int parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void LogEvent(string name, string parameterName, long parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void LogEvent(string name, string parameterName, double parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			LoggedEvent e = new LoggedEvent(name, parameters ?? new Parameter[0]);
			Events.Add(e);
			Debug.Log("Analytics event: " + e);
		}

		public static void SetUserProperty(string name, string property)
		{
			// Setting a name again appends another pair instead of replacing the first, and a null
			// value is kept as an entry, whereas Firebase keeps one value per property and clears
			// it on null.
			UserProperties.Add(new KeyValuePair<string, string>(name, property));
			Debug.Log("Analytics user property: " + name + "=" + property);
		}
	}
}
