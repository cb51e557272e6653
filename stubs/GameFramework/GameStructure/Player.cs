// Stand-in for the Game Framework's Player: the player's variables and counters, kept in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

namespace GameFramework.GameStructure
{
	public class Player
	{
		const string Prefix = "Player.";
		readonly Dictionary<string, Counter> _counters = new Dictionary<string, Counter>();

		public Variables Variables { get; } = new Variables(Prefix + "Variable.");

		/// <summary>The named counter, read from PlayerPrefs (default 0) on first use.</summary>
		public Counter GetCounter(string name)
		{
			if (!_counters.TryGetValue(name, out var counter))
				_counters[name] = counter = new Counter(Prefix + "Counter." + name);
			return counter;
		}

		public void UpdatePlayerPrefs()
		{
			Variables.UpdatePlayerPrefs();
			foreach (var counter in _counters.Values)
				counter.UpdatePlayerPrefs();
		}
	}

	public class Counter
	{
		readonly string _key;
		float _amount;

		internal Counter(string key)
		{
			_key = key;
			_amount = FloatAmountSaved = PlayerPrefs.GetFloat(key, 0);
		}

		/// <summary>The amount as last saved to (or read from) PlayerPrefs.</summary>
		public float FloatAmountSaved { get; private set; }

		public void Set(float amount)
		{
			_amount = amount;
		}

		internal void UpdatePlayerPrefs()
		{
			PlayerPrefs.SetFloat(_key, _amount);
			FloatAmountSaved = _amount;
		}
	}
}
