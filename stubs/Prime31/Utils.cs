// Stand-in for Prime31's Utils: logObject writes an object (or each item of a list) to the log.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj == null)
			{
				Debug.Log("null");
				return;
			}
			IEnumerable items = obj as IEnumerable;
			if (items == null || obj is string)
			{
				Debug.Log(obj.ToString());
				return;
			}
			List<string> texts = new List<string>();
			foreach (object item in items)
				texts.Add(item == null ? "null" : item.ToString());
			Debug.Log("[" + string.Join(", ", texts) + "]");
		}
	}
}
