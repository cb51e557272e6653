/// <summary>
/// The academy's difficulty tiers in play order, each unlocking the next; EXPERT is the last. The
/// names follow the tier achievements in RALVENIXGameConstants (ACH_Novice to ACH_Expert). Names
/// are saved in unlock keys and logged lower-case; values index the tier pages and texts.
/// </summary>
public enum ACADEMYDIFFICULTY
{
	NOVICE,
	SKILLED,
	SEASONED,
	PROFICIENT,
	ADVANCED,
	EXPERT,
}
