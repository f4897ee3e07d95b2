using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameMainScene;
using static MainScene;

// The "mission" bundle: page 1 (EASY) holds missions 1 to 6, page 2 (NORMAL) 7 to 12, two to a group.
// Mission 1: score 1000 in a round (100 fish); mission 2: 20 cats in all, cumulative (a heart); their group: 3 cans.
public class MissionTests
{
    static Transform Maker => Current.transform.Find("PageMaker");
    static MissionPage Shown => Maker.GetChild(Maker.childCount - 1).GetComponent<MissionPage>();
    static Transform Mission(int n) => Shown.transform.Find("MissionGroup/Group" + (n + 1) / 2 + "/Mission" + n);
    static string Text(string path) => Current.transform.Find(path).GetComponent<Text>().text;
    static string Look(string path) => Current.transform.Find(path).GetComponent<Image>().sprite.name;

    static void OpenMenu()
    {
        Boot.Press(Menu.PushButton7);
        Boot.Press(Menu.PushButton6);
        Assert.StartsWith("MissionMenu", Current.name);
    }

    // The mission's button pressed, then the select board's order button: the puzzle start screen follows.
    static void Order(int n)
    {
        Boot.Press(Mission(n).GetComponent<MissionButton>().PushMissionButton);
        Boot.Press(Boot.Find<MissionMenu>().PushOrderButton);
    }

    static string[] Stock() => Host.Get<List<PresentData>>(PresentStock.instance, "presents").Select(p => p.kind + " " + p.presentNum).ToArray();

    static string Norma => Host.Get<Text>(Boot.Find<MissionNormaBoard>(), "norma").text;

    [Fact]
    public void MenuPagesThroughTheMissionsSelectsOrdersAndRetireDropsTheOrder()
    {
        Boot.Start();
        OpenMenu();
        // Page `first / 6 + 1` of 2: its mode (image and background), icons (B for the black one), missions open.
        Action<string, string, int> page = (mode, icon, first) =>
        {
            Assert.Equal(mode.ToUpper(), Shown.mode.ToString());
            Assert.Equal("Mode" + mode, Look("Mode"));
            Assert.Equal("BGMission" + mode, Host.Get<Image>(Menu, "bg").sprite.name);
            Transform icons = Current.transform.Find("PageIcon");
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
        page("Easy", "BW", 1);
        Boot.Press(Menu.PushButton2);
        page("Normal", "WB", 7);
        // The page is kept when the menu is left and opened again.
        OpenMenu();
        page("Normal", "WB", 7);
        Boot.Press(Menu.PushButton1);
        page("Easy", "BW", 1);

        // A mission's button shows its board: number, text, reward; a cumulative one its count so far.
        Boot.Press(Mission(1).GetComponent<MissionButton>().PushMissionButton);
        Assert.True(Current.transform.Find("SelectBoard").gameObject.activeSelf);
        Assert.Equal("ミッション 1", Text("SelectBoard/Num"));
        Assert.Equal("1回のプレイで1000点とる", Text("SelectBoard/Text"));
        Assert.False(Current.transform.Find("SelectBoard/Result").gameObject.activeSelf);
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
        Play(false);
        Assert.Equal("0/20匹", Norma);
        Row(0, 0);
        Host.Frame();
        Assert.Equal("6/20匹", Norma);

        // Retired, the order and the round's count are gone.
        Boot.Press(Pause.PushRetire);
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "Main" && !FadeManager.instance.isFading, 120));
        Assert.False(order.order);
        Assert.Null(order.orderMission);
        OpenMenu();
        Boot.Press(Mission(2).GetComponent<MissionButton>().PushMissionButton);
        Assert.Equal("0/20", Text("SelectBoard/Result"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ClearedAtTheResultRewardedOnceKeptAfterRestartAndCumulativeOverRounds()
    {
        Boot.Start();
        MissionOrderManager order = MissionOrderManager.instance;
        // Mission 1 (score 1000): two chains pass it; cleared at the result, its fish go to the stock, its group waits for mission 2.
        OpenMenu();
        Order(1);
        Play(false);
        Row(0, 0);
        Row(0, 1);
        Host.Frame();
        int score = ScoreManager.instance.score;
        Assert.True(score > 1000);
        Assert.Equal(score + "/1000点", Norma);
        Finish();
        Assert.True(order.orderClearFlag);
        Assert.False(order.orderGroupFlag);
        Assert.Equal(new[] { "FISH 100" }, Stock());
        ResultScene.ToMain();

        // After a restart it shows cleared and cannot be picked again.
        Boot.Restart();
        order = MissionOrderManager.instance;
        OpenMenu();
        Assert.True(Mission(1).Find("clear").gameObject.activeSelf);
        Assert.False(Mission(1).GetComponent<Button>().interactable);

        // Mission 2 (20 cats in all): a round short of it leaves it open with its count kept.
        Order(2);
        Play(false);
        Row(0, 0);
        Row(0, 1);
        Finish();
        int first = order.orderMission.GetScore();
        Assert.InRange(first, 12, 19);
        Assert.False(order.orderClearFlag);
        Assert.Equal(new[] { "FISH 100" }, Stock());
        ResultScene.ToMain();
        OpenMenu();
        Assert.True(Mission(2).GetComponent<Button>().interactable);
        Assert.False(Mission(2).Find("clear").gameObject.activeSelf);
        Boot.Press(Mission(2).GetComponent<MissionButton>().PushMissionButton);
        Assert.Equal(first + "/20", Text("SelectBoard/Result"));

        // The next round adds up past 20: mission 2 clears, and with it its group, whose cans come once; the page waits.
        Boot.Press(Boot.Find<MissionMenu>().PushOrderButton);
        Play(false);
        Row(0, 0);
        Row(0, 1);
        Finish();
        Assert.True(order.orderMission.GetScore() >= first + 12);
        Assert.True(order.orderClearFlag && order.orderGroupFlag && !order.orderPageFlag);
        Assert.Equal(new[] { "FISH 100", "HEART 1", "NEKOCAN 3" }, Stock());
        ResultScene.ToMain();
        Assert.False(order.order);
        Assert.Empty(Host.Exceptions);
    }
}
