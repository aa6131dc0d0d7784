// The scene table: per scene, which objects carry which scripts, the public fields that need a
// real object, clip lengths and clip-end events; the prefabs and the Resources prefabs. Scenes
// are not written, so every other object is a placeholder that the scripts make by looking it up.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The prefabs the spawn command can place, by name.
    /// </summary>
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// The path a spawned prefab is handed by SetPath, as the scripts' own spawners hand one.
    /// </summary>
    public static readonly Dictionary<GameObject, GameObject> paths = new Dictionary<GameObject, GameObject>();

    public static void Register()
    {
        prefabs.Clear();
        paths.Clear();
        Engine.Resource("MogaControllerManager", Engine.Prefab("MogaControllerManager").AddComponent<Moga_ControllerManager>().gameObject);
        Engine.Resource("StartUpGameObject", Engine.Prefab("StartUpGameObject").AddComponent<InAppStore>().gameObject);
        Menus();
        Upgrades();
        EndScreen();
        Map();
        Play();
        Enemies();
    }

    static partial void Menus();

    static partial void Upgrades();

    static partial void EndScreen();

    static partial void Map();

    static partial void Play();

    static partial void Enemies();

    public static GameObject Spawn(GameObject prefab, Vector3 position)
    {
        var go = Object.Instantiate(prefab, position, prefab.transform.rotation);
        GameObject path;
        if (paths.TryGetValue(prefab, out path))
        {
            go.SendMessage("SetPath", path);
        }
        return go;
    }

    /// <summary>
    /// A scene object with a script on it.
    /// </summary>
    static T Put<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A clip's length and the method sent to the object when it ends.
    /// </summary>
    static void Clip(GameObject go, string clip, float length, string endEvent = null)
    {
        go.GetComponent<Animation>().SetClip(clip, length, endEvent);
    }
}
