// Stand-in for the Game Framework's named variables, kept in PlayerPrefs under a prefix.
using System.Collections.Generic;
using UnityEngine;

namespace GameFramework.GameStructure
{
	public class Variables
	{
		readonly string _prefix;
		readonly Dictionary<string, Variable<int>> _ints = new Dictionary<string, Variable<int>>();
		readonly Dictionary<string, Variable<string>> _strings = new Dictionary<string, Variable<string>>();

		public Variables(string prefix)
		{
			_prefix = prefix;
		}

		/// <summary>The named int variable, read from PlayerPrefs (default 0) on first use.</summary>
		public Variable<int> GetInt(string name)
		{
			if (!_ints.TryGetValue(name, out var variable))
				_ints[name] = variable = new Variable<int> { Value = PlayerPrefs.GetInt(_prefix + name, 0) };
			return variable;
		}

		/// <summary>The named string variable, read from PlayerPrefs (default "") on first use.</summary>
		public Variable<string> GetString(string name)
		{
			if (!_strings.TryGetValue(name, out var variable))
				_strings[name] = variable = new Variable<string> { Value = PlayerPrefs.GetString(_prefix + name, "") };
			return variable;
		}

		public void UpdatePlayerPrefs()
		{
			foreach (var pair in _ints)
				PlayerPrefs.SetInt(_prefix + pair.Key, pair.Value.Value);
			foreach (var pair in _strings)
				PlayerPrefs.SetString(_prefix + pair.Key, pair.Value.Value);
		}
	}

	public class Variable<T>
	{
		public T Value { get; set; }
	}
}
