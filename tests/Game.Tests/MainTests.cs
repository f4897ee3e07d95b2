using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static MainScene;
using ID = NekoData.NekoID;

public class MainTests
{
    static Sprite Look(GameObject g) => g.GetComponent<Image>().sprite;

    static void ShowsLeader(ID id)
    {
        NekoData neko = NekoDataManager.instance.GetNekoData(id);
        Assert.Equal(id, PlayerDataManager.instance.leader);
        Assert.Equal(neko.GetNekoImage(), Look(Host.Get<GameObject>(MainManager.instance, "leaderImage")));
        Assert.Equal(neko.nekoName, Host.Get<Text>(MainManager.instance, "nekoName").text);
    }

    // The shown screen's page icons (as Icons gives them) and whether its back and next arrows show.
    static void Page(string icons, bool back, bool next)
    {
        Transform list = Current.transform.Find("PageIcon"), arrow = Current.transform.Find("Arrow");
        Assert.Equal(icons.Length, list.childCount);
        Assert.Equal(icons, Icons(list));
        Assert.Equal(back, arrow.Find("Back").gameObject.activeSelf);
        Assert.Equal(next, arrow.Find("Next").gameObject.activeSelf);
    }

    static void Usable(params ID[] ids)
    {
        foreach (ID id in ids) NekoDataManager.instance.GetNekoData(id).canUse = true;
    }

