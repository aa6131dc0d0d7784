// The scene table's end screen: WinScene.
using UnityEngine;

public static partial class Scenes
{
    static partial void EndScreen()
    {
        Engine.Scene("WinScene", () =>
        {
            KeptFromBeginScene();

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
            win.achivmentHolder = Child("achivmentHolder", panel);

            UpgradeMenus();
        });
    }
}
