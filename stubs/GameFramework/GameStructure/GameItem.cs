// Stand-in for the Game Framework's game item: the numbered, lockable asset behind a world or a level.
using UnityEngine;

namespace GameFramework.GameStructure
{
	public abstract class GameItem : ScriptableObject
	{
		public int Number { get; set; }
		public string Name { get; set; }
		public bool IsUnlocked { get; set; }

		/// <summary>Start of this item's PlayerPrefs keys, e.g. "L" gives "L3.IsUnlocked" for level 3.</summary>
		protected abstract string IdentifierBase { get; }

		protected string PrefsKey(string field)
		{
			return IdentifierBase + Number + "." + field;
		}

		/// <summary>Reads the saved state over the defaults; a missing key keeps the default.</summary>
		internal virtual void LoadPlayerPrefs()
		{
			IsUnlocked = PlayerPrefs.GetInt(PrefsKey("IsUnlocked"), IsUnlocked ? 1 : 0) == 1;
		}

		public virtual void UpdatePlayerPrefs()
		{
			PlayerPrefs.SetInt(PrefsKey("IsUnlocked"), IsUnlocked ? 1 : 0);
		}
	}
}
