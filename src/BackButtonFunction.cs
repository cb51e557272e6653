using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the back buttons: a tap on its Button, or the device back key while its scene is the
/// last one loaded, calls GoBack. Each screen it wakes in becomes RALVENIXGameConstants.CurrentScene,
/// and the screen before it PreviousScene.
/// </summary>
public class BackButtonFunction : MonoBehaviour
{
	[Tooltip("Scene to load on back; empty lets a subclass choose.")]
	public string SceneName;
	[Tooltip("Open popups are closed one per back press before the screen is left.")]
	public GameObject[] PopupsToDisable = new GameObject[0];

	protected virtual void Awake()
	{
		RALVENIXGameConstants.ShiftScenes(gameObject.scene);
		Button button = GetComponent<Button>();
		if (button)
		{
			button.onClick.AddListener(GoBack);
		}
	}

	protected virtual void Update()
	{
		// Only the top screen, the last scene loaded, answers the back key.
		if (Input.GetKeyDown(KeyCode.Escape) && SceneManager.GetSceneAt(SceneManager.sceneCount - 1) == gameObject.scene)
		{
			GoBack();
		}
	}

	public virtual void GoBack()
	{
		foreach (GameObject popup in PopupsToDisable)
		{
			if (popup.activeSelf)
			{
				popup.SetActive(false);
				return;
			}
		}
		if (!string.IsNullOrEmpty(SceneName))
		{
			SceneManager.LoadScene(SceneName);
		}
	}
}
