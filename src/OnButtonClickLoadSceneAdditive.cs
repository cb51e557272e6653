/*
 * Button handler that loads a scene by name when clicked.
 */
using GameFramework.UI.Buttons.Components.AbstractClasses;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Button))]
[AddComponentMenu("Game Framework/UI/Buttons/OnButtonClickLoadSceneAdditive")]
public class OnButtonClickLoadSceneAdditive : OnButtonClick 
{
    [Tooltip("The name of the scene to load when the button is clicked.")]
	public string SceneName;

    public override void OnClick()
	{
		// Additive mode leaves currently loaded scenes in place rather than replacing them.
		SceneManager.LoadScene (SceneName, LoadSceneMode.Additive);
	}
}
