/*
 * Boot is checked in three cases. A normal start reaches Main, with each listed manager set up as
 * a child of ManagerList, and a cat's exp and the chosen leader survive a restart. The login-day
 * record keeps the streak after a one-day gap and resets it after a two-day gap. A bundle URL that
 * does not exist stops in Init with the error screen, whose Quit asks the host to quit.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootRegistersTheManagersAndLoadsSavedCatsAndLeader()
    {
        Boot.Start();
        Assert.Equal("Main", Host.ActiveScene);
        Transform list = ManagerList.instance.transform;
        Component[] managers = { AudioManager.instance, SoundChangeManager.instance, NekoCategory.instance, NekoDataManager.instance,
            PlayerDataManager.instance, ItemDataManager.instance, MissionDataManager.instance, MissionOrderManager.instance,
            DailyMissionManager.instance, PresentStock.instance, StaminaManager.instance, EffectManager.instance,
            AdfurikunManager.instance, AdfurikunMovieManager.instance };
        // Each manager must both exist and sit directly under ManagerList's transform.
        foreach (Component m in managers) Assert.True(m != null && m.transform.parent == list);
        Assert.Equal("neko1", NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1).GetNekoImage().name);

        // The exp and the leader are changed after boot, so reading them after Restart shows they
        // were saved and loaded again.
        NekoDataManager.instance.GetNekoEXP(NekoData.NekoID.ID_NEKO1, 42);
        PlayerDataManager.instance.leader = NekoData.NekoID.ID_NEKO3;
        Boot.Restart();

        NekoData neko = NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1);
        Assert.Equal("ねこ1", neko.nekoName);
        Assert.Equal(42, neko.exp);
        Assert.Equal(NekoData.NekoID.ID_NEKO3, PlayerDataManager.instance.leader);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LoginDayIsKeptAndATwoDayGapResetsTheStreak()
    {
        Boot.Start();
        Assert.True(PlayerDataManager.instance.isTodayLoginFirst);
        Boot.Restart();
        // A second start on the same day is no longer the first login.
        Assert.False(PlayerDataManager.instance.isTodayLoginFirst);

        PlayerDataManager.instance.SetCountContinueLogin(3);
        // With the last login set to yesterday, the start counts as a new day and the streak of 3
        // is kept.
        PlayerPrefs.SetString("LOGINDAY", DateTime.Today.AddDays(-1).ToString());
        Boot.Restart();
        Assert.True(PlayerDataManager.instance.isTodayLoginFirst);
        Assert.Equal(3, PlayerDataManager.instance.countContinueLogin);

        // A two-day gap resets the streak from 3 to 0, though the start still counts as the day's
        // first login.
        PlayerPrefs.SetString("LOGINDAY", DateTime.Today.AddDays(-2).ToString());
        Boot.Restart();
        Assert.True(PlayerDataManager.instance.isTodayLoginFirst);
        Assert.Equal(0, PlayerDataManager.instance.countContinueLogin);
    }

    [Fact]
    public void ABundleURLThatDoesNotExistBringsUpTheErrorScreen()
    {
        Boot.Start(bundleUrl: Boot.Bundles + "/missing");
        Assert.Equal("Init", Host.ActiveScene);
        // Boot stops before any manager is created, so NekoDataManager is still null.
        Assert.True(NekoDataManager.instance == null);
        ErrorInfomation error = Boot.Find<ErrorInfomation>();
        Assert.True(error != null);
        error.Quit();
        Assert.True(Host.QuitRequested);
    }
}
