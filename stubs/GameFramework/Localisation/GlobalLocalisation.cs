// Stand-in for the Game Framework's GlobalLocalisation: texts by key from the table in Resources, in the saved language.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameFramework.Localisation
{
	/// <summary>
	/// The table is the JSON TextAsset Resources/Localisation: { "Languages": [ "English", ... ],
	/// "Texts": { key: [ one text per language, in that order ], ... } }. The first language is the default.
	/// </summary>
	public static class GlobalLocalisation
	{
		const string TablePath = "Localisation";
		const string LanguageKey = "Language";

		class Table
		{
			public string[] Languages { get; set; }
			public Dictionary<string, string[]> Texts { get; set; }
		}

		static Table _table;

		static Table LoadedTable
		{
			get
			{
				if (_table == null)
					_table = JsonSerializer.Deserialize<Table>(Resources.Load<TextAsset>(TablePath).text);
				return _table;
			}
		}

		public static string[] SupportedLanguages
		{
			get { return LoadedTable.Languages; }
		}

		/// <summary>The current language, saved in PlayerPrefs.</summary>
		public static string Language
		{
			get { return PlayerPrefs.GetString(LanguageKey, SupportedLanguages[0]); }
			set { PlayerPrefs.SetString(LanguageKey, value); }
		}

		/// <summary>The key's text in the current language; missingReturnValue, or else the key, when there is none.</summary>
		public static string GetText(string key, string missingReturnValue = null, bool logMissing = true)
		{
			int index = Array.IndexOf(SupportedLanguages, Language);
			if (LoadedTable.Texts.TryGetValue(key, out string[] texts) && index >= 0 && index < texts.Length)
				return texts[index];
			if (logMissing)
				Debug.LogWarning("No localised text for key " + key + " in " + Language);
			return missingReturnValue ?? key;
		}
	}
}
