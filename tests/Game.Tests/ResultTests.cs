using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ResultScene;
using ID = NekoData.NekoID;

public class ResultTests
{
    static ResultManager R => Boot.Find<ResultManager>();
    static T Get<T>(string field) => Host.Get<T>(R, field);
    static string Text(string field) => Get<Text>(field).text;
    static int Stamina => Host.Get<int>(StaminaManager.instance, "stamina");

    // The number a row of digit images shows (ones first).
    static int Shown(string field)
    {
        int n = 0;
        GameObject[] digits = Get<GameObject[]>(field);
        for (int i = digits.Length - 1; i >= 0; i--) n = n * 10 + int.Parse(digits[i].GetComponent<Image>().sprite.name);
        return n;
    }

    // A played round from Main: a chain of each length n of the leader's cat (the board's cat 0), along board rows 0, 1, ...
    // in turn, then the time runs out and the result opens.
    static void Round(params int[] chains)
    {
        GameMainScene.Play();
        for (int row = 0; row < chains.Length; row++) GameMainScene.Row(0, row, chains[row]);
        GameMainScene.Finish();
    }

    [Fact]
    public void TallyWithAndWithoutItemBonusesExpLevelUpAndHighScoreThenBackToMain()
    {
        Boot.Start();
        NekoData leader = NekoDataManager.instance.GetNekoData(ID.ID_NEKO1);
        leader.exp = 95;
        int fishBefore = PlayerDataManager.instance.fishNum;

        // Three sevens of the leader: their bumbs fire in the last bonus. The score counts up a point a frame; a tap skips a count.
        Round(7, 7, 7);
        int score = ScoreManager.instance.score, fish = ScoreManager.instance.fish, clears = BallManager.instance.removableBallNum[ID.ID_NEKO1];
        Assert.True(fish > 0 && clears >= 21);
        Host.Frames(3);
        Assert.InRange(Shown("resultScoreNumber"), 1, 3);
        Boot.Tap(0, 0);
        Assert.Equal(score, Shown("resultScoreNumber"));
        Assert.True(Host.RunUntil(() => Mode == "NEKOWAIT", 600));
        Assert.Equal("0", Text("item"));
        Assert.Equal(ComboManager.instance.GetComboMax().ToString(), Text("comboMax"));
        Assert.Equal(fish, Shown("fish"));
        Assert.Equal(fishBefore + fish, PlayerDataManager.instance.fishNum);
        Assert.Equal(95 + clears, leader.exp);
        Assert.Equal(2, leader.lv);
        Assert.Equal(2, SaveData.instance.LoadInt("Neko1Lv", 0));
        Assert.Equal("Lv.2/20", Text("nekoLv"));
        Assert.True(Get<GameObject>("levelUp").activeSelf);
        Assert.Equal(1, Get<Transform>("nekoResultBoard").childCount);
        Assert.Equal((95 + clears - 100) / 200f, Get<ExpGauge>("expGuage").GetComponent<Image>().fillAmount, 3);

        // The first score is a new high score: saved, shown on its board, whose animation brings up the close button.
        Assert.True(Host.RunUntil(() => Mode == "VESTSCORE", 200));
        Assert.Equal(score, PlayerDataManager.instance.highScore);
        Assert.Equal(score, SaveData.instance.LoadInt("HighScoreKey", 0));
        Assert.Equal(score, Shown("highScoreNumber"));
        GameObject close = Host.Get<GameObject>(Boot.Find<VestScoreBoard>(), "button");
        Boot.Find<VestScoreAnim>().EndAnim();
        Assert.True(close.activeSelf);
        Boot.Press(R.OffHighScoreBoard);
        Assert.Equal("WAIT", Mode);
        Assert.True(Get<GameObject>("backButton").activeSelf);
        Assert.All(Get<Button[]>("SNSButton"), b => Assert.True(b.interactable));
        Host.Frame();
        Assert.Contains("Inters", AdfurikunManager.instance.asked);
        ToMain();

        // Two sixes with both items and the bundle's mission 1 (1000 points in a round, 100 fish) ordered by the call the
        // mission menu makes: +10 % score, fish × FishUpRandom; not a new high score.
        ItemDataManager.instance.use[ItemDataManager.KIND.ITEMSCOREUP] = true;
        ItemDataManager.instance.use[ItemDataManager.KIND.ITEMFISHUP] = true;
        Transform page = MissionDataManager.instance.transform.GetChild(0);
        MissionOrderManager.instance.Order(page.Find("MissionGroup/Group1/Mission1").GetComponent<MissionData>(), page.GetComponent<MissionPage>());
        fishBefore = PlayerDataManager.instance.fishNum;
        Round(6, 6);
        score = ScoreManager.instance.score;
        fish = ScoreManager.instance.fish;
        int bonus = (int)(score * 0.1f), got = PlayerDataManager.instance.fishNum - fishBefore;
        Assert.False(ItemDataManager.instance.use[ItemDataManager.KIND.ITEMSCOREUP] || ItemDataManager.instance.use[ItemDataManager.KIND.ITEMFISHUP]);
        Assert.Equal(score + bonus, R.GetScore());
        Assert.InRange(got, (int)(fish * 1.5f), (int)(fish * 2f));
        Assert.True(Host.RunUntil(() => Mode == "MISSION", 60 * 60));
        Assert.Equal(bonus.ToString(), Text("item"));
        Assert.Equal(got, Shown("fish"));
        Assert.Equal(95 + clears + 12, leader.exp);
        Assert.True(score + bonus < PlayerDataManager.instance.highScore);

        // The mission board: the cleared mission with its stamp; a tap goes on only after the stamp's animation.
        MissionResultBoard board = Get<MissionResultBoard>("missionResultBoard");
        Assert.Equal("1回のプレイで1000点とる", Host.Get<Text>(board, "missionText").text);
        Assert.Equal(score + "/1000", Host.Get<Text>(board, "result").text);
        Assert.Equal("×100匹ゲット", Host.Get<Text>(board, "presentText").text);
        Assert.Equal("FISH", Host.Get<Image>(board, "presentImage").sprite.name);
        Assert.True(Host.Get<GameObject>(board, "stamp").activeSelf);
        Boot.Tap(0, 0);
        Assert.Equal("MISSION", Mode);
        Boot.Find<MissionResultStamp>().End();
        Boot.Tap(0, 0);
        Assert.Equal("WAIT", Mode);
        Assert.False(Get<GameObject>("highScoreBoard").activeSelf);
        ToMain();
        Assert.False(MissionOrderManager.instance.order);
        Assert.Empty(Host.Exceptions);
    }

