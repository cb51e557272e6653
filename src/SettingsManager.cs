using UnityEngine;

/// <summary>
/// The Settings screen, loaded on top of the menu or a level; SettingsManager.settings is the open
/// one, which a level closes when the app is paused.
/// </summary>
public class SettingsManager : MonoBehaviour
{
	public static SettingsManager settings;

	void Awake()
	{
		settings = this;
	}
}
