using System;

/// <summary>
/// Reads an enum value back from its saved or catalogue name.
/// </summary>
public static class EnumHelper
{
	/// <summary>
	/// A null, empty or unknown name gives defaultValue. Names match exactly, case included.
	/// </summary>
	public static T ToEnum<T>(string value, T defaultValue) where T : struct
	{
		if (string.IsNullOrEmpty(value) || !Enum.IsDefined(typeof(T), value))
		{
			return defaultValue;
		}
		return (T)Enum.Parse(typeof(T), value);
	}
}
