// The scene table's level map scenes: LevelSelectScene, NewLoadingScene and TestGame.
using UnityEngine;

public static partial class Scenes
{
    static partial void Map()
    {
        Engine.Scene("LevelSelectScene", () =>
        {
            var camera = Put<LevelSelectionScript>("Main Camera");
            camera.tag = "MainCamera";
            // The background's size gives the map's bounds and zoomed-out view; it has no collider,
            // so a press on it is a press on empty space.
            var background = new GameObject("Background1");
            background.transform.localScale = new Vector3(40, 30, 1);
            background.GetComponent<Collider>().enabled = false;
            // The children of "planets" are the levels in file order, named "#N" for level N.
            var planets = new GameObject("planets");
            for (var i = 1; i <= 3; i++)
            {
                var planet = new GameObject("Planet#" + i);
                planet.tag = "level";
                planet.transform.parent = planets.transform;
            }
            // The HUD moves with the camera; the script pins StatusText's grandparent to the
            // top-right corner and the interface's parent to the bottom centre.
            var topRight = new GameObject("TopRight");
            topRight.transform.parent = camera.transform;
            var bottomCentre = new GameObject("BottomCentre");
            bottomCentre.transform.parent = camera.transform;
            var statusPanel = new GameObject("StatusPanel");
            statusPanel.transform.parent = topRight.transform;
            var statusText = new GameObject("StatusText");
            statusText.transform.parent = statusPanel.transform;
            var bottomInterface = new GameObject("interface");
            bottomInterface.transform.parent = bottomCentre.transform;
            foreach (var hud in new[] { statusText, bottomInterface, new GameObject("levelDescription"), new GameObject("playLevel") })
            {
                hud.tag = "interface";
            }
            Put<EventManager>("EventManager");
            Put<DownloadManager>("DownloadManager");
        });
        Engine.Scene("NewLoadingScene", () =>
        {
            Put<LoadingManager>("LoadingManager");
        });
        Engine.Scene("TestGame", () =>
        {
            Put<TestGameScript>("TestGame");
        });
    }
}
