using UnityEngine;

// The tutorial puzzle, which the start opens as "Tutolial" while the tutorial is not finished: the objects
// TutorialPuzzleManager and its parts look up or wire, and the timer display a time bumb stops (no score or fish).
public static class TutorialScene
{
    public static void Build()
    {
        GameMainScene.Common(out GameObject button, out GameObject skillLimit, out GameObject loading);
        GameMainScene.Board<TutorialBallManager>(null, null);
        GameMainScene.Timer();
        GameMainScene.Make("TutorialPuzzleManager", typeof(TutorialPuzzleManager)).Set("leaderNekoButton", button)
            .Set("leaderSkillCurtain", new GameObject("Curtain")).Set("skillLimit", skillLimit)
            .Set("assetBundleDownloaderSkillEffect", GameMainScene.Loader()).Set("loading", loading).On();
        button.SetActive(true);
    }
}
