// Stand-in for the Game Framework's LevelButton: shows a level's lock state and handles its tap.
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure.Levels.ObjectModel;
using UnityEngine;
using UnityEngine.UI;

namespace GameFramework.GameStructure.Levels.Components
{
	public class LevelButton : MonoBehaviour
	{
		[Tooltip("Number of the level this button stands for, looked up in GameManager's Levels.")]
		public int Number;
		public GameObject LockedDisplay;

		public GameItem GameItem { get; private set; }

		public T GetGameItem<T>() where T : GameItem
		{
			return (T)GameItem;
		}

		protected virtual void Start()
		{
			GameItem = GameManager.Instance.Levels.GetItem(Number);
			Button button = GetComponent<Button>();
			if (button)
				button.onClick.AddListener(OnClick);
			SetupDisplay();
		}

		void OnClick()
		{
			if (GameItem.IsUnlocked)
				ClickUnlocked();
		}

		public virtual void SetupDisplay()
		{
			GameObjectHelper.SafeSetActive(LockedDisplay, !GameItem.IsUnlocked);
		}

		/// <summary>Tap on an unlocked level: selects it.</summary>
		public virtual void ClickUnlocked()
		{
			GameManager.Instance.Levels.Selected = GetGameItem<Level>();
		}
	}
}
