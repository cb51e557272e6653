// Stand-in for the Game Framework's number range: the first and last level number of a world.
namespace GameFramework.GameStructure
{
	public class MinMax
	{
		public int Min;
		public int Max;
	}
}
