// Stand-in for UI Extensions' SegmentedControl: holds the selected segment; a change of selectedSegmentIndex
// raises onValueChanged with the new index, as a tap on that segment would.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	public class SegmentedControl : MonoBehaviour
	{
		[Serializable]
		public class SegmentSelectedEvent : UnityEvent<int>
		{
		}

		public SegmentSelectedEvent onValueChanged = new SegmentSelectedEvent();

		int selected = -1;

		public int selectedSegmentIndex
		{
			get
			{
				return selected;
			}
			set
			{
				if (value == selected)
					return;
				selected = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
