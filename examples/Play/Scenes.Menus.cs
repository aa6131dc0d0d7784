// The scene table's menu scenes: BeginScene, FirstScene, LoadingScene, StartScene and WinScene.
using UnityEngine;

public static partial class Scenes
{
    static partial void Menus()
    {
        Engine.Scene("BeginScene", () =>
        {
            var camera = Put<BeginScript>("Main Camera");
            camera.tag = "MainCamera";
            Put<AnimationPlay1>("logo");
            Put<MogaCursorScript>("cursor");
            Put<NotificationManager>("NotificationManager");
        });
    }
}
