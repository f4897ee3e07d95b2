/*
 * Saved progress is checked across restarts: the high score, a cat's exp and level, a cleared
 * mission and the user ID all come back, and the first three are stored as text that does not
 * parse as a number. The user ID can only be replaced after it is destroyed. Autosave is tried in
 * Title and in Main with a killed restart after 61 seconds, and only Main keeps the fish.
 * SaveData's default on a missing key and its optional flag are checked against plain PlayerPrefs
 * keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests
{
    // Mission 1 of the "mission" bundle, as the boot loaded it.
    static MissionData Mission() => MissionDataManager.instance.transform.GetChild(0).Find("MissionGroup/Group1/Mission1").GetComponent<MissionData>();

    // The PlayerPrefs file keeps the value under key as text that is not the number itself.
    static void Enciphered(string key)
    {
        string text = PlayerPrefs.GetString(key, "");
        // The empty default tells a missing key apart from a stored one, so a key that was never
        // written fails here.
        Assert.NotEqual("", text);
        Assert.False(int.TryParse(text, out _));
    }

    [Fact]
    public void ProgressAndUserIDComeBackAfterRestart()
    {
        Boot.Start();
        PlayerDataManager.instance.UpdateHighScore(98765, NekoData.NekoID.ID_NEKO1);
        // 250 exp is enough to come back at level 2 after the restart.
        NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1).AddExp(250);
        MissionData mission = Mission();
        mission.clearFlag = true;
        mission.Save();
        // CheckUserID must give a nonzero ID before the restart, or the comparison after it would
        // prove nothing.
        GameManager.instance.CheckUserID();
        uint id = GameManager.instance.userID;
        Assert.NotEqual(0u, id);

        Boot.Restart();
        Assert.Equal(98765, PlayerDataManager.instance.highScore);
        NekoData neko = NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1);
        Assert.Equal(250, neko.exp);
        Assert.Equal(2, neko.lv);
        Assert.True(Mission().clearFlag);
        Enciphered("HighScoreKey");
        Enciphered(neko.saveKey + "Exp");
        Enciphered("Mission1");

        Assert.Equal(id, GameManager.instance.userID);
        // One ID at a time: a new one only after the old one is destroyed.
        GameManager.instance.CreateID(UserIDManager.IDNumber.FIRST);
        Assert.Equal(id, GameManager.instance.userID);
        GameManager.instance.DestroyUserID();
        GameManager.instance.CreateID(UserIDManager.IDNumber.FIRST);
        Assert.NotEqual(0u, GameManager.instance.userID);
        Assert.NotEqual(id, GameManager.instance.userID);
    }

    [Fact]
    public void AutoSaveRunsOnlyInMainAfterSixtySeconds()
    {
        Boot.Start();
        SceneManager.LoadScene("Title");
        PlayerDataManager.instance.GetFish(5);
        // The count read after the restart shows whether a save happened during these 61 seconds
        // in Title.
        Host.Seconds(61);
        Boot.Restart(kill: true);
        Assert.Equal(0, PlayerDataManager.instance.fishNum);

        PlayerDataManager.instance.GetFish(5);
        SceneManager.LoadScene("Main");
        // The same 61 seconds in Main keep the 5 fish across the killed restart, unlike the Title
        // run above.
        Host.Seconds(61);
        Assert.Empty(Host.Exceptions);
        Boot.Restart(kill: true);
        Assert.Equal(5, PlayerDataManager.instance.fishNum);
    }

    [Fact]
    public void MissingKeyGivesDefaultAndFlagFormsShareKeys()
    {
        Boot.Start();
        // A missing key returns the caller's default both with and without the flag.
        Assert.Equal(1, SaveData.instance.LoadInt("NoSuchKey", 1));
        Assert.Equal(1, SaveData.instance.LoadInt("NoSuchKey", 1, false));

        // MainManager saves the leader with the flag; PlayerDataManager.Init reads it without.
        SaveData.instance.Save("SelectLeaderNeko", 3, false);
        Assert.Equal(3, SaveData.instance.LoadInt("SelectLeaderNeko", 0));
        // A value written by Set is read back with the flag false under the same key.
        SaveData.instance.Set("Mission1", 1);
        Assert.Equal(1, SaveData.instance.LoadInt("Mission1", 0, false));
    }
}
