// Stand-in for the Game Framework's World asset: a numbered, lockable chapter holding its levels.
using GameFramework.GameStructure.Levels.ObjectModel;

namespace GameFramework.GameStructure.Worlds.ObjectModel
{
	public class World : GameItem
	{
		public GameItemManager<Level> Levels { get; set; }

		protected override string IdentifierBase { get { return "W"; } }
	}
}
