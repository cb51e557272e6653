// Stand-in for the InputLite package's UnityEngine.InputLite.Actions namespace, which a script imports but never uses.
namespace UnityEngine.InputLite.Actions
{
	public static class InputLiteActions
	{
	}
}
