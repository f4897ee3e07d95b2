using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The "mission" bundle: page 1 (EASY) holds missions 1 to 6, page 2 (NORMAL) 7 to 12, two to a group.
// Mission 1: score 1000 in a round (100 fish); mission 2: 20 cats in all, cumulative (a heart); their group: 3 cans.
public class MissionTests
{
    static MainButtonManager Menu => Boot.Find<MainButtonManager>();
    static GameObject Screen => Host.Get<GameObject>(Menu, "selectMenu");
    static Transform Maker => Screen.transform.Find("PageMaker");
    static MissionPage Shown => Maker.GetChild(Maker.childCount - 1).GetComponent<MissionPage>();
    static Transform Mission(int n) => Shown.transform.Find("MissionGroup/Group" + (n + 1) / 2 + "/Mission" + n);
    static string Text(string path) => Screen.transform.Find(path).GetComponent<Text>().text;
    static string Look(string path) => Screen.transform.Find(path).GetComponent<Image>().sprite.name;

    static void OpenMenu()
    {
        Boot.Press(Menu.PushButton7);
        Boot.Press(Menu.PushButton6);
        Assert.StartsWith("MissionMenu", Screen.name);
    }

    // The mission's button pressed, then the select board's order button: the puzzle start screen follows.
    static void Order(int n)
    {
        Boot.Press(Mission(n).GetComponent<MissionButton>().PushMissionButton);
        Boot.Press(Boot.Find<MissionMenu>().PushOrderButton);
    }

    static void StartRound()
    {
        Assert.StartsWith("PuzzleStartMenu", Screen.name);
        Boot.Press(Menu.PushButton2);
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "GameMain" && !FadeManager.instance.isFading, 120));
        Boot.Tap(0, 6);
        Assert.Equal(PuzzleManager.STATE.PLAY, PuzzleManager.instance.state);
    }

    // A chain of one cat along board row `row` (slots row * 7 .. row * 7 + 6), cleared.
    static void Chain(int row)
    {
        var board = BallManager.instance;
        var slots = Enumerable.Range(row * 7, 7).Select(s => board.ballManagerList[s]).ToArray();
        foreach (var b in slots) b.GetComponent<Ball>().SetUp(0, PuzzleTests.Cat(0));
        foreach (var b in slots) { Host.SetPointer(b.transform.position, true); Host.Frame(); }
        Host.SetPointer(slots[6].transform.position, false);
        Host.Frame();
        Assert.True(Host.RunUntil(() => board.removableBallList.Count == 0, 120));
    }

    static string Norma => Host.Get<Text>(Boot.Find<MissionNormaBoard>(), "norma").text;

    [Fact]
    public void MenuPagesThroughTheMissionsSelectsOrdersAndRetireDropsTheOrder()
    {
        Boot.Start();
        OpenMenu();
        Action<MissionPage.MODE, string, int> page = (mode, icon, first) =>
        {
            Assert.Equal(mode, Shown.mode);
            Assert.Equal("Mode" + mode.ToString()[0] + mode.ToString().Substring(1).ToLower(), Look("Mode"));
            Assert.Equal("BGMission" + mode.ToString()[0] + mode.ToString().Substring(1).ToLower(), Host.Get<Image>(Menu, "bg").sprite.name);
            Transform icons = Screen.transform.Find("PageIcon");
            Assert.Equal(icon, string.Concat(Enumerable.Range(0, 2).Select(i => icons.GetChild(i).GetComponent<Image>().sprite.name[8])));
            Assert.Equal(first / 6 + 1 + "/2", Text("PageNum"));
            for (int n = first; n < first + 6; n++)
            {
                Assert.Equal(n.ToString(), Mission(n).Find("num").GetComponent<Text>().text);
                Assert.True(Mission(n).GetComponent<Button>().interactable);
                Assert.False(Mission(n).Find("clear").gameObject.activeSelf);
            }
            Assert.Single(Maker.Cast<Transform>());
        };
        // Twelve missions, six a page: two page icons, the current one black.
        Host.Frame();
        page(MissionPage.MODE.EASY, "BW", 1);
        Boot.Press(Menu.PushButton2);
        page(MissionPage.MODE.NORMAL, "WB", 7);
        // The page is kept when the menu is left and opened again.
        OpenMenu();
        page(MissionPage.MODE.NORMAL, "WB", 7);
        Boot.Press(Menu.PushButton1);
        page(MissionPage.MODE.EASY, "BW", 1);

        // A mission's button shows its board: number, text, reward; a cumulative one its count so far.
        Boot.Press(Mission(1).GetComponent<MissionButton>().PushMissionButton);
        Assert.True(Screen.transform.Find("SelectBoard").gameObject.activeSelf);
        Assert.Equal("ミッション 1", Text("SelectBoard/Num"));
        Assert.Equal("1回のプレイで1000点とる", Text("SelectBoard/Text"));
        Assert.False(Screen.transform.Find("SelectBoard/Result").gameObject.activeSelf);
        Assert.Equal("PresentFish", Look("SelectBoard/Present"));
        Assert.Equal("×100匹ゲット", Text("SelectBoard/PresentText"));
        Boot.Press(Mission(2).GetComponent<MissionButton>().PushMissionButton);
        Assert.Equal("0/20", Text("SelectBoard/Result"));
        Assert.Equal("PresentHeart", Look("SelectBoard/Present"));

        // Ordered, the mission's page goes with the order; the round's norma board counts the erased cats.
        MissionPage ordered = Shown;
        Boot.Press(Boot.Find<MissionMenu>().PushOrderButton);
        MissionOrderManager order = MissionOrderManager.instance;
        Assert.True(order.order);
        Assert.Equal("Mission2", order.orderMission.saveKey);
        Assert.Same(ordered, order.orderMissionPage);
        Assert.Same(MissionDataManager.instance.transform, ordered.transform.parent);
        StartRound();
        Assert.Equal("0/20匹", Norma);
        Chain(0);
        Host.Frame();
        Assert.Equal("7/20匹", Norma);

        // Retired, the order and the round's count are gone.
        Boot.Press(GameMainScene.Pause.PushRetire);
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "Main" && !FadeManager.instance.isFading, 120));
        Assert.False(order.order);
        Assert.Null(order.orderMission);
        OpenMenu();
        Boot.Press(Mission(2).GetComponent<MissionButton>().PushMissionButton);
        Assert.Equal("0/20", Text("SelectBoard/Result"));
        Assert.Empty(Host.Exceptions);
    }
}
