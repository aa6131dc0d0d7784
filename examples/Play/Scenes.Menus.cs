// The scene table's menu scenes: BeginScene, FirstScene and LoadingScene.
using UnityEngine;

public static partial class Scenes
{
    static partial void Menus()
    {
        Engine.Scene("BeginScene", () =>
        {
            // The cursor comes first, so its Update turns a pad press into a click before the
            // menu's Update reads it, in the same frame.
            Put<MogaCursorScript>("cursor");
            var menu = Put<BeginScript>("Main Camera");
            menu.tag = "MainCamera";
            // MovLeft slides the menu away after Campain/Survival and ends in Load; played back on
            // a return, its end only clears Back.
            Clip(menu.gameObject, "MovLeft", 1f, "Load");
            menu.musicTextOn = Label("musicTextOn", "On");
            menu.musicTextOff = Label("musicTextOff", "Off");
            // The menu sounds are kept across scenes, so FirstScene stops the logo's loop.
            menu.SoundsHolder = new GameObject("SoundsHolder");
            foreach (var sound in new[] { "MenuSound", "LogoLoopSounds", "ClickSounds", "LogoHitSounds" })
            {
                new GameObject(sound).transform.parent = menu.SoundsHolder.transform;
            }
            menu.HolderLogo = new GameObject("HolderLogo");
            var logo = Put<AnimationPlay1>("logo");
            logo.transform.parent = menu.HolderLogo.transform;
            new GameObject("triGlow_0").transform.parent = logo.transform;
            // The logo's clips play by themselves as the scene opens, one a layer; their ends are
            // its events: the hit sound, then particles and the loop sound, then the glow.
            Clip(logo.gameObject, "logoHit", 0.5f, "AnimPlay3");
            Clip(logo.gameObject, "logoIn", 1f, "AnimPlay");
            Clip(logo.gameObject, "logoGlow", 1.5f, "AnimPlay2");
            var logoClips = logo.GetComponent<Animation>();
            logoClips["logoIn"].layer = 1;
            logoClips["logoGlow"].layer = 2;
            logoClips.Play("logoHit");
            logoClips.Play("logoIn");
            logoClips.Play("logoGlow");
            // The background camera's GUITexture, made as it is asked for, fills the screen; the
            // menu's rays lie over it.
            Put<bckgCameraScript>("BackgroundCamera");
            Put<Rays>("Rays");
            // The logo's shine: its clip's end plays its first child's clip.
            var shine = Put<AnimationPlay>("logoShine");
            var shineGlow = new GameObject("shineGlow");
            shineGlow.transform.parent = shine.transform;
            Clip(shineGlow, "shineGlow", 1f);
            Clip(shine.gameObject, "shineIn", 1f, "AnimPlay");
            shine.GetComponent<Animation>().Play("shineIn");
            // The logo's sparks: each clip, a layer of its own, ends in one of its bursts; the six
            // particle systems are the inspector's placeholders.
            var sparks = Put<EmitParticle>("logoSparks");
            var sparkClips = sparks.GetComponent<Animation>();
            var sparkEvents = new[] { "funkcija", "funkcija1", "funkcija3", "funkcija4" };
            for (var i = 0; i < sparkEvents.Length; i++)
            {
                Clip(sparks.gameObject, "sparks" + i, 0.5f * (i + 1), sparkEvents[i]);
                sparkClips["sparks" + i].layer = i;
                sparkClips.Play("sparks" + i);
            }
            // Start moves "All" to the right of the screen; its buttons sit in a column.
            var all = new GameObject("All");
            MenuButton("Campain", all, 0, 1, 3, 1);
            MenuButton("Survival", all, 0, -0.2f, 3, 1);
            MenuButton("Settings", all, 0, -1.4f, 3, 1);
            MenuButton("Quit", all, 0, -2.6f, 3, 1);
            MenuButton("SettingsMusic", all, -3.5f, -0.2f, 3, 1);
            MenuButton("SettingsSound", all, -3.5f, -1.4f, 3, 1);
            MenuButton("SettingsJoyPad", all, -3.5f, -2.6f, 3, 1);
            // Awake puts moreApps in the bottom-left corner.
            MenuButton("moreApps", null, 0, 0, 1.5f, 1.5f);
            Put<NotificationManager>("NotificationManager");
        });

        Engine.Scene("FirstScene", () =>
        {
            Put<MogaCursorScript>("cursor");
            var slots = Put<First>("Main Camera");
            slots.tag = "MainCamera";
            // MovLeft1 slides the slots in and, played back after Back or Escape, ends in Load2;
            // MovLeftFirstToStart follows a chosen slot and ends in Load.
            Clip(slots.gameObject, "MovLeft1", 1f, "Load2");
            Clip(slots.gameObject, "MovLeftFirstToStart", 1f, "Load");
            for (var i = 1; i <= 3; i++)
            {
                MenuButton("Save" + i, null, -4.5f + 4.5f * (i - 1), 1, 4, 3);
                MenuButton("Save" + i + "Delete", null, -3f + 4.5f * (i - 1), -1, 1, 1);
            }
            MenuButton("RateAppYes", null, -1.5f, -3, 2, 1);
            MenuButton("RateAppNo", null, 1.5f, -3, 2, 1);
            // Start puts Back in the bottom-left corner.
            MenuButton("Back", null, 0, 0, 1.5f, 1.5f);
        });

        Engine.Scene("LoadingScene", () =>
        {
            Put<MogaCursorScript>("cursor");
            var loading = Put<Loading>("Main Camera");
            loading.tag = "MainCamera";
            // The clip a joke line plays.
            Clip(GameObject.Find("text"), "textFade", 2f);
        });
    }

    /// <summary>
    /// An on/off label whose texture the settings copy.
    /// </summary>
    static GameObject Label(string name, string texture)
    {
        var label = Engine.Prefab(name);
        label.GetComponent<Renderer>().sharedMaterial.mainTexture = new Texture2D { name = texture };
        return label;
    }

    /// <summary>
    /// A menu button where the gamepad cursor can find it: its place (under parent), its size and
    /// the collider raycasts hit.
    /// </summary>
    static GameObject MenuButton(string name, GameObject parent, float x, float y, float width, float height)
    {
        var button = new GameObject(name);
        if (parent != null)
        {
            button.transform.parent = parent.transform;
        }
        button.transform.localPosition = new Vector3(x, y, 0);
        button.transform.localScale = new Vector3(width, height, 1);
        button.AddComponent<Collider>();
        return button;
    }
}
