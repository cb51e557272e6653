// Stand-in for the Game Framework's PauseWindow: a dialog that stops game time while shown.
using GameFramework.GameObjects.Components;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameFramework.UI.Dialogs.Components
{
	[RequireComponent(typeof(DialogInstance))]
	public class PauseWindow : Singleton<PauseWindow>
	{
		DialogInstance _dialogInstance;

		/// <summary>The DialogInstance on the same object.</summary>
		public DialogInstance DialogInstance
		{
			get
			{
				if (!_dialogInstance)
					_dialogInstance = GetComponent<DialogInstance>();
				return _dialogInstance;
			}
		}

		public virtual void Show()
		{
			Time.timeScale = 0;
			DialogInstance.Show(null, null, null, null, null, null, null, null, false, DialogInstance.DialogButtonsType.Custom);
		}

		public virtual void Resume()
		{
			Time.timeScale = 1;
			DialogInstance.DoneOk();
		}

		/// <summary>Closes the window and loads the active scene again.</summary>
		public virtual void Restart()
		{
			Time.timeScale = 1;
			DialogInstance.DoneCancel();
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
