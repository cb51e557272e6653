// Stand-in for the Game Framework's DialogInstance: a dialog object that is shown, closed with a result, and reports to its done callback.
using System;
using GameFramework.Localisation;
using UnityEngine;

namespace GameFramework.UI.Dialogs.Components
{
	public class DialogInstance : MonoBehaviour
	{
		public enum DialogButtonsType
		{
			Custom,
			Ok
		}

		public enum DialogResults
		{
			None,
			OK,
			Cancel
		}

		Action<DialogInstance> _doneCallback;
		bool _destroyOnClose;

		public bool IsShown { get; private set; }
		public DialogResults DialogResult { get; private set; }
		public DialogButtonsType ButtonsType { get; private set; }
		/// <summary>The texts shown: given directly, or looked up by their localisation keys.</summary>
		public string Title { get; private set; }
		public string Text { get; private set; }
		public string Text2 { get; private set; }
		public Sprite Sprite { get; private set; }

		public void Show(string title, string titleKey, string text, string textKey, string text2, string text2Key, Sprite sprite,
			Action<DialogInstance> doneCallback, bool destroyOnClose, DialogButtonsType dialogButtons, string[] customButtonTexts = null)
		{
			Title = title ?? (titleKey != null ? GlobalLocalisation.GetText(titleKey) : null);
			Text = text ?? (textKey != null ? GlobalLocalisation.GetText(textKey) : null);
			Text2 = text2 ?? (text2Key != null ? GlobalLocalisation.GetText(text2Key) : null);
			Sprite = sprite;
			_doneCallback = doneCallback;
			_destroyOnClose = destroyOnClose;
			ButtonsType = dialogButtons;
			DialogResult = DialogResults.None;
			IsShown = true;
			gameObject.SetActive(true);
		}

		public void DoneOk()
		{
			Done(DialogResults.OK);
		}

		public void DoneCancel()
		{
			Done(DialogResults.Cancel);
		}

		/// <summary>Closes a shown dialog with the result, then calls the done callback.</summary>
		void Done(DialogResults result)
		{
			if (!IsShown)
				return;
			DialogResult = result;
			IsShown = false;
			gameObject.SetActive(false);
			if (_doneCallback != null)
				_doneCallback(this);
			if (_destroyOnClose)
				Destroy(gameObject);
		}
	}
}
