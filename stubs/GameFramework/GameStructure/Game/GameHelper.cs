// Stand-in for the Game Framework's GameHelper.
using GameFramework.GameObjects.Components;

namespace GameFramework.GameStructure.Game
{
	public static class GameHelper
	{
		/// <summary>Whether the selected level is the last one of the selected world.</summary>
		public static bool IsCurrentLevelLastInWorld()
		{
			GameManager manager = Singleton<GameManager>.Instance;
			return manager.Levels.Selected.Number == manager.WorldLevelNumbers[manager.Worlds.Selected.Number - 1].Max;
		}
	}
}
