// Stand-in for the Game Framework's Level asset: a numbered, lockable level with the stars won.
using UnityEngine;

namespace GameFramework.GameStructure.Levels.ObjectModel
{
	public class Level : GameItem
	{
		public int StarsWon { get; set; }

		protected override string IdentifierBase { get { return "L"; } }

		internal override void LoadPlayerPrefs()
		{
			base.LoadPlayerPrefs();
			StarsWon = PlayerPrefs.GetInt(PrefsKey("StarsWon"), StarsWon);
		}

		public override void UpdatePlayerPrefs()
		{
			base.UpdatePlayerPrefs();
			PlayerPrefs.SetInt(PrefsKey("StarsWon"), StarsWon);
		}
	}
}
