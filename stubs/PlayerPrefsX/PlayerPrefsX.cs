// Stand-in for PlayerPrefsX: bools and arrays kept in PlayerPrefs under the given key (a bool as the int 0
// or 1, an array as its JSON text in a string).
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static bool GetBool(string name, bool defaultValue = false)
	{
		return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) != 0;
	}

	public static void SetIntArray(string key, int[] intArray)
	{
		SetArray(key, intArray);
	}

	public static int[] GetIntArray(string key)
	{
		return GetArray(key, new int[0]);
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		return GetArray(key, Filled(defaultValue, defaultSize));
	}

	public static void SetFloatArray(string key, float[] floatArray)
	{
		SetArray(key, floatArray);
	}

	public static float[] GetFloatArray(string key)
	{
		return GetArray(key, new float[0]);
	}

	public static void SetBoolArray(string key, bool[] boolArray)
	{
		SetArray(key, boolArray);
	}

	public static bool[] GetBoolArray(string key)
	{
		return GetArray(key, new bool[0]);
	}

	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		return GetArray(key, Filled(defaultValue, defaultSize));
	}

	public static void SetStringArray(string key, string[] stringArray)
	{
		SetArray(key, stringArray);
	}

	public static string[] GetStringArray(string key)
	{
		return GetArray(key, new string[0]);
	}

	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return GetArray(key, Filled(defaultValue, defaultSize));
	}

	static void SetArray<T>(string key, T[] array)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(array));
	}

	// The stored array, or the default when nothing is stored under the key.
	static T[] GetArray<T>(string key, T[] defaultArray)
	{
		if (!PlayerPrefs.HasKey(key))
			return defaultArray;
		return JsonSerializer.Deserialize<T[]>(PlayerPrefs.GetString(key)) ?? defaultArray;
	}

	static T[] Filled<T>(T value, int size)
	{
		T[] array = new T[size];
		for (int i = 0; i < size; i++)
			array[i] = value;
		return array;
	}
}
