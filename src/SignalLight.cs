/// <summary>
/// The lights a traffic signal shows; a trigger pays on GREEN and fines on any other.
/// </summary>
public enum SignalLight
{
	RED,
	YELLOW,
	GREEN,
}
