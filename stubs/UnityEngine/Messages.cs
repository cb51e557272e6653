// Stand-in for the engine's message calls: a named method (public or private) found by reflection, as Unity finds it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo Find(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			return cache[key] = found;
		}

		// Calls the method with the value when it takes one, else without; false when there is none.
		public static bool Send(object target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name, 1) ?? Find(target.GetType(), name, 0);
			if (m == null) return false;
			Call(target, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			return true;
		}

		// Calls the method and hands back its result; a thrown error is logged as the engine logs it.
		public static object Invoke(object target, string name, object value, bool hasValue)
		{
			MethodInfo m = (hasValue ? Find(target.GetType(), name, 1) : null) ?? Find(target.GetType(), name, 0);
			if (m == null)
			{
				Debug.LogError("Trying to call " + name + " on " + target + ": no such method.");
				return null;
			}
			return Call(target, m, m.GetParameters().Length == 1 ? new[] { value } : null);
		}

		static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				EngineHost.Report(e.InnerException ?? e);
				return null;
			}
			catch (ArgumentException e)
			{
				EngineHost.Report(e);
				return null;
			}
		}
	}
}
