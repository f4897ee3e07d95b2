/*
 * Opens the Gatya scene as GatyaScene builds it, by booting, giving cans and tickets and pressing
 * the main menu's draw button, then drives the draws through banners, confirm boards and the
 * result panel. How many of a cat a draw's table has left is read straight from SaveData. That key
 * is the draw's save key, with "up" added for its up table, then "neko" and the cat ID's name. The
 * tests check which draws are listed and paged, cans paying and counting a table down, the switch
 * to the up cat, a ticket paying, and a refused draw leaving everything as it was.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ID = NekoData.NekoID;

public class GatyaTests
{
    // From the boot through the main screen's draw button into the Gatya scene, with the player's cans and tickets.
    static void Open(int cans, int tickets = 0)
    {
        Boot.Start();
        // Cans and tickets are given before the scene opens, so the banners show them when they
        // are built.
        PurchasableCurrencyManager.instance.AddCurrency(cans);
        PlayerDataManager.instance.AddGatyaTicket(tickets);
        Boot.Press(MainScene.Menu.PushButton3);
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "Gatya" && !FadeManager.instance.isFading, 120));
    }

    /// <summary>
    /// A banner is found by its child index under GatyaButtonMaker; the first test asserts that
    /// index equals the banner's id.
    /// </summary>
    static GatyaBanner Banner(int i) => Boot.Find<GatyaButtonMaker>().transform.GetChild(i).GetComponent<GatyaBanner>();

    // The banner's button opens the confirm board.
    static GatyaBoard Confirm(int banner)
    {
        // Press runs the button's handler and one frame, so the confirm board already exists under
        // GatyaBoardMaker when it is looked up.
        Boot.Press(Banner(banner).transform.Find("Button").GetComponent<GatyaButton>().PushButton);
        return Boot.Find<GatyaBoardMaker>().GetComponentInChildren<GatyaBoard>();
    }

    static int Cans => PurchasableCurrencyManager.instance.currencyCount;
    static NekoData Neko(ID id) => NekoDataManager.instance.GetNekoData(id);
    /// <summary>
    /// The name of a cat's ID is used in the key, so the regular cat in the regular draw reads
    /// "RegularnekoID_NEKO12". It gives 0 when nothing is saved.
    /// </summary>
    static int Left(string draw, ID id) => SaveData.instance.LoadInt(draw + "neko" + id, 0);
    /// <summary>
    /// Gives null once the new-cat animation is gone.
    /// </summary>
    static GatyaNewAnim Anim() => Boot.Find<GatyaOpenManager>().GetComponentInChildren<GatyaNewAnim>();
    static GameObject Result() => Host.Get<GameObject>(Boot.Find<GatyaOpenManager>(), "result");
    /// <summary>
    /// Only the child's own active flag is checked, not its parents'.
    /// </summary>
    static bool Shown(GameObject g, string name) => g.transform.Find(name).gameObject.activeSelf;

    static List<string> Names()
    {
        var names = new List<string>();
        // The names are the Text children of the list board's nameHead, in child order.
        foreach (Transform t in Host.Get<GameObject>(Boot.Find<GatyaListBoard>(), "nameHead").transform)
            names.Add(t.GetComponent<Text>().text);
        return names;
    }

    [Fact]
    public void BannersAndPagesForTheDrawsOnOfferOpenTheirNameListAndDetailBoard()
    {
        Open(0);
        // The event draw out of season is not listed; the in-season one comes first, the regular draw last.
        List<GameObject> offer = Boot.Find<EventGatyaManager>().GetGatyaList();
        // The old event ran only on 1 January 2020, which is over, so only the in-season event and
        // the regular draw are offered.
        Assert.Equal(new[] { "Event", "Regular" }, offer.ConvertAll(g => g.name));
        Assert.Equal(2, Boot.Find<GatyaButtonMaker>().num);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(i, Banner(i).id);
            // With no ticket held, each banner shows the can price and hides the ticket count.
            Assert.True(Shown(Banner(i).gameObject, "Nekocan"));
            Assert.False(Shown(Banner(i).gameObject, "Ticket"));
            Assert.Equal("30", Banner(i).transform.Find("Nekocan").GetComponent<Text>().text);
        }

        // One page icon a page, the current one black.
        var icons = Boot.Find<GatyaListIconMaker>();
        Assert.Equal("BW", MainScene.Icons(icons.transform));
        GameObject detail = Host.Get<GameObject>(icons, "datailButton");
        Assert.True(detail.activeSelf);
        Assert.True(icons.nextButton.activeSelf);
        Assert.False(icons.backButton.activeSelf);
        Boot.Press(icons.GatyaListBoardSetUp);
        Assert.Equal(new[] { "a", "b" }, Names());
        Boot.Press(icons.GatyaDetailBoardSetUp);
        Transform boards = Boot.Find<BoardMaker>().transform;
        Assert.Equal(1, boards.childCount);
        Assert.Equal("GatyaDetailBoard(Clone)", boards.GetChild(0).name);

        // The regular draw's page: no detail board, its own names.
        Assert.True(icons.CheckCanScrollNext());
        Host.Frame();
        Assert.Equal("WB", MainScene.Icons(icons.transform));
        Assert.False(detail.activeSelf);
        Assert.False(icons.nextButton.activeSelf);
        Assert.True(icons.backButton.activeSelf);
        Boot.Press(icons.GatyaListBoardSetUp);
        Assert.Equal(new[] { "c", "d", "e", "f" }, Names());
        // No exception was raised in any frame of the run.
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CansPayADrawThatUnlocksANewCatThenRaisesItsSkillAndCountsTheTableDown()
    {
        // 60 cans pay for exactly two draws at 30 each.
        Open(60);
        NekoData neko = Neko(GatyaScene.RegularCat);
        Assert.False(neko.canUse);
        GatyaBoard board = Confirm(1);
        Assert.True(Shown(board.gameObject, "Nekocan"));
        Assert.Equal("ねこ缶30個で", board.transform.Find("Price").GetComponent<Text>().text);
        // A second Yes during the draw draws once.
        board.PushYes();
        board.PushYes();
        Host.Frame();
        Assert.Equal(30, Cans);
        Assert.True(neko.canUse);
        Assert.Equal(1, neko.skill.level);
        // The regular cat's saved count falls by one with each draw: 2 after this one, then 1
        // after the next.
        Assert.Equal(2, Left("Regular", GatyaScene.RegularCat));

        // The new cat's animation runs; a draw asked for meanwhile takes nothing; its end shows the cat.
        Assert.NotNull(Anim());
        Assert.False(Result().activeSelf);
        // While the animation runs, a confirmed draw takes no cans.
        Boot.Press(Confirm(1).PushYes);
        Assert.Equal(30, Cans);
        Boot.Press(Anim().End);
        Assert.Null(Anim());
        Assert.True(Result().activeSelf);
        Assert.Equal(neko.nekoName, Result().GetComponentInChildren<Text>().text);

        // A known cat gains a skill level, shown at once.
        Boot.Press(Confirm(1).PushYes);
        Assert.Equal(0, Cans);
        Assert.Equal(2, neko.skill.level);
        Assert.Null(Anim());
        Assert.True(Result().activeSelf);
        Assert.Equal(1, Left("Regular", GatyaScene.RegularCat));

        // All of it was saved.
        Boot.Restart(kill: true);
        Assert.Equal(1, Left("Regular", GatyaScene.RegularCat));
        Assert.True(Neko(GatyaScene.RegularCat).canUse);
        Assert.Equal(2, Neko(GatyaScene.RegularCat).skill.level);
        Assert.Equal(0, Cans);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ACatAtItsSkillLimitLeavesItsTableAndTheDrawTakesTheUpCat()
    {
        Open(30);
        // After the scene opened, the regular cat comes as ten draws would bring it: unlocked, then its skill to the limit.
        NekoDataManager.instance.GetNeko(GatyaScene.RegularCat, 10);
        Assert.Equal(Neko(GatyaScene.RegularCat).skill.limitLevel, Neko(GatyaScene.RegularCat).skill.level);
        // The only cat in the normal table is at its limit, so the draw gives the up cat, counts
        // down the "Regularup" table and marks the normal table full.
        Boot.Press(Confirm(1).PushYes);
        Assert.Equal(0, Cans);
        Assert.True(Neko(GatyaScene.UpCat).canUse);
        Assert.Equal(2, Left("Regularup", GatyaScene.UpCat));
        Assert.True(Boot.Find<EventGatyaManager>().GetGatya(1).GetComponent<GatyaData>().normalFull);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ATicketPaysInsteadOfCansTooFewCansWithNoTicketDrawNothingAndBackOpensMain()
    {
        // 29 cans are one short of a can draw, and the single ticket lets the banner and board
        // show the ticket price instead.
        Open(29, 1);
        Assert.True(Shown(Banner(0).gameObject, "Ticket"));
        Assert.Equal("1", Banner(0).transform.Find("Ticket").GetComponent<Text>().text);
        GatyaBoard board = Confirm(0);
        Assert.True(Shown(board.gameObject, "Ticket"));
        // The ticket is used and the cans stay at 29.
        Boot.Press(board.PushYes);
        Assert.Equal(0, PlayerDataManager.instance.gatyaTicketNum);
        Assert.Equal(29, Cans);
        Assert.True(Neko(GatyaScene.EventCat).canUse);
        Assert.Equal(2, Left("Event", GatyaScene.EventCat));
        // The animation is ended first, so it cannot be the reason the next draw takes nothing.
        Boot.Press(Anim().End);

        // Without a ticket, 29 cans cannot pay for the regular draw: nothing is taken, no cat is
        // unlocked, no animation starts, and prevention is back to false.
        Boot.Press(Confirm(1).PushYes);
        Assert.Equal(29, Cans);
        Assert.Equal(0, PlayerDataManager.instance.gatyaTicketNum);
        Assert.False(Neko(GatyaScene.RegularCat).canUse);
        Assert.Equal(0, Left("Regular", GatyaScene.RegularCat));
        Assert.Null(Anim());
        Assert.False(GatyaManager.instance.prevention);

        // The back button opens Main, with what the draws left.
        Boot.Press(GatyaManager.instance.PushBackButton);
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "Main" && !FadeManager.instance.isFading, 120));
        Assert.StartsWith("MainMenu", MainScene.Current.name);
        Assert.Equal(29, Cans);
        Assert.Equal(0, PlayerDataManager.instance.gatyaTicketNum);
        Assert.True(Neko(GatyaScene.EventCat).canUse);
        Assert.Empty(Host.Exceptions);
    }
}
