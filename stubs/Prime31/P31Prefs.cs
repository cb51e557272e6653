// Stand-in for Prime31's P31Prefs: reads and writes PlayerPrefs under the same keys (a bool as the int 0 or 1).
using UnityEngine;

namespace Prime31
{
	public static class P31Prefs
	{
		public static bool hasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public static bool getBool(string key)
		{
			return PlayerPrefs.GetInt(key, 0) != 0;
		}

		public static void setBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static int getInt(string key, int defaultValue = 0)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void setInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static float getFloat(string key, float defaultValue = 0f)
		{
			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		public static void setFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}

		public static void setString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}
	}
}
