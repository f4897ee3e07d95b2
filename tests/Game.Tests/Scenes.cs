using UnityEngine;

// One line per scene builder; each job adds its scene's builder in a file of its own and its line here.
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("Init", Boot.Scene);
        Host.RegisterScene("Main", MainScene.Build);
        Host.RegisterScene("GameMain", GameMainScene.Build);
        Host.RegisterScene("Tutolial", TutorialScene.Build);
        Host.RegisterScene("Result", ResultScene.Build);
        Host.RegisterScene("Gatya", GatyaScene.Build);
    }
}
