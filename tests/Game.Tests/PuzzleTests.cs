using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameMainScene;

public class PuzzleTests
{
    static BallManager Board => BallManager.instance;
    static PuzzleManager.STATE State => PuzzleManager.instance.state;
    static float Time() => Host.Get<float>(TimerCount.instance, "time");

    // From the boot into a round with a leader.
    static void Start(NekoData.NekoID leader = NekoData.NekoID.ID_NEKO1)
    {
        Boot.Start();
        PlayerDataManager.instance.leader = leader;
        Play();
    }

    [Fact]
    public void RoundFromBootToResult()
    {
        Start();
        PuzzleManager pm = PuzzleManager.instance;

        // Seven of one cat along the bottom row: scored, a combo, counted for the cat, six and more give fish,
        // and the last slot becomes a bumb.
        Chain(0, Snake(0, 7));
        Assert.Single(Board.removableBallList);
        Cleared();
        Assert.Equal(7 * (Cat(0).GetPoint() + 100) * 11 / 10, ScoreManager.instance.score);
        Assert.Equal(1, ComboManager.instance.GetComboCount());
        Assert.Equal(7, Board.removableBallNum[Cat(0).id]);
        Assert.Equal(7, Board.connectMax);
        Assert.Equal(7, PuzzleDataManager.instance.GetConnectMax());
        Assert.Equal(Ball.KIND.BUMB, At(6).ballKind);
        Assert.True(Host.RunUntil(() => ScoreManager.instance.fish == 8, 120));

        // A tap fires the bumb: itself and the balls beside it.
        Host.Tap(Pos(6));
        Assert.Equal(3, Board.removableBallList[0].removableList.Count);
        Cleared();
        Assert.Equal(1, PuzzleDataManager.instance.GetUseBumbNum()[Bumb.Kind.SPHERE]);

        // The gauge fills, the leader's skill is used: its cut-in comes from the skill-effect bundle, and at its
        // end the leader (cat 1, an erase skill) clears the board's centre.
        FillGauge(1);
        Assert.True(pm.leaderNekoButton.GetComponent<Button>().interactable);
        Boot.Press(pm.leaderNekoButton.GetComponent<LeaderNekoButton>().PushLeaderNekoButton);
        Assert.Equal(PuzzleManager.STATE.STOP, State);
        Assert.Equal(0, Board.skill);
        Host.Frame();
        EndCutIn();
        Assert.Equal(PuzzleManager.STATE.PLAY, State);
        Assert.Equal(RemovableBall.KIND.SKILL, Board.removableBallList.Single().listKind);
        Cleared();
        Assert.Equal(1, PuzzleDataManager.instance.GetSkillCount());

        // Paused, the timer stands; resumed, it runs.
        Boot.Press(Pause.PushPauseButton);
        float paused = Time();
        Host.Seconds(2);
        Assert.Equal(paused, Time());
        Boot.Press(Pause.PushReStartButton);
        Assert.Equal(PuzzleManager.STATE.PLAY, State);
        Assert.True(Time() < paused);

        // A full gauge at time-up: the finish animation, then the last skill, then the last bonus fires the bumbs
        // left and ends 5 s after the last combo; the logo's end opens the result.
        FillGauge(2);
        Row(3, 5, 7);
        TimeUp();
        Assert.True(Host.RunUntil(() => State == PuzzleManager.STATE.LASTSKILL, 60));
        ToResult();
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ChainsClearWhenLongEnoughOfOneCatAndJoinInReach()
    {
        Start();
        // Two balls, or three of two cats, do not clear, and the balls light up again.
        Chain(0, 0, 1);
        Paint(0, 7, 8);
        Paint(1, 9);
        Drag(7, 8, 9);
        Assert.Empty(Board.removableBallList);
        Assert.Equal(1f, Board.ballManagerList[8].GetComponent<SpriteRenderer>().color.r);
        Host.Seconds(1);
        Assert.Equal(0, ScoreManager.instance.score);

        // Two groups of one cat within reach clear as one chain of six; out of reach they clear apart.
        Chain(0, 14, 15, 16);
        Chain(0, 17, 18, 19);
        Assert.Equal(2, Board.removableBallList.Count);
        Cleared();
        Assert.Equal(1, ComboManager.instance.GetComboCount());
        Assert.Equal(6, Board.connectMax);
        Chain(2, 28, 29, 30);
        Chain(2, 32, 33, 34);
        Cleared();
        Assert.Equal(3, ComboManager.instance.GetComboCount());
        Assert.Equal(6, Board.connectMax);
    }

    [Fact]
    public void EachBumbKindReaches()
    {
        Start();
        // Chains of 7, 9, 11, 13 and 15 leave a SPHERE, HORIZONTAL, VIRTICAL, TIME and RAINBOW bumb in their last slot.
        int[][] reach = {
            new[] { 5, 6, 13 },                         // SPHERE at 6: the balls beside it
            Enumerable.Range(7, 7).ToArray(),           // HORIZONTAL at 12: its row
            Enumerable.Range(0, 8).Select(r => r * 7 + 3).ToArray(),   // VIRTICAL at 10: its column
            new[] { 1, 7, 8, 9, 15 },                   // TIME at 8: the balls beside it, and the timer stops
            null,                                       // RAINBOW at 14: every ball of the chain's cat
        };
        for (int kind = 0; kind < 5; kind++)
        {
            int[] slots = Snake(0, 7 + 2 * kind);
            Chain(5, slots);
            Cleared();
            int bumb = slots.Last();
            Assert.Equal(kind, At(bumb).ballID);
            int[] expected = reach[kind] ?? Enumerable.Range(0, 56).Where(s => s == bumb || At(s).name == Cat(5).id.ToString()).ToArray();
            Host.Tap(Pos(bumb));
            Assert.Equal(expected, Board.removableBallList.Single().removableList.OrderBy(s => s));
            Cleared();
            Assert.Equal(1, PuzzleDataManager.instance.GetUseBumbNum()[(Bumb.Kind)kind]);
        }
        Assert.True(Host.Get<bool>(TimerCount.instance, "stopFlag"));
    }

    [Fact]
    public void FishUpMultipliesFishWhileItLasts()
    {
        Start(NekoData.NekoID.ID_NEKO5);
        FillGauge(0);
        Host.Seconds(2);
        Boot.Press(PuzzleManager.instance.leaderNekoButton.GetComponent<LeaderNekoButton>().PushLeaderNekoButton);
        EndCutIn();
        Assert.Equal(BallManager.SkillState.SKILLFISHUP, Board.skillState);

        // A chain of six gives 4 fish: 8 during the skill, 4 after it.
        int fish = ScoreManager.instance.fish;
        Chain(1, Snake(49, 6));
        Assert.True(Host.RunUntil(() => ScoreManager.instance.fish == fish + 8, 120));
        Assert.True(Host.RunUntil(() => Board.skillState == BallManager.SkillState.SKILLNONE, 60 * 10));
        Chain(1, Snake(49, 6));
        Assert.True(Host.RunUntil(() => ScoreManager.instance.fish == fish + 12, 120));
    }

    [Fact]
    public void AddTimeItemAddsFiveSecondsToOneRound()
    {
        Boot.Start();
        ItemDataManager.instance.use[ItemDataManager.KIND.ITEMADDTIME] = true;
        SceneManager.LoadScene("GameMain");
        Assert.Equal(65f, Time());
        Assert.False(ItemDataManager.instance.use[ItemDataManager.KIND.ITEMADDTIME]);
        SceneManager.LoadScene("GameMain");
        Assert.Equal(60f, Time());
    }
}
