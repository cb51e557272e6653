/*
 * Makes its Button record a chosen menu state in a static setting and then load the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class OpenMenuState : MonoBehaviour
{
    Button _button;
    public MENUSTATE _menu;
    // Use this for initialization
    void Awake()
    {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(() =>
        {
            LoadMenuState();
        });
    }
    void LoadMenuState()
    {
        // Stored statically so the value outlives the scene load.
        RALVENIXGameConstants.MainMenuState = _menu;
        SceneManager.LoadScene("Menu");
    }

}
