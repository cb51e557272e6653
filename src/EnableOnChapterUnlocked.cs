/*
 * Condition for the framework's EnableDisableGameObject base, met when the world at the chosen
 * game mode's index is unlocked. It relies on GameMode values matching the order of the Worlds
 * list: a mode with value 1 reads Worlds.Items[1], and a value past the end of the list throws.
 */
using UnityEngine;
using Prime31;
using GameFramework.GameStructure.Characters.Components;
using GameFramework.GameStructure.Characters.ObjectModel;
using GameFramework.GameStructure.Worlds.ObjectModel;
using GameFramework.GameStructure.Levels.ObjectModel;
using GameFramework.GameStructure.Levels.Components;
using UnityEngine.Scripting;
using UnityEngine.SceneManagement;
using GameFramework.GameObjects;
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure;
using GameFramework.GameStructure.Levels.LevelParts;
using GameFramework.GameObjects.Components.AbstractClasses;

public class EnableOnChapterUnlocked : EnableDisableGameObject
{
    public GameMode _gameModeToCheck;

    public override bool IsConditionMet()
    {
        return Singleton<GameManager>.Instance.Worlds.Items[(int)_gameModeToCheck].IsUnlocked;
    }
}
