/*
 * Builds one button under this object for each supported language, labelled with the upper-cased
 * language code, and marks the current language as the selected segment. Buttons are created in
 * SupportedLanguages order, so a segment index equals a language index. Start points a snap
 * scroller at the same index, and LanguageChanged maps a clicked index back to a language and logs
 * the choice to Firebase.
 */
using UnityEngine;
using System;
using UnityEngine.UI.Extensions;
using UnityEngine.Scripting;
using GameFramework.GameStructure.Characters.Components;
using GameFramework.GameStructure.Characters.ObjectModel;
using GameFramework.GameStructure.Worlds.ObjectModel;
using GameFramework.GameStructure.Levels.ObjectModel;
using GameFramework.GameStructure.Levels.Components;
using UnityEngine.SceneManagement;
using GameFramework.GameObjects.Components;
using GameFramework.GameObjects;
using GameFramework.GameStructure;
using GameFramework.GameStructure.Levels.LevelParts;
using GameFramework.Localisation;

public class CreateLanguageButtons : MonoBehaviour
{
    /// <summary>
    /// A prefab that will be created for all GameItems.
    /// </summary>
    [Tooltip("A prefab that will be created for all GameItems.")]
    public GameObject Prefab;

    /// <summary>
    /// Index of the current language in SupportedLanguages. It is -1 when the language is not in
    /// the list, since Array.IndexOf returns -1 on no match.
    /// </summary>
    private int selectedLang;

    void Awake() {
        for (var index = 0; index < GlobalLocalisation.SupportedLanguages.Length; index++)
        {
            var languageButton = Instantiate(Prefab);
            languageButton.transform.SetParent(transform, false);
            languageButton.GetComponentInChildren<UnityEngine.UI.Text>().text = GlobalLocalisation.SupportedLanguages[index].ToUpper();
        }

        selectedLang = Array.IndexOf(GlobalLocalisation.SupportedLanguages, GlobalLocalisation.Language);
        GetComponent<UnityEngine.UI.Extensions.SegmentedControl>().selectedSegmentIndex = selectedLang;
    }

    /// <summary>
    /// Start runs after every Awake in the scene, so the language buttons already exist when the
    /// scroller collects its elements.
    /// </summary>
    void Start() {
        var scroller = FindObjectOfType<ScrollRectSnapElement>();
        if (scroller) {
            scroller.GetElements();
            scroller.currentIndex = selectedLang;
            scroller.CanMove = true;
        }
    }

    public void LanguageChanged(int index)
	{
	    GlobalLocalisation.Language = GlobalLocalisation.SupportedLanguages[index];
        RALVENIXFirebaseHelper.LogFireBaseEvent("select_language", "screen", "home_screen", false);
        RALVENIXFirebaseHelper.LogFireBaseEvent("select_language", "language", GlobalLocalisation.Language.ToLower(), false);
    }
}
