// The scene table's play scenes: PlayScene and StoryScene share one layout; in StoryScene the
// LevelManager runs the tutorial instead of the waves.
using UnityEngine;

public static partial class Scenes
{
    static partial void Play()
    {
        Engine.Scene("PlayScene", PlayLevel);
        Engine.Scene("StoryScene", PlayLevel);
    }

    static void PlayLevel()
    {
        // Reached through the menus the gamepad manager is already kept from BeginScene; a start
        // straight into the level makes it as BeginScene would, since the pause menu and the
        // super weapons read its buttons.
        if (Engine.Existing("MogaControllerManager(Clone)") == null)
        {
            Object.DontDestroyOnLoad(Object.Instantiate(Resources.Load("MogaControllerManager")));
        }
        // The cursor comes first, so its Update turns a pad press into a click before the pause
        // menu reads it, in the same frame.
        Put<MogaCursorScript>("cursor");
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);

        // The super weapons come before the player, so a press on a weapon button holds the ship
        // (ActiveSupperPower) before the ship turns toward the finger in the same frame.
        var weapons = Put<SuperWeapons>("SuperWeapons");
        // Child 0 holds the weapon buttons; Start moves it to the bottom-right corner.
        var powers = new GameObject("Powers");
        powers.transform.parent = weapons.transform;
        MenuButton("CloneImg", powers, 0, 2.6f, 1.2f, 1.2f);
        MenuButton("FireImg", powers, 0, 1.3f, 1.2f, 1.2f);
        MenuButton("MegaImg", powers, 0, 0, 1.2f, 1.2f);
        // Child 1 holds the effects: 0 Mega's burst, played at the player; 1 the ice wave, whose
        // tag Mega turns to SuperIce for a moment; 2 the blast wave; 3 the Blast cannon, turned
        // toward the aim, whose child 0 carries the cannon's clip (child 0) and the blast's
        // particles (child 1).
        var effects = new GameObject("Effects");
        effects.transform.parent = weapons.transform;
        Child("MegaBurst", effects).AddComponent<ParticleSystem>();
        Child("IceWave", effects).tag = "Ice";
        Child("BlastWave", effects);
        var cannon = Child("Cannon", Child("BlastCannon", effects));
        Child("CannonBody", cannon);
        Child("BlastParticles", cannon).AddComponent<ParticleSystem>();
        weapons.superCharger = new GameObject("superCharger");
        weapons.superCharger.AddComponent<ParticleSystem>();
        // Like the weapon buttons, the pause button sits in front of the play plane, out of the shots.
        MenuButton("ButtonPause", null, 8.2f, 4.3f, 1, 1).transform.position = new Vector3(8.2f, 4.3f, -1);

        // The ship sits at the origin, where the enemies head; its collider takes the enemies'
        // shots. Each gun is a copy of the gun prefab, a particle system tagged Player turned so
        // its rays leave along the ship's nose (up at rotation 0).
        var player = Put<PlayerScript>("player");
        player.gameObject.AddComponent<Collider>();
        player.gun = Engine.Prefab("gun");
        player.gun.tag = "Player";
        player.gun.AddComponent<ParticleSystem>();
        player.gun.transform.localPosition = new Vector3(0, 0.5f, 0);
        player.gun.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        player.turret = Child("turret", player.gameObject);
        player.turret.tag = "Player";
        player.turret.AddComponent<ParticleSystem>();
        player.turret.transform.localPosition = new Vector3(0.4f, 0, 0);
        player.turret.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        weapons.player = player.gameObject;

        // The pause menu waits above the view; the buttons are its children, the settings column
        // beside them with the labels the toggles retexture.
        var pause = Put<PauseScript>("PauseMenu");
        pause.transform.position = new Vector3(0, 10, -2);
        pause.musicTextOn = Label("musicTextOn", "On");
        pause.musicTextOff = Label("musicTextOff", "Off");
        MenuButton("Resume", pause.gameObject, 0, 1.5f, 3, 1);
        MenuButton("Settings", pause.gameObject, 0, 0.3f, 3, 1);
        MenuButton("Restart", pause.gameObject, 0, -0.9f, 3, 1);
        MenuButton("MainMenu", pause.gameObject, 0, -2.1f, 3, 1);
        Child("SettingsMusicText", MenuButton("SettingsMusic", pause.gameObject, 3.5f, 0.3f, 3, 1));
        Child("SettingsSoundText", MenuButton("SettingsSound", pause.gameObject, 3.5f, -0.9f, 3, 1));
        Child("SettingsJoyPadText", MenuButton("SettingsJoyPad", pause.gameObject, 3.5f, -2.1f, 3, 1));

        Put<Joystick>("Single Joystick");
        // The waves' prefabs and paths, from the enemies' part of the table.
        var manager = Put<LevelManager>("Manager");
        foreach (var name in new[] { "Charger", "Swarmer", "Copter", "ProBomber", "Dirigible", "Dopler", "Mothership" })
        {
            typeof(LevelManager).GetField(name).SetValue(manager, prefabs[name]);
            typeof(LevelManager).GetField(name + "Hard").SetValue(manager, prefabs[name + "Hard"]);
        }
        manager.paths = new GameObject[8];
        for (var i = 0; i < 8; i++)
        {
            manager.paths[i] = prefabs["Path" + (i + 1)];
        }
        manager.pathsC = new GameObject[4];
        for (var i = 0; i < 4; i++)
        {
            manager.pathsC[i] = prefabs["PathC" + (i + 1)];
        }
        // The Mothership finds its chargers' paths by name in the scene.
        foreach (var name in new[] { "PathMotherL", "PathMotherR" })
        {
            Object.Instantiate(prefabs[name]).name = name;
        }
    }

    /// <summary>
    /// A named child at the parent's place.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        return child;
    }
}
