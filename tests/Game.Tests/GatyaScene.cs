using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The Gatya scene: the objects its scripts look up or are wired to, with their inspector settings; no layout or art.
// Draws: an event draw out of season (not listed), an in-season one under "GatyaList" with a detail board, and the
// regular draw; each holds one cat, so a draw's cat is known. The regular draw also holds an up cat, drawn only once
// its own cat is out (its up chance is 0).
public static class GatyaScene
{
    public const NekoData.NekoID EventCat = NekoData.NekoID.ID_NEKO11, RegularCat = NekoData.NekoID.ID_NEKO12,
        UpCat = NekoData.NekoID.ID_NEKO13;

    public static void Build()
    {
        // Inactive until all is set, so every Awake sees its fields.
        Transform scene = new GameObject("Gatya").transform;
        scene.gameObject.SetActive(false);
        Make<EventSystem>("EventSystem", scene);
        Make<GatyaManager>("GatyaManager", scene);
        Make<GatyaBoardMaker>("GatyaBoardMaker", scene);
        Make<BoardMaker>("BoardMaker", scene);

        GatyaOpenManager open = Make<GatyaOpenManager>("GatyaOpenManager", scene);
        Image result = Make<Image>("Result", open.transform);
        Host.Set(open, "newAnim", Prefab("GatyaNewAnim"));
        Host.Set(open, "result", result.gameObject);
        Host.Set(open, "nekoImage", result);
        Host.Set(open, "nekoName", Make<Text>("Name", result.transform));

        GatyaListBoard list = Make<GatyaListBoard>("GatyaListBoard", scene);
        Host.Set(list, "nameHead", Make<Transform>("NameHead", list.transform).gameObject);
        Host.Set(list, "nameBase", Prefab("GatyaName"));
        Host.Set(list, "scroll", Make<Scrollbar>("Scrollbar", list.transform));
        Host.Set(list, "numX", 3);

        GatyaButtonMaker buttons = Make<GatyaButtonMaker>("GatyaButtonMaker", scene);
        Host.Set(buttons, "gatyaBoard", Prefab("GatyaBoard"));
        Host.Set(buttons, "baseObj", Prefab("GatyaBanner"));

        // One banner a page.
        GatyaListIconMaker icons = Make<GatyaListIconMaker>("GatyaListIconMaker", scene);
        Transform arrows = Make<Transform>("Arrows", icons.transform);
        Host.Set(icons, "buttonMaker", buttons);
        Host.Set(icons, "datailButton", Make<Transform>("DetailButton", icons.transform).gameObject);
        Host.Set(icons, "_arrowButtonParent", arrows);
        Host.Set(icons, "backButton", Make<Transform>("Back", arrows).gameObject);
        Host.Set(icons, "nextButton", Make<Transform>("Next", arrows).gameObject);
        Host.Set(icons, "_drawNumGroup", 1);
        Host.Set(icons, "iconSpriteWhite", Sprite.Create("PageIconWhite"));
        Host.Set(icons, "iconSpriteBlack", Sprite.Create("PageIconBlack"));

        EventGatyaManager events = Make<EventGatyaManager>("EventGatyaManager", scene);
        Host.Set(events, "gatyaButtonMaker", buttons);
        GatyaData old = Draw("OldEvent", events.transform, EventCat, null, "old");
        foreach (string f in new[] { "startYear", "endYear" }) Host.Set(old, f, 2020);
        foreach (string f in new[] { "startMonth", "startDay", "endMonth", "endDay" }) Host.Set(old, f, 1);
        Host.Set(events, "_eventGatya", old.gameObject);
        GatyaData now = Draw("Event", Make<Transform>("GatyaList", events.transform), EventCat, Prefab("GatyaDetailBoard"), "a", "b");
        Host.Set(now, "isEvent", true);
        GatyaData regular = Draw("Regular", events.transform, RegularCat, null, "c", "d", "e", "f");
        Host.Set(Make<GatyaNekoData>("Neko", regular.transform.Find("up")), "_nekoID", UpCat);
        Host.Set(events, "_normalGatya", regular.gameObject);

        scene.gameObject.SetActive(true);
    }

    // A draw's table: one cat under "normal", an empty "up".
    static GatyaData Draw(string saveKey, Transform parent, NekoData.NekoID cat, GameObject detail, params string[] names)
    {
        GatyaData data = Make<GatyaData>(saveKey, parent);
        Host.Set(data, "_saveKey", saveKey);
        Host.Set(data, "nameList", names);
        Host.Set(data, "_moreDetail", detail);
        Host.Set(Make<GatyaNekoData>("Neko", Make<Transform>("normal", data.transform)), "_nekoID", cat);
        Make<Transform>("up", data.transform);
        return data;
    }

    static GameObject Prefab(string name) => Resources.Load<GameObject>("Gatya/" + name);

    static T Make<T>(string name, Transform parent) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent, false);
        return g.AddComponent<T>();
    }
}
