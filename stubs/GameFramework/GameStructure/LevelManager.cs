// Stand-in for the Game Framework's LevelManager: the level being played and its pause.
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure.Levels.ObjectModel;
using GameFramework.UI.Dialogs.Components;
using UnityEngine;

namespace GameFramework.GameStructure
{
	public class LevelManager : Singleton<LevelManager>
	{
		/// <summary>The level being played: the selected one when this manager starts.</summary>
		public Level Level { get; set; }

		protected override void GameSetup()
		{
			if (GameManager.Instance)
				Level = GameManager.Instance.Levels.Selected;
		}

		/// <summary>Sets the time scale (0 stops game time) and shows the pause window if asked and present.</summary>
		public void PauseLevel(bool showPauseWindow, float timeScale)
		{
			Time.timeScale = timeScale;
			if (showPauseWindow && PauseWindow.Instance)
				PauseWindow.Instance.Show();
		}
	}
}