    [Fact]
    public void LeaderIsShownChangedOnItsScreenAndKeptAfterRestart()
    {
        Boot.Start();
        Assert.Equal("Main", Host.ActiveScene);
        ShowsLeader(ID.ID_NEKO1);

        // The leader screen's first button makes the next usable cat the leader.
        Usable(ID.ID_NEKO1, ID.ID_NEKO3);
        var m = Boot.Find<MainButtonManager>();
        Boot.Press(m.PushButton1);
        Boot.Press(m.PushButton1);
        ShowsLeader(ID.ID_NEKO3);

        Boot.Restart();
        Assert.Equal("Main", Host.ActiveScene);
        ShowsLeader(ID.ID_NEKO3);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SharedButtonsSwitchScreensPageTheirListsAndShowTheBannerOnTheSystemMenuOnly()
    {
        Boot.Start();
        var m = Boot.Find<MainButtonManager>();
        GameObject[] bar = Host.Get<GameObject[]>(m, "menuButton");
        Func<bool> mainOnly = () => bar[3].activeSelf && bar[4].activeSelf && bar[5].activeSelf;
        Assert.StartsWith("MainMenu", Current.name);
        Assert.True(mainOnly());

        Boot.Press(m.PushButton1);
        Assert.StartsWith("NekoSelectMenu", Current.name);
        Assert.False(bar[3].activeSelf || bar[4].activeSelf || bar[5].activeSelf);
        Assert.False(m.CheckPresentNekoFlag());
        // Each screen sets the shared buttons' looks.
        Assert.Equal("ButtonLeader", Look(bar[0].transform.Find("Image").gameObject).name);
        Assert.True(bar[6].activeSelf);
        // The cat list: 23 cats, 6 to a page, give four pages; its arrows page through it.
        Page("BWWW", false, true);
        ListIconMaker cats = Current.transform.Find("PageIcon").GetComponent<ListIconMaker>();
        Boot.Press(() => cats.CheckCanScrollNext());
        Page("WBWW", true, true);
        Boot.Press(() => cats.CheckCanScrollBack());
        Page("BWWW", false, true);
        // The puzzle start screen's item list: 4 items, one page, no arrows.
        Boot.Press(m.PushButton2);
        Assert.StartsWith("PuzzleStartMenu", Current.name);
        Page("B", false, false);

        Boot.Press(m.PushButton7);
        Assert.StartsWith("MainMenu", Current.name);
        Assert.True(mainOnly());
        Assert.True(m.CheckPresentNekoFlag());
        Assert.False(bar[6].GetComponent<Button>().interactable);

        Boot.Press(m.MainMenuPushSystemButton);
        Assert.StartsWith("SystemMenu", Current.name);
        Assert.True(AdfurikunManager.instance.IsBanner());
        Boot.Press(m.PushButton1);
        Assert.StartsWith("HowToPlayMenu", Current.name);
        Assert.False(AdfurikunManager.instance.IsBanner());
        // The how-to-play list: 18 rows in groups of 6 give three pages.
        Page("BWW", false, true);
        Boot.Press(m.PushButton2);
        Page("WBW", true, true);
        Boot.Press(m.PushButton2);
        Page("WWB", true, false);
        Boot.Press(m.PushButton2);
        Page("WWB", true, false);
        Boot.Press(m.PushButton1);
        Page("WBW", true, true);
        Boot.Press(m.PushButton7);
        Assert.True(AdfurikunManager.instance.IsBanner());
        Boot.Press(m.SystemMenuPushBackButton);
        Assert.False(AdfurikunManager.instance.IsBanner());
        Assert.True(mainOnly());

        GameMainScene.Play();
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BackgroundNewInfoMarkAndQuitDialog()
    {
        Boot.Start();
        var m = Boot.Find<MainButtonManager>();
        Func<string> bg = () => Host.Get<Image>(m, "bg").sprite.name;
        // The event's season is over, so the default one, last in the list, is used.
        Assert.Equal("BGDefault", bg());

        // The new-info mark shows until the info screen is opened with button 5.
        GameObject mark = Host.Get<GameObject>(Boot.Find<CheckNewInfo>(), "icon");
        Assert.True(mark.activeSelf);
        Boot.Press(m.PushButton1);
        Boot.Press(m.PushButton7);
        Assert.True(mark.activeSelf);
        Boot.Press(m.PushButton5);
        Assert.StartsWith("InfoMenu", Current.name);
        Host.Frame();
        Assert.False(mark.activeSelf);

        // Back (Escape) opens the quit dialog; No closes it.
        EndApp endApp = Boot.Find<EndApp>();
        GameObject dialog = Host.Get<GameObject>(endApp, "endApp");
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Host.SetKey(KeyCode.Escape, false);
        Assert.True(dialog.activeSelf);
        Boot.Press(endApp.OffBoard);
        Assert.False(dialog.activeSelf);

        // In the event's season its background wins over the default.
        Host.RegisterScene("Main", () => MainScene.Build(DateTime.Now.Year));
        SceneManager.LoadScene("Main");
        Host.Frame();
        Assert.Equal("BGEvent", Host.Get<Image>(Boot.Find<MainButtonManager>(), "bg").sprite.name);
        Assert.False(Host.Get<GameObject>(Boot.Find<CheckNewInfo>(), "icon").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    // A fresh Main scene with the present weights for FISH, NEKOCAN, HEART, ITEM; a frame in, the balls are still 60 apart.
    static MainNekoBall[] OpenMain(out MainNekoBallManager manager, params float[] present)
    {
        SceneManager.LoadScene("Main");
        manager = Boot.Find<MainNekoBallManager>();
        Host.Set(manager, "_presentProbability", present);
        Host.Frame();
        return Host.Get<MainNekoBall[]>(manager, "nekoBall");
    }

    [Fact]
    public void BallsAreTappedDraggedAndThrownInBoundsAndThePresentBallGivesItsPresentOnce()
    {
        Boot.Start();
        Usable(ID.ID_NEKO1, ID.ID_NEKO2, ID.ID_NEKO3, ID.ID_NEKO4, ID.ID_NEKO5);
        MainNekoBall[] ball = OpenMain(out var manager, 0, 0, 1, 0);
        // Ball 0 is the leader, 1 to 3 three other cats.
        Assert.Equal(NekoDataManager.instance.GetNekoData(ID.ID_NEKO1).GetNekoImage(), Look(ball[0].gameObject));
        var cats = new HashSet<Sprite>();
        for (int i = 0; i < 4; i++) cats.Add(Look(ball[i].gameObject));
        Assert.Equal(4, cats.Count);

        // A tap plays the cat's sound.
        Host.Tap(ball[1].transform.position);
        Assert.Equal(Host.Get<NekoData>(ball[1], "neko").wSoundFile, Host.Sounds[Host.Sounds.Count - 1]);

        // Held ten frames the ball is dragged, kept in bounds, and thrown on release.
        Host.SetPointer(ball[2].transform.position, true);
        Host.Frames(11);
        Assert.Same(ball[2], manager.tapNekoBall);
        Host.SetPointer(new Vector3(400, 400, 0), true);
        Host.Frame();
        Assert.Equal(new Vector3(170, 250, 0), ball[2].transform.localPosition);
        Host.SetPointer(new Vector3(100, 100, 0), true);
        Host.Frame();
        Host.SetPointer(new Vector3(100, 100, 0), false);
        Host.Frame();
        Assert.Null(manager.tapNekoBall);
        Vector3 from = ball[2].transform.localPosition;
        for (int i = 0; i < 300; i++)
        {
            Host.Frame();
            Vector3 p = ball[2].transform.localPosition;
            Assert.InRange(p.x, -170, 170);
            Assert.InRange(p.y, -155, 250);
        }
        Assert.NotEqual(from, ball[2].transform.localPosition);

        // The present ball's heart goes to the stock and its board opens; the balls stand still, the present ball is gone.
        ball = OpenMain(out manager, 0, 0, 1, 0);
        Assert.Equal(PresentData.Kind.HEART, ball[4].GetComponent<PresentData>().kind);
        Host.Tap(ball[4].transform.position);
        var stock = Host.Get<List<PresentData>>(PresentStock.instance, "presents");
        Assert.Equal(PresentData.Kind.HEART, Assert.Single(stock).kind);
        Assert.Equal(DateTime.Today, stock[0].presentDate.Date);
        Transform board = Boot.Find<BoardMaker>().transform.GetChild(0);
        Assert.Equal("PresentHeart", Look(board.Find("Image").gameObject).name);
        Assert.False(ball[4].gameObject.activeSelf);
        Vector3 still = ball[1].transform.localPosition;
        Host.Frames(10);
        Assert.Equal(still, ball[1].transform.localPosition);
        var m = Boot.Find<MainButtonManager>();
        Boot.Press(m.PushButton1);
        Boot.Press(m.PushButton7);
        Assert.False(ball[4].gameObject.activeSelf);

        // A can needs a movie: with none the ball hides; with one its tap opens the movie board, not the stock.
        ball = OpenMain(out manager, 0, 1, 0, 0);
        Assert.False(ball[4].gameObject.activeSelf);
        Host.Set(AdfurikunMovieManager.instance, "movieReady", true);
        ball = OpenMain(out manager, 0, 1, 0, 0);
        Host.Tap(ball[4].transform.position);
        Assert.StartsWith("MovieBoard", Boot.Find<BoardMaker>().transform.GetChild(0).name);
        Assert.Single(stock);

        Boot.Restart();
        stock = Host.Get<List<PresentData>>(PresentStock.instance, "presents");
        Assert.Equal(PresentData.Kind.HEART, Assert.Single(stock).kind);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DailyMissionCountsTheRoundWithItemBonusesClearsOnMainAndRenewsNextDay()
    {
        Boot.Start();
        Func<bool> clear = () => Host.Get<bool>(DailyMissionManager.instance, "clear");
        ItemDataManager.instance.use[ItemDataManager.KIND.ITEMSCOREUP] = true;
        GameMainScene.Play();
        GameMainScene.Row(0, 0);
        GameMainScene.Finish();
        // The result's 10 % bonus replaces the round's score in the day's count.
        int score = Host.Get<int>(Boot.Find<ResultManager>(), "resultScore");
        Assert.True(score > PuzzleDataManager.instance.GetScore());
        Assert.Equal(score, Host.Get<int>(DailyMissionManager.instance, "score"));
        // The day's goal: just this round's score with its bonus, and its fish.
        Host.Set(DailyMissionManager.instance, "normaScore", score);
        Host.Set(DailyMissionManager.instance, "normaFish", PuzzleDataManager.instance.GetFishNum());
        Assert.False(clear());
        ResultScene.ToMain();
        Assert.True(clear());

        Boot.Restart();
        Assert.True(clear());
        SaveData.instance.Set("DailyMissionDay", int.Parse(DateTime.Today.AddDays(-1).ToString("yyyyMMdd")));
        Boot.Restart();
        Assert.False(clear());
        Assert.Equal(0, Host.Get<int>(DailyMissionManager.instance, "score"));
        Assert.Empty(Host.Exceptions);
    }
}
