/*
 * Keeps an input field and a display label in step with the "PlayerName" variable of the
 * GameManager singleton's player. Awake, Start and OnEnable each copy the stored name into both UI
 * elements, so they show the current value whenever the object becomes active again. The two
 * PlayernameChanged overloads write a new name, then call UpdatePlayerPrefs and refresh the label.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;


public class SetPlayername : MonoBehaviour
{
    public InputField _playerName;
    public Text DisplayName;
    void Awake()
    {
        _playerName.text = GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value;
        DisplayName.text = GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value;

    }
    private void Start()
    {
        _playerName.text = GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value;
        DisplayName.text = GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value;
    }
    private void OnEnable()
    {
        _playerName.text = GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value;
        DisplayName.text = GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value;
    }

    /// <summary>
    /// This overload takes the name as an argument and stores it as given, an empty string
    /// included.
    /// </summary>
    public void PlayernameChanged(string name)
    {
        GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value = name;
        GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.UpdatePlayerPrefs();
        // The label is read back from the variable rather than from the argument, so it shows
        // whatever the variable holds after the write.
        DisplayName.text = GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value;
    }
    public void PlayernameChanged()
    {
        // This overload reads the text currently in the input field instead of taking an argument.
        GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value = _playerName.text;
        GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.UpdatePlayerPrefs();
        DisplayName.text = GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Player.Variables.GetString("PlayerName").Value;
    }
}
