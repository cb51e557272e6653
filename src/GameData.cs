/// <summary>
/// State of the level being played.
/// </summary>
public static class GameData
{
	public static bool levelWon;
}
