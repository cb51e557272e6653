/*
 * Chapter (World) asset that adds an XP unlock threshold and a flag for XP unlocking. Both are
 * serialized for the inspector and exposed through read-write properties.
 */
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
using UnityEngine;

[CreateAssetMenu(menuName= "Game Framework/DA2 Chapter", fileName = "World_x")]
public class DA2Chapter : World
{
    /// <summary>
    /// Backs XPValueToUnlock and is 0 when not set in the inspector.
    /// </summary>
    [SerializeField, Tooltip(" XP Value needed to unlock this item.")]
    private int _xpvalueToUnlock;

    /// <summary>
    /// Backs UnlockWithXP and is true by default on new assets.
    /// </summary>
    [SerializeField, Tooltip("Whether this item can be unlocked with coins.")]
    private bool _unlockWithXP = true;

    public bool UnlockWithXP { get { return _unlockWithXP; } set { _unlockWithXP = value; } }
    public int XPValueToUnlock { get { return _xpvalueToUnlock; } set { _xpvalueToUnlock = value; } }

}
