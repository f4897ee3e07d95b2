using UnityEngine;

/// <summary>
/// Daily missions: checked on the main menu, scored at the end of a puzzle, with the item bonuses
/// of the result added.
/// </summary>
public class DailyMissionManager : MonoBehaviour
{
    private static DailyMissionManager _instance;
    public static DailyMissionManager instance { get { return _instance; } }

    // 今日のノルマ (the day's totals to reach)
    [SerializeField]
    private int normaScore;
    [SerializeField]
    private int normaFish;

    private int day;
    private int score;
    private int fish;
    // The last round's share, replaced by its item bonus at the result.
    private int roundScore;
    private int roundFish;
    private bool clear;

    private void Awake()
    {
        _instance = this;
        day = SaveData.instance.LoadInt("DailyMissionDay", 0);
        score = SaveData.instance.LoadInt("DailyMissionScore", 0);
        fish = SaveData.instance.LoadInt("DailyMissionFish", 0);
        clear = SaveData.instance.LoadInt("DailyMissionClear", 0) == 1;
        CheckDay();
    }

    /// <summary>
    /// A new day starts the counts again.
    /// </summary>
    private void CheckDay()
    {
        int today = int.Parse(System.DateTime.Today.ToString("yyyyMMdd"));
        if (day != today)
        {
            day = today;
            score = 0;
            fish = 0;
            clear = false;
            SaveMission();
        }
    }

    public void SaveMission()
    {
        SaveData.instance.Set("DailyMissionDay", day);
        SaveData.instance.Set("DailyMissionScore", score);
        SaveData.instance.Set("DailyMissionFish", fish);
        SaveData.instance.Set("DailyMissionClear", clear ? 1 : 0);
    }

    public void CheckClear()
    {
        CheckDay();
        if (!clear && score >= normaScore && fish >= normaFish)
        {
            clear = true;
            Debug.Log("デイリーミッション達成");
            SaveMission();
        }
    }

    /// <summary>
    /// Adds the round just played, from PuzzleDataManager.
    /// </summary>
    public void SetDailyMissionScore()
    {
        CheckDay();
        roundScore = PuzzleDataManager.instance.GetScore();
        roundFish = PuzzleDataManager.instance.GetFishNum();
        score += roundScore;
        fish += roundFish;
        SaveMission();
    }

    public void SetDailyMissionScoreItemBonus(int score)
    {
        this.score += score - roundScore;
        roundScore = score;
        SaveMission();
    }

    public void SetDailyMissionFishItemBonus(int fish)
    {
        this.fish += fish - roundFish;
        roundFish = fish;
        SaveMission();
    }
}
