/*
 * Builds the Main scene's objects for tests and wires their private fields through Host.Set, then
 * lets them start. Make creates each object inactive and records it in made. Build fills in the
 * fields, and only its final loop switches the recorded objects on. Build must therefore run
 * before Make, because made is null until Build assigns it. Icons reads a list's page state back
 * out of its icon sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The Main scene: the objects its scripts look up or are wired to, with their inspector settings; no layout or art.
public static class MainScene
{
    /// <summary>
    /// ConvertAll keeps this order, so menuTable[i] is the prefab loaded from "Main/" plus
    /// Screens[i].
    /// </summary>
    public static readonly string[] Screens = {
        "MainMenu", "NekoSelectMenu", "PuzzleStartMenu", "PresentMenu", "InfoMenu",
        "MissionMenu", "SystemMenu", "HowToPlayMenu", "NekokanShopMenu", "FishShopMenu",
    };
    /// <summary>
    /// Holds only the objects made during the latest Build, because each Build replaces the list.
    /// </summary>
    static List<GameObject> made;

    // The main screen's menu manager and the screen it shows.
    public static MainButtonManager Menu => Boot.Find<MainButtonManager>();
    public static GameObject Current => Host.Get<GameObject>(Menu, "selectMenu");

    // A list's page icons: B for the black one (the current page), W for a white one.
    public static string Icons(Transform list)
    {
        // Children not named ListIcon are skipped; for example, four icons with the second one
        // black give "WBWW".
        string page = "";
        foreach (Transform t in list)
            if (t.name.StartsWith("ListIcon")) page += t.GetComponent<Image>().sprite.name == "PageIconBlack" ? "B" : "W";
        return page;
    }

    /// <summary>
    /// With 2020, the event season runs from 1 January 2020 to 1 January 2021.
    /// </summary>
    public static void Build() => Build(2020);

    // eventYear: the year the event background is in season; the default background comes after it.
    public static void Build(int eventYear)
    {
        made = new List<GameObject>();
        // These two are created active and outside Make, so the final loop never touches them.
        new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";

        MainManager main = Make<MainManager>("MainManager");
        Host.Set(main, "leaderImage", Make<Image>("LeaderImage").gameObject);
        Host.Set(main, "nekoName", Make<Text>("NekoName"));

        MainButtonManager buttons = Make<MainButtonManager>("MainButtonManager");
        Host.Set(buttons, "menuTable", System.Array.ConvertAll(Screens, s => Resources.Load<GameObject>("Main/" + s)));
        Host.Set(buttons, "mainManager", main.gameObject);
        // The event background is listed before the default one, which comes last.
        MainBGImage season = Make<MainBGImage>("EventBG"), standard = Make<MainBGImage>("DefaultBG");
        // For example, eventYear 2020 gives a start of 2020-01-01 and an end of 2021-01-01.
        Host.Set(season, "startYear", eventYear); Host.Set(season, "startMonth", 1); Host.Set(season, "startDay", 1);
        Host.Set(season, "endYear", eventYear + 1); Host.Set(season, "endMonth", 1); Host.Set(season, "endDay", 1);
        Host.Set(season, "sprite", Sprite.Create("BGEvent"));
        Host.Set(standard, "defaultBG", true);
        Host.Set(standard, "sprite", Sprite.Create("BGDefault"));
        Host.Set(buttons, "BGImageList", new[] { season.gameObject, standard.gameObject });
        Host.Set(buttons, "bg", Make<Image>("BG"));
        var menuButton = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // The Animator is added before the Button, and each button gets a child named Image,
            // so they are named MenuButton1 to MenuButton7.
            menuButton[i] = Make<Button>("MenuButton" + (i + 1), typeof(Animator)).gameObject;
            new GameObject("Image", typeof(Image)).transform.SetParent(menuButton[i].transform, false);
        }
        Host.Set(buttons, "menuButton", menuButton);
        buttons.nowInfo = 1;

        CheckNewInfo info = Make<CheckNewInfo>("CheckNewInfo");
        Host.Set(info, "mainButtonManager", buttons);
        Host.Set(info, "icon", Make<Image>("NewInfoIcon").gameObject);

        EndApp endApp = Make<EndApp>("EndApp");
        // The dialog is made directly and stays out of made, so it remains hidden after Build.
        GameObject dialog = new GameObject("EndAppBoard");
        dialog.SetActive(false);
        Host.Set(endApp, "endApp", dialog);

        Make<BoardMaker>("BoardMaker");

        MainNekoBallManager balls = Make<MainNekoBallManager>("MainNekoBallManager");
        var ball = new MainNekoBall[5];
        for (int i = 0; i < 5; i++)
        {
            ball[i] = Make<MainNekoBall>("NekoBall" + i, typeof(Image), typeof(Animator));
            // x = -120 + 60·i places the five balls at -120, -60, 0, 60 and 120.
            ball[i].transform.localPosition = new Vector3(-120 + 60 * i, 0, 0);
            Host.Set(ball[i], "mainNekoBallManager", balls);
            Host.Set(ball[i], "advertisement", new[] { Sprite.Create("PresentBall") });
            ball[i].range = 50f;
        }
        // Only the last ball carries PresentData.
        ball[4].gameObject.AddComponent<PresentData>().presentNum = 1;
        Host.Set(balls, "nekoBall", ball);
        Host.Set(balls, "_presentKind", new[] { PresentData.Kind.FISH, PresentData.Kind.NEKOCAN, PresentData.Kind.HEART, PresentData.Kind.ITEM });
        // The weights pair by index with _presentKind: FISH 40, NEKOCAN 10, HEART 40, ITEM 10.
        Host.Set(balls, "_presentProbability", new[] { 40f, 10f, 40f, 10f });
        Host.Set(balls, "_movieBoard", Resources.Load<GameObject>("Main/MovieBoard"));
        Host.Set(balls, "_nekoPresentBoard", Resources.Load<GameObject>("Main/NekoPresentBoard"));

        foreach (GameObject g in made)
        {
            // Objects are switched on only after every field is set.
            g.SetActive(true);
        }
    }

    // An inactive object, so its fields are set before its Awake.
    static T Make<T>(string name, params System.Type[] more) where T : Component
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        foreach (var t in more)
        {
            g.AddComponent(t);
        }
        made.Add(g);
        // T is added after the extra components and is the one returned.
        return g.AddComponent<T>();
    }
}
