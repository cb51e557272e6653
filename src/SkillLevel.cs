/// <summary>
/// Player skill by XP: each value is the XP total a player must pass to reach it.
/// </summary>
public enum SkillLevel
{
	ROOKIE = 0,
}
