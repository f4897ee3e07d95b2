using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void NewPlayerPlaysTheTutorialThenStartsInMainOwningItsLeader()
    {
        Boot.Start(tutorialDone: false);
        Assert.Equal("Tutolial", Host.ActiveScene);
        TutorialPuzzleManager tutorial = TutorialPuzzleManager.instance;
        TutorialBallManager board = TutorialBallManager.instance;
        Assert.Equal(PuzzleManager.STATE.PLAY, tutorial.state);
        Assert.Equal(NekoData.NekoID.ID_NEKO1, board.leader.id);
        Assert.Equal(NekoData.NekoID.ID_NEKO6, GameMainScene.Cat(5).id);

        // A chain of 13 leaves a TIME bumb; fired, it stops the timer and clears only itself.
        int bumb = GameMainScene.Snake(0, 13).Last();
        GameMainScene.Row(0, 0, 13);
        Assert.Equal((int)Bumb.Kind.TIME, GameMainScene.At(bumb).ballID);
        Host.Tap(GameMainScene.Pos(bumb));
        Assert.Equal(new[] { bumb }, board.removableBallList.Single().removableList);
        GameMainScene.Cleared();
        Assert.True(Host.Get<bool>(TimerCount.instance, "stopFlag"));

        // Chains fill the gauge; the leader's skill is used and its cut-in ends through the tutorial's branches.
        GameMainScene.FillGauge(0);
        GameObject button = tutorial.leaderNekoButton;
        Assert.True(button.GetComponent<Button>().interactable);
        Boot.Press(button.GetComponent<LeaderNekoButton>().PushLeaderNekoButton);
        Assert.Equal(PuzzleManager.STATE.STOP, tutorial.state);
        Assert.Equal(0, board.skill);
        GameMainScene.EndCutIn();
        Assert.False(Host.Get<GameObject>(tutorial, "leaderSkillCurtain").activeSelf);
        Assert.Equal(RemovableBall.KIND.SKILL, board.removableBallList.Single().listKind);

        // Once the skill's balls are gone the tutorial ends and Main opens; quitting stores the end, so the next
        // start opens Main.
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "Main" && !FadeManager.instance.isFading, 120));
        Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_END, GameManager.instance.tutorialState);
        Assert.Equal(-1, PlayerPrefs.GetInt(GameManager.TUTORIAL_KEY, -1));
        Boot.Restart();
        Assert.Equal(1, PlayerPrefs.GetInt(GameManager.TUTORIAL_KEY));
        Assert.Equal("Main", Host.ActiveScene);

        // The tutorial's leader is now the player's: the cat screen's leader button keeps it leader.
        Assert.True(NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1).canUse);
        Boot.Press(MainScene.Menu.PushButton1);
        Boot.Press(MainScene.Menu.PushButton1);
        Assert.Equal(NekoData.NekoID.ID_NEKO1, PlayerDataManager.instance.leader);
        Assert.Empty(Host.Exceptions);
    }
}
