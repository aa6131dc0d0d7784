// The scene table's upgrade hub: StartScene.
using UnityEngine;

public static partial class Scenes
{
    static partial void Upgrades()
    {
        // The bar textures the hub loads as skills rise.
        for (var i = 0; i < 8; i++)
        {
            BarTexture("Baars/scatter0" + i);
        }
        for (var i = 0; i < 5; i++)
        {
            BarTexture("Baars/barrier" + i);
            BarTexture("Baars/battery" + i);
        }

        Engine.Scene("StartScene", () =>
        {
            KeptFromBeginScene();

            // The cursor comes first, so its Update turns a pad press into a click before the hub's
            // Update reads it, in the same frame.
            Put<MogaCursorScript>("cursor");
            var camera = Put<StartScript>("Main Camera");
            camera.tag = "MainCamera";
            // Entering plays MovLeft1 forward; Back and Escape play it back, and its end then
            // takes the player to FirstScene. Load follows no clip: Play loads LoadingScene itself,
            // StartScript.Back, which Load checks, is never set, and on MovLeft1 Load would leave
            // the hub as soon as it slid in.
            Clip(camera.gameObject, "MovLeft1", 1f, "Load2");

            // The achievements panel: Flicker and FlickerOut move the holder's parent in and out
            // of view, and a drag scrolls the holder.
            var panel = new GameObject("achivments tomas");
            panel.transform.position = new Vector3(-0.5f, -41.73747f, -.55f);
            camera.achivmentHolder = Child("achivmentHolder", panel);
            camera.UpgradeIcon = new GameObject("UpgradeIcon");

            UpgradeMenus();
        });

        void BarTexture(string path)
        {
            Engine.Resource(path, new Texture { name = path.Substring(path.LastIndexOf('/') + 1) });
        }
    }

    /// <summary>
    /// A start straight at a menu scene has not passed BeginScene, which keeps the store object
    /// and reads the achievements (none in a new game).
    /// </summary>
    static void KeptFromBeginScene()
    {
        if (GameObject.Find("StartUpGameObject(Clone)") == null)
        {
            Object.DontDestroyOnLoad(Object.Instantiate(Resources.Load("StartUpGameObject")));
        }
        if (BeginScript.achievements == null)
        {
            BeginScript.achievements = new int[8];
        }
    }

    /// <summary>
    /// The upgrade menu that StartScript and Win share, with its skills as both name them.
    /// </summary>
    static void UpgradeMenus()
    {
        string[] skills = { "Scatter", "Barrier", "Capacity", "Critical", "Damage", "Dual", "DualTime", "EnergyBlast", "Freeze", "Mega", "Speed", "Stun" };

        // Each skill: its button with the level text (and the item bonus text) below it, the
        // unlock glow and particles, the bought texture and the selection frame.
        var menu = new GameObject("upgradeMenu");
        var textures = new GameObject("upgradeMenuTextures");
        var selection = new GameObject("upgradeMenuSelection");
        foreach (var skill in skills)
        {
            var button = Child(skill, menu);
            Hidden(Child(skill + "Text", button)).AddComponent<TextMesh>();
            if (skill == "Damage" || skill == "Stun" || skill == "Speed" || skill == "Critical")
            {
                Hidden(Child(skill + "Text2", button)).AddComponent<TextMesh>();
            }
            Hidden(Child(skill, button));
            Child(skill + "Particle", button).AddComponent<ParticleSystem>();
            Hidden(Child(skill, textures));
            Hidden(Child(skill, selection));
        }
        Hidden(new GameObject("ScatterBar"));
        Hidden(new GameObject("BarrierBar"));
        Hidden(new GameObject("CapacityBar"));

        // The seven items, each with its selection frame and equipped mark.
        var items = new GameObject("InvertoryMenu");
        for (var i = 1; i <= 7; i++)
        {
            Child("Item" + i, items).AddComponent<MeshRenderer>();
            Hidden(Child("Item" + i + "Sel", items));
            Clip(Hidden(Child("Item" + i + "Equip", items)), "Equip", 1f);
        }

        // Shown only with the inventory (Skills, Equip) or the shop (InAppBack).
        Switched(new GameObject("Skills"));
        Switched(new GameObject("Equip"));
        Switched(new GameObject("InAppBack"));
    }

    /// <summary>
    /// An object whose renderer is off until a script turns it on.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.AddComponent<MeshRenderer>().enabled = false;
        return go;
    }

    /// <summary>
    /// A button that is off (not drawn, not tappable) until a script turns it on.
    /// </summary>
    static void Switched(GameObject go)
    {
        Hidden(go);
        go.AddComponent<BoxCollider>().enabled = false;
    }
}
