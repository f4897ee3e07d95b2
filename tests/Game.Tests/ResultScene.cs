using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The "Result" scene: the objects ResultManager, SNS, SNSRankng and the high-score and mission boards look up or wire,
// with their inspector settings; no layout or art. Digits are images whose sprites are named "0" to "9".
// Then the result tapped through as the player does.
public static class ResultScene
{
    // The text each share post starts with.
    public const string Intro = "にゃんこね\r\n";
    // The ranking server SNSRankng's URLs point at (tests: the stand-in on 127.0.0.1), ending in "/".
    public static string Ranking;
    static List<GameObject> made;

    public static void Build()
    {
        made = new List<GameObject>();
        new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("EffectMaker", typeof(EffectMaker));
        new GameObject("BoardMaker", typeof(BoardMaker));
        new GameObject("AdButton", typeof(AdButton));

        SNSRankng ranking = Make<SNSRankng>("SNSRankng");
        Host.Set(ranking, "url", Ranking + "score");
        Host.Set(ranking, "textNowTopUrl", Ranking + "Ranking.txt");

        // The share buttons sit two levels down the panel that SNS moves off the screenshot.
        Transform buttons = new GameObject("SNSButtons").transform;
        buttons.SetParent(new GameObject("ResultPanel").transform, false);
        var share = new Button[2];
        foreach (SNS.SNS_TYPE type in new[] { SNS.SNS_TYPE.SNS_TWITTER, SNS.SNS_TYPE.SNS_FACEBOOK })
        {
            SNS sns = Make<SNS>(type.ToString(), typeof(Button));
            sns.transform.SetParent(buttons, false);
            Host.Set(sns, "type", type);
            Host.Set(sns, "text", Intro);
            share[(int)type] = sns.GetComponent<Button>();
            share[(int)type].interactable = false;
        }

        ResultManager result = Make<ResultManager>("ResultManager");
        Host.Set(result, "resultScoreNumber", Digits("Score", 7));
        Host.Set(result, "highScoreNumber", Digits("HighScore", 7));
        Host.Set(result, "fish", Digits("Fish", 4));
        Host.Set(result, "item", new GameObject("Item").AddComponent<Text>());
        Host.Set(result, "comboMax", new GameObject("ComboMax").AddComponent<Text>());
        Host.Set(result, "nekoImage", new GameObject("Neko").AddComponent<Image>());
        Host.Set(result, "nekoLv", new GameObject("NekoLv").AddComponent<Text>());
        ExpGauge gauge = new GameObject("ExpGauge").AddComponent<ExpGauge>();
        Host.Set(gauge, "gauge", gauge.gameObject.AddComponent<Image>());
        Host.Set(result, "expGuage", gauge);
        Host.Set(result, "nekoResultBoard", new GameObject("NekoResultBoard").transform);
        Host.Set(result, "SNSBonusImage", new GameObject("SNSBonus"));
        Host.Set(result, "SNSButton", share);
        Host.Set(result, "backButton", Off("BackButton"));
        Host.Set(result, "starKirakira", Off("StarKirakira"));
        Host.Set(result, "levelUp", Off("LevelUp", typeof(Animator)));

        // The high-score board: its animation's end shows the close button (wired to OffHighScoreBoard).
        GameObject high = Off("HighScoreBoard", typeof(VestScoreBoard));
        Host.Set(high.GetComponent<VestScoreBoard>(), "button", Child(high, Off("CloseButton")));
        Child(high, new GameObject("Anim", typeof(VestScoreAnim)));
        Host.Set(result, "highScoreBoard", high);

        // The mission board: the ordered mission's board, its clear stamp (whose animation ends in
        // MissionResultStamp.End) and the tap-to-go-on sign the info board shows then.
        GameObject mission = Off("MissionBoard");
        MissionResultBoard board = Child(mission, Off("MissionResultBoard", typeof(MissionResultBoard), typeof(MissionResult)))
            .GetComponent<MissionResultBoard>();
        Host.Set(board.GetComponent<MissionResult>(), "spritePresent", Array.ConvertAll(Enum.GetNames(typeof(PresentData.Kind)), Sprite.Create));
        foreach (string text in new[] { "missionText", "result", "presentText" })
        {
            Host.Set(board, text, Child(board.gameObject, new GameObject(text, typeof(Text))).GetComponent<Text>());
        }
        Host.Set(board, "presentImage", Child(board.gameObject, new GameObject("PresentImage", typeof(Image))).GetComponent<Image>());
        GameObject info = Child(board.gameObject, new GameObject("Info", typeof(MissionResultInfoBoard)));
        GameObject next = Child(info, Off("Next"));
        Host.Set(info.GetComponent<MissionResultInfoBoard>(), "next", next);
        Host.Set(board, "next", next);
        Host.Set(board, "stamp", Child(info, Off("Stamp", typeof(MissionResultStamp))));
        Host.Set(result, "missionBoard", mission);
        Host.Set(result, "missionResultBoard", board);

        foreach (GameObject g in made)
        {
            g.SetActive(true);
        }
    }

    static ResultManager R => Boot.Find<ResultManager>();
    public static string Mode => Host.Get<object>(R, "mode").ToString();

    // Taps through the counts up to WAIT, closing the high-score board and ending the clear stamp's animation
    // where they show.
    public static void ToWait()
    {
        for (int i = 0; i < 600 && Mode != "WAIT"; i++)
        {
            if (Mode == "VESTSCORE") Boot.Press(R.OffHighScoreBoard);
            else { if (Mode == "MISSION") Boot.Find<MissionResultStamp>()?.End(); Boot.Tap(0, 0); }
        }
        Assert.Equal("WAIT", Mode);
    }

    // Then the back button opens Main.
    public static void ToMain()
    {
        ToWait();
        Boot.Press(R.NextStep);
        Assert.Equal("Main", Host.ActiveScene);
    }

    // n one-digit images, ones first.
    static GameObject[] Digits(string name, int n)
    {
        var digits = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            digits[i] = new GameObject(name + i, typeof(Image));
            digits[i].AddComponent<NumberImage>().sprite = Array.ConvertAll("0123456789".ToCharArray(), c => Sprite.Create(c.ToString()));
        }
        return digits;
    }

    static GameObject Off(string name, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        g.SetActive(false);
        return g;
    }

    static GameObject Child(GameObject parent, GameObject child)
    {
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    // An inactive object, so its fields are set before its Awake.
    static T Make<T>(string name, params Type[] more) where T : Component
    {
        GameObject g = Off(name, more);
        made.Add(g);
        return g.AddComponent<T>();
    }
}
