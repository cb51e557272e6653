/*
 * Tab for one academy difficulty. On click it moves the grid scroller to the first academy level
 * of that difficulty and switches to that difficulty's page. The label is localised from
 * "Difficulty" plus the enum's integer value, and ChangeTextColor shows the on or off state in
 * black or white.
 */
using UnityEngine;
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
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameFramework.Localisation;


public class GridLayoutPagination : MonoBehaviour, IPointerClickHandler {

    public ACADEMYDIFFICULTY Difficulty;

    public GridScroller hss;

    Text _buttonText;

    void Awake()
    {
        _buttonText = GetComponentInChildren<Text>();
        // Example: a difficulty whose value is 2 looks up the key "Difficulty2".
        _buttonText.text = GlobalLocalisation.GetText("Difficulty" + ((int)Difficulty).ToString(), null, false);
    }

    public void ChangeTextColor(bool isOn)
    {
        if (isOn)
        {
            _buttonText.color = Color.black;
        }
        else
        {
            _buttonText.color = Color.white;
        }
    }

    /// <summary>
    /// Index of the first academy level with a matching difficulty, or 0 when none matches, which
    /// lands on the very first level.
    /// </summary>
    public int LevelIndex
    {
        get
        {
            Debug.Log("Levels " + Singleton<GameManager>.Instance.Worlds.Items[(int)GameMode.Academy].Levels.Items.Length);
            // Searches only the academy world; each level there must be an AcademyLevel or the cast
            // throws.
            for(int i = 0; i< Singleton<GameManager>.Instance.Worlds.Items[(int)GameMode.Academy].Levels.Items.Length; i++)
            {
                AcademyLevel a = (AcademyLevel)Singleton<GameManager>.Instance.Worlds.Items[(int)GameMode.Academy].Levels.Items[i];
                if(a.Difficulty == Difficulty)
                {
                    return i;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// The page number is the difficulty's enum value, so difficulties must be declared in page
    /// order.
    /// </summary>
    public int page
    {
        get
        {
            return (int)Difficulty;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks do nothing when no scroller is assigned.
        if (hss != null)
        {
            hss.currentIndex = LevelIndex;
            hss.OnCurrentScreenChange(page);
        }
    }
}
