using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The "GameMain" scene: the objects PuzzleManager and its parts look up or wire,
// with their inspector settings; then a round driven as the player does.
// The board is 7 x 8 slots, slot = row * 7 + column, row 0 at the bottom, one unit apart around the origin.
public static class GameMainScene
{
    // The pause panel, hidden until the stop button opens it.
    public static PauseButton Pause;

    public static void Build()
    {
        Common(out GameObject button, out GameObject skillLimit, out GameObject loading);
        GameObject fishMakerParent = new GameObject("FishMakerParent");
        GameObject stopButton = new GameObject("StopButton", typeof(Button));
        Board<BallManager>(fishMakerParent.transform, Make("Logo", typeof(LogoSwipEffect)).g);

        Make("ScoreManager", typeof(ScoreManager), typeof(ImageManager)).Set("scoreNumber", Digits(true)).Set("addScoreNumber", Digits(false))
            .Set("fishNumber", Digits(true)).Set("intervalTime", 1.0f).On();
        Make("ComboManager", typeof(ComboManager), typeof(ImageManager)).Set("comboNumber", Digits(false))
            .Set("comboImage", new GameObject("Combo", typeof(SpriteRenderer))).Set("intervalTime", 3.0f).On();
        Timer();
        Make("FishManager", typeof(FishManager)).Set("fishObj", Resources.Load<GameObject>("Puzzle/Fish")).On();

        Make("PuzzleManager", typeof(PuzzleManager)).Set("leaderNekoButton", button).Set("tapStart", new GameObject("TapStart"))
            .Set("finishObj", Make("Finish", typeof(FinishAnim)).g).Set("stopButton", stopButton).Set("fishMakerParent", fishMakerParent)
            .Set("leaderSkillCurtain", new GameObject("Curtain")).Set("skillLimit", skillLimit)
            .Set("assetBundleDownloaderSkillEffect", Loader()).Set("loading", loading).On();
        Pause = Make("Pause", typeof(PauseButton)).Set("stop", stopButton).g.GetComponent<PauseButton>();
        Make("MissionNormaBoard", typeof(MissionNormaBoard)).Set("norma", new GameObject("Norma", typeof(Text)).GetComponent<Text>()).On();
        button.SetActive(true);
    }

    // What both puzzles share: camera, input, effects, skill manager, round data and the leader button (left off
    // until the manager has chosen the leader).
    internal static void Common(out GameObject button, out GameObject skillLimit, out GameObject loading)
    {
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("EffectMaker", typeof(EffectMaker));
        Make("PuzzleEffectMaker", typeof(PuzzleEffectMaker)).Set("effectIDTable", new[] { EffectManager.EffectID.BUMBSHERE,
            EffectManager.EffectID.HORIZONTAL, EffectManager.EffectID.VIRTICAL, EffectManager.EffectID.BUMB }).On();
        Make("LeaderSkillManager", typeof(LeaderSkillManager)).Set("effectTime", new GameObject("EffectTime")).On();
        new GameObject("PuzzleDataManager", typeof(PuzzleDataManager));
        button = Make("LeaderNekoButton", typeof(LeaderNekoButton), typeof(Button)).Set("interactable", false)
            .Set("nekoImage", new GameObject("Neko", typeof(Image)))
            .Set("guage", Make("Guage", typeof(SpecialGuage), typeof(Image)).Set("image", new[] { Sprite.Create("charge"), Sprite.Create("full") }).On())
            .Set("effect", new GameObject("Glow")).g;
        skillLimit = new GameObject("SkillLimit");
        loading = new GameObject("Loading");
    }

    // The timer display, 60 seconds.
    internal static void Timer() =>
        Make("TimerCount", typeof(TimerCount)).Set("time", 60.0f).Set("timeCounter", Digits(true)).Set("digitNum", new[] { 1 })
            .Set("digitKind", new[] { NumberImage.KIND.SECOND }).Set("countDown", Digits(false)[0]).On();

    internal static void Board<T>(Transform fishMakerParent, GameObject logo) where T : BallManager
    {
        Part drop = Make("DropBallManager", typeof(DropBallManager))
            .Set("eventDropBall", new GameObject("EventDropBall", typeof(EventDropBall)).GetComponent<EventDropBall>());
        GameObject[] bumb = Array.ConvertAll(new[] { "SPHERE", "HORIZONTAL", "VIRTICAL", "TIME", "RAINBOW" }, k => Resources.Load<GameObject>("Puzzle/Bumb" + k));
        Part board = Make("BallManager", typeof(T), typeof(ImageManager)).Set("dropBallManager", drop.g.GetComponent<DropBallManager>())
            .Set("ballObj", Resources.Load<GameObject>("Puzzle/Ball")).Set("bumbObj", bumb).Set("logo", logo)
            .Set("connectCountEffect", Resources.Load<GameObject>("Puzzle/ConnectCountEffect"))
            .Set("fishMaker", Resources.Load<GameObject>("Puzzle/FishMaker")).Set("fishMakerParent", fishMakerParent).On();
        drop.Set("ballManager", board.g.GetComponent<BallManager>()).On();
    }