    // Taps through the counts until the given step.
    static void TapUntil(string mode)
    {
        for (int i = 0; i < 20 && Mode != mode; i++) Boot.Tap(0, 0);
        Assert.Equal(mode, Mode);
    }

    [Fact]
    public void ATapInTheExpCountShowsEveryLevelGainedAndAMaxLevelLeaderStillWaits()
    {
        Boot.Start();
        NekoData leader = NekoDataManager.instance.GetNekoData(ID.ID_NEKO1);
        leader.exp = 95;
        // Four chains of the leader over the board, each short of the slot where the one before left its bumb:
        // over 205 exp, level 1 to 3.
        GameMainScene.Play();
        for (int n = 56; n > 52; n--) GameMainScene.Row(0, 0, n);
        GameMainScene.Finish();
        Assert.Equal(3, leader.lv);
        TapUntil("NEKO");
        Boot.Tap(0, 0);
        Assert.Equal("Lv.3/20", Text("nekoLv"));
        Assert.Equal(leader.exp, Host.Get<NekoData>(R, "neko").exp);
        ToMain();

        // A leader at its max level gains nothing, and the step still waits with the cat shown.
        leader.lv = leader.maxLv;
        Round(6);
        TapUntil("NEKOWAIT");
        Assert.Equal("Lv.20/20", Text("nekoLv"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ShareWritesTheScreenshotPostsAndGivesStaminaOncePerLoginDay()
    {
        Boot.Start();
        SocialConnector.posts.Clear();
        Round(6);
        ToWait();
        SNS[] sns = Array.ConvertAll(Get<Button[]>("SNSButton"), b => b.GetComponent<SNS>());
        GameObject bonus = Get<GameObject>("SNSBonusImage");
        Assert.True(bonus.activeSelf);
        Assert.True(AdfurikunManager.instance.IsBanner());

        Boot.Press(sns[0].Share);
        Assert.True(Host.RunUntil(() => SocialConnector.posts.Count == 1, 60));
        SocialConnector.Post post = SocialConnector.posts[0];
        Assert.Equal(SocialConnector.ServiceType.Twitter, post.type);
        Assert.StartsWith(Intro + "結果!", post.text);
        Assert.Contains("ねこ1", post.text);
        Assert.Contains("スコア:" + R.GetScore(), post.text);
        Assert.StartsWith(Application.persistentDataPath, post.imagePath);
        Assert.True(File.Exists(post.imagePath));
        Assert.False(AdfurikunManager.instance.IsBanner());
        Assert.Equal(5, Stamina);
        Assert.Equal(1, PlayerDataManager.instance.isTweet);
        Host.Frame();
        Assert.False(bonus.activeSelf);

        // The second share of the day posts again and gives nothing.
        Boot.Press(sns[1].Share);
        Assert.True(Host.RunUntil(() => SocialConnector.posts.Count == 2, 60));
        Assert.Equal(SocialConnector.ServiceType.Facebook, SocialConnector.posts[1].type);
        Assert.Equal(5, Stamina);
        // A button shared from again posts its text again.
        Boot.Press(sns[0].Share);
        Assert.True(Host.RunUntil(() => SocialConnector.posts.Count == 3, 60));
        Assert.Equal(post.text, SocialConnector.posts[2].text);

        // A new login day: stamina kept, the share gives it again.
        PlayerPrefs.SetString("LOGINDAY", DateTime.Today.AddDays(-1).ToString());
        Boot.Restart();
        Assert.Equal(5, Stamina);
        Assert.Equal(0, PlayerDataManager.instance.isTweet);
        Round(6);
        ToWait();
        Boot.Press(Get<Button[]>("SNSButton")[0].GetComponent<SNS>().Share);
        Assert.True(Host.RunUntil(() => SocialConnector.posts.Count == 4, 60));
        Assert.Equal(10, Stamina);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void RankingPostsAHigherScoreOnlyAndAStoppedServerBringsUpErrorCanvas()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Ranking = "http://127.0.0.1:" + port + "/";
        Boot.Start();
        Round(6);
        int score = ScoreManager.instance.score;

        using (var server = new RankingServer(port, score + 1))
        {
            SNSRankng.instance.CheckIsTopScore();
            Assert.True(Host.RunUntil(() => SNSRankng.instance.RankingString == score + 1 + "\r\n", 30));
            Host.Frames(5);
            Assert.Empty(server.Posted);
        }
        using (var server = new RankingServer(port, score - 1))
        {
            SNSRankng.instance.CheckIsTopScore();
            Assert.True(Host.RunUntil(() => server.Posted.Length == 1, 30));
            Assert.Equal(new RankingServer.Entry(score, GameManager.instance.userID.ToString()), server.Posted[0]);
        }
        Assert.Null(Boot.Find<ErrorInfomation>());
        SNSRankng.instance.CheckIsTopScore();
        Assert.True(Host.RunUntil(() => Boot.Find<ErrorInfomation>() != null, 30));
        Assert.Empty(Host.Exceptions);
    }
}
