/*
 * Condition for the framework's EnableDisableGameObject base. It is met only when the mode chosen
 * in the inspector equals the shared current game mode, so an object can appear for one mode and
 * stay hidden in the others.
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

public class EnableOnChapterSelected : EnableDisableGameObject
{
    public GameMode _gameModeToCheck;

    public override bool IsConditionMet()
    {

        return _gameModeToCheck == RALVENIXGameConstants.gameMode;
    }
}
