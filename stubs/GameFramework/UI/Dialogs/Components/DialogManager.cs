// Stand-in for the Game Framework's DialogManager: opens dialogs by prefab name.
using System;
using GameFramework.GameObjects.Components;
using UnityEngine;

namespace GameFramework.UI.Dialogs.Components
{
	public class DialogManager : Singleton<DialogManager>
	{
		/// <summary>
		/// Instantiates the dialog prefab that Resources holds under prefabName (a new object if none) and shows it;
		/// the dialog object is destroyed when it closes.
		/// </summary>
		public DialogInstance Show(string prefabName, string title, string titleKey, string text, string textKey, string text2, string text2Key,
			Sprite sprite, Action<DialogInstance> doneCallback, DialogInstance.DialogButtonsType dialogButtons)
		{
			GameObject prefab = Resources.Load<GameObject>(prefabName);
			GameObject dialogObject = prefab ? Instantiate(prefab) : new GameObject(prefabName);
			DialogInstance dialog = dialogObject.GetComponent<DialogInstance>();
			if (!dialog)
				dialog = dialogObject.AddComponent<DialogInstance>();
			dialog.Show(title, titleKey, text, textKey, text2, text2Key, sprite, doneCallback, true, dialogButtons);
			return dialog;
		}

		/// <summary>Shows a plain dialog with the text and an OK button.</summary>
		public DialogInstance ShowInfo(string text)
		{
			return Show("InfoDialog", null, null, text, null, null, null, null, null, DialogInstance.DialogButtonsType.Ok);
		}
	}
}
