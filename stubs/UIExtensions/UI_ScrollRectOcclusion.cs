// Stand-in for UI Extensions' UI_ScrollRectOcclusion: nothing is drawn, so Init only notes that it ran.
namespace UnityEngine.UI.Extensions
{
	public class UI_ScrollRectOcclusion : MonoBehaviour
	{
		public bool initialised;

		public void Init()
		{
			initialised = true;
		}
	}
}
