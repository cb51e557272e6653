// Stand-in for UI Extensions' [ReadOnly] inspector attribute: a marker with no effect outside the editor.
using System;

namespace UnityEngine.UI.Extensions
{
	[AttributeUsage(AttributeTargets.Field)]
	public class ReadOnlyAttribute : Attribute
	{
	}
}
