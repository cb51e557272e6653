// Stand-in for UI Extensions' UI_ScrollRectOcclusion: nothing is drawn, so Init has nothing to do.
namespace UnityEngine.UI.Extensions
{
	public class UI_ScrollRectOcclusion : MonoBehaviour
	{
		public void Init()
		{
		}
	}
}
