// Stand-in for UnityEngine.EventSystems: the event system object and the pointer data its handlers receive.
namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current;
		public int pixelDragThreshold = 10;
	}

	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
