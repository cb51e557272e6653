/*
 * Level asset for academy mode that adds a difficulty tier and a vehicle name to the framework's
 * Level. DA2LevelButton and GridLayoutPagination cast academy levels to this type to read
 * Difficulty.
 */
using UnityEngine;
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

[CreateAssetMenu(menuName = "Game Framework/Academy Level", fileName = "Level_x")]
public class AcademyLevel : Level {

    public ACADEMYDIFFICULTY Difficulty;
    public string VehicleName;

}
