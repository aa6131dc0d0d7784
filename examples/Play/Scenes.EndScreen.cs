// The scene table's end screen: WinScene.
using UnityEngine;

public static partial class Scenes
{
    static partial void EndScreen()
    {
        // The skills of the upgrade menu, as Win names them.
        string[] skills = { "Scatter", "Barrier", "Capacity", "Critical", "Damage", "Dual", "DualTime", "EnergyBlast", "Freeze", "Mega", "Speed", "Stun" };

        Engine.Scene("WinScene", () =>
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

            // The cursor comes first, so its Update turns a pad press into a click before the
            // screen's Update reads it, in the same frame.
            Put<MogaCursorScript>("cursor");
            var win = Put<Win>("Main Camera");
            win.tag = "MainCamera";
            // Start slides the screen in with MovLeft1; Back and Escape play it back, and its end
            // then saves and takes the player to FirstScene. Load follows no clip: Play loads
            // LoadingScene itself, and Win.Back, which Load checks, is never set.
            Clip(win.gameObject, "MovLeft1", 1f, "Load2");

            // The achievements panel waits below the view: haki lifts the holder's parent into
            // view, FlickerOff lowers it again, and a drag scrolls the holder.
            var panel = new GameObject("achivments valranex");
            panel.transform.position = new Vector3(-0.5f, -41.73747f, -.55f);
            win.achivmentHolder = Child(panel, "achivmentHolder");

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
