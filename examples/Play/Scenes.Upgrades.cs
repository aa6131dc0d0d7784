// The scene table's upgrade hub: StartScene.
using UnityEngine;

public static partial class Scenes
{
    static partial void Upgrades()
    {
        // The skills of the upgrade menu, as StartScript names them.
        string[] skills = { "Scatter", "Barrier", "Capacity", "Critical", "Damage", "Dual", "DualTime", "EnergyBlast", "Freeze", "Mega", "Speed", "Stun" };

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
            // A start straight at this scene has not passed BeginScene, which keeps the store
            // object and reads the achievements (none in a new game).
            if (GameObject.Find("StartUpGameObject(Clone)") == null)
            {
                Object.DontDestroyOnLoad(Object.Instantiate(Resources.Load("StartUpGameObject")));
            }
            if (BeginScript.achievements == null)
            {
                BeginScript.achievements = new int[8];
            }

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
            camera.achivmentHolder = Child(panel, "achivmentHolder");
            camera.UpgradeIcon = new GameObject("UpgradeIcon");

            // Each skill: its button with the level text (and the item bonus text) below it, the
            // unlock glow and particles, the bought texture and the selection frame.
            var menu = new GameObject("upgradeMenu");
            var textures = new GameObject("upgradeMenuTextures");
            var selection = new GameObject("upgradeMenuSelection");
            foreach (var skill in skills)
            {
                var button = Child(menu, skill);
                Hidden(Child(button, skill + "Text")).AddComponent<TextMesh>();
                if (skill == "Damage" || skill == "Stun" || skill == "Speed" || skill == "Critical")
                {
                    Hidden(Child(button, skill + "Text2")).AddComponent<TextMesh>();
                }
                Hidden(Child(button, skill));
                Child(button, skill + "Particle").AddComponent<ParticleSystem>();
                Hidden(Child(textures, skill));
                Hidden(Child(selection, skill));
            }
            Hidden(new GameObject("ScatterBar"));
            Hidden(new GameObject("BarrierBar"));
            Hidden(new GameObject("CapacityBar"));

            // The seven items, each with its selection frame and equipped mark.
            var items = new GameObject("InvertoryMenu");
            for (var i = 1; i <= 7; i++)
            {
                Child(items, "Item" + i).AddComponent<MeshRenderer>();
                Hidden(Child(items, "Item" + i + "Sel"));
                Clip(Hidden(Child(items, "Item" + i + "Equip")), "Equip", 1f);
            }

            // Shown only with the inventory (Skills, Equip) or the shop (InAppBack).
            Switched(new GameObject("Skills"));
            Switched(new GameObject("Equip"));
            Switched(new GameObject("InAppBack"));
        });

        void BarTexture(string path)
        {
            Engine.Resource(path, new Texture { name = path.Substring(path.LastIndexOf('/') + 1) });
        }

        GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            child.transform.localPosition = Vector3.zero;
            return child;
        }

        // An object whose renderer is off until a script turns it on.
        GameObject Hidden(GameObject go)
        {
            go.AddComponent<MeshRenderer>().enabled = false;
            return go;
        }

        // A button that is off (not drawn, not tappable) until a script turns it on.
        void Switched(GameObject go)
        {
            Hidden(go);
            go.AddComponent<BoxCollider>().enabled = false;
        }
    }
}
