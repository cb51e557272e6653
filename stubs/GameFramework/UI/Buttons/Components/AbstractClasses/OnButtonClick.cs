// Stand-in for the Game Framework's OnButtonClick: calls OnClick when the Button on the same object is tapped.
using UnityEngine;
using UnityEngine.UI;

namespace GameFramework.UI.Buttons.Components.AbstractClasses
{
	[RequireComponent(typeof(Button))]
	public abstract class OnButtonClick : MonoBehaviour
	{
		protected virtual void Awake()
		{
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		public abstract void OnClick();
	}
}
