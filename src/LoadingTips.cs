using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loading screen: loaded on its own, it loads RALVENIXGameConstants.LevelSceneToLoad; added over
/// a menu, the menu loads its own target.
/// </summary>
public class LoadingTips : MonoBehaviour
{
	void Start()
	{
		if (SceneManager.sceneCount == 1)
		{
			SceneManager.LoadScene(RALVENIXGameConstants.LevelSceneToLoad);
		}
	}
}
