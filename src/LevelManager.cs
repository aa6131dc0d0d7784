/*
 * Runs a level from the "Manager" object. Static fields carry the level number and the pause
 * state to every script of the scene and on to the end screen and the save slots; the instance
 * counts the enemies still alive, which each enemy lowers as it dies. In the story level
 * SuperWeapons reports each use of Salvo, Blast and Mega through ActivatedTurret,
 * ActivatedBlastOn and ActivatedSuper, so the tutorial can move on.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{

    /// <summary>
    /// Level being played, from 1; saved with the slot and raised by the end screen after a win.
    /// </summary>
    public static int Level = 1;
    /// <summary>
    /// True while the pause menu is open; enemies and super weapons stop moving.
    /// </summary>
    public static bool paused;
    /// <summary>
    /// Shared by all bombers so only one emits its trail in a given pass.
    /// </summary>
    public static bool inUse2;
    /// <summary>
    /// In the story level, true while the tutorial holds the super weapons back; SuperWeapons
    /// fires them only while it is false.
    /// </summary>
    public static bool ReadySuperWeapon;

    /// <summary>
    /// Enemies of the level still alive; each enemy that was counted lowers it when it dies.
    /// </summary>
    public int numberOfEnemys;

    /// <summary>
    /// Sent by SuperWeapons in the story level when Salvo's second gun is fired.
    /// </summary>
    public void ActivatedTurret()
    {
    }

    /// <summary>
    /// Sent by SuperWeapons in the story level when Mega is fired.
    /// </summary>
    public void ActivatedSuper()
    {
    }

    /// <summary>
    /// Sent by SuperWeapons in the story level when Blast is fired.
    /// </summary>
    public void ActivatedBlastOn()
    {
    }
}