    internal static AssetBundleDownloaderSkillEffect Loader() =>
        new GameObject("Loader", typeof(AssetBundleDownloaderSkillEffect)).GetComponent<AssetBundleDownloaderSkillEffect>();

    static PuzzleManager.STATE State => PuzzleManager.instance.state;
    public static Ball At(int slot) => BallManager.instance.ballManagerList[slot].GetComponent<Ball>();
    public static Vector3 Pos(int slot) => At(slot).transform.position;
    public static NekoData Cat(int id) => Boot.Find<DropBallManager>().GetDropNekoData(id);

    // From the main menu (or, fromMenu false, the puzzle start screen already open): the start screen's button opens
    // GameMain, a tap off the board starts the round.
    public static void Play(bool fromMenu = true)
    {
        if (fromMenu) Boot.Press(MainScene.Menu.PushButton2);
        Assert.StartsWith("PuzzleStartMenu", MainScene.Current.name);
        Boot.Press(MainScene.Menu.PushButton2);
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "GameMain" && !FadeManager.instance.isFading, 120));
        Assert.Equal(PuzzleManager.STATE.READY, State);
        Boot.Tap(0, 6);
        Assert.Equal(PuzzleManager.STATE.PLAY, State);
    }

    // n slots from slot `from` on, row by row, turning at each end, so each is beside the one before.
    public static int[] Snake(int from, int n) => Enumerable.Range(from, n).Select(k => k / 7 * 7 + (k / 7 % 2 == 0 ? k % 7 : 6 - k % 7)).ToArray();

    // The slots made one cat (as if it had dropped there).
    public static void Paint(int cat, params int[] slots)
    {
        foreach (int s in slots) At(s).SetUp(cat, Cat(cat));
    }

    public static void Chain(int cat, params int[] slots)
    {
        Paint(cat, slots);
        Drag(slots);
    }

    public static void Drag(params int[] slots)
    {
        foreach (int s in slots) { Host.SetPointer(Pos(s), true); Host.Frame(); }
        Host.SetPointer(Pos(slots[slots.Length - 1]), false);
        Host.Frame();
    }

    public static void Cleared() => Assert.True(Host.RunUntil(() => BallManager.instance.removableBallList.Count == 0, 120));

    // n of one cat from the start of board row `row` (turning at its end), chained and cleared.
    public static void Row(int cat, int row, int n = 6)
    {
        Chain(cat, Snake(row * 7, n));
        Cleared();
    }

    // Sixes of one cat, row by row from row 1, until the leader's gauge is full.
    public static void FillGauge(int cat)
    {
        for (int row = 1; BallManager.instance.skill < BallManager.instance.leader.skill.GetEraseNum(); row++) Row(cat, row);
    }

    // The leader's cut-in shows after its wait and ends where its clip would.
    public static void EndCutIn()
    {
        Assert.True(Host.RunUntil(() => Boot.Find<LeaderSkillEnd>() != null, 60));
        Boot.Find<LeaderSkillEnd>().EndSkill();
    }

    // Time runs out: the finish animation shows and ends where its clip would.
    public static void TimeUp()
    {
        Assert.True(Host.RunUntil(() => State == PuzzleManager.STATE.FINISH, 60 * 70));
        GameObject finish = Host.Get<GameObject>(PuzzleManager.instance, "finishObj");
        Assert.True(finish.activeSelf);
        typeof(FinishAnim).GetMethod("OnAnimarionFinish", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(finish.GetComponent<FinishAnim>(), null);
    }

    // The last bonus fires the bumbs left and ends; the logo's end opens the result.
    public static void ToResult()
    {
        Assert.True(Host.RunUntil(() => State == PuzzleManager.STATE.SCENECHANGE, 60 * 30));
        Assert.DoesNotContain(BallManager.instance.ballManagerList, b => b.GetComponent<Ball>().ballKind == Ball.KIND.BUMB);
        Boot.Find<LogoSwipEffect>().GameEnd();
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "Result", 60));
    }

    // The round ends a second on.
    public static void Finish()
    {
        Host.Set(TimerCount.instance, "time", 1f);
        TimeUp();
        ToResult();
    }

    // One-digit number images: a UI Image or a SpriteRenderer.
    static GameObject[] Digits(bool ui)
    {
        Part digit = Make("Digit", typeof(NumberImage), typeof(ImageManager), ui ? typeof(Image) : typeof(SpriteRenderer));
        return new[] { digit.Set("sprite", Array.ConvertAll(new int[10], i => Sprite.Create("digit"))).On().g };
    }

    // An inactive object whose fields are set before its Awake; On() activates it.
    public sealed class Part
    {
        public GameObject g;
        public Part Set(string field, object value)
        {
            if (value is Part p) value = p.g;
            foreach (Component c in g.GetComponents<Component>())
                try { Host.Set(c, field, value); return this; } catch (MissingFieldException) { }
            throw new MissingFieldException(g.name, field);
        }
        public Part On() { g.SetActive(true); return this; }
    }

    internal static Part Make(string name, params Type[] components)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        foreach (Type t in components) g.AddComponent(t);
        return new Part { g = g };
    }
}
