using UnityEngine;

/// <summary>
/// Daily missions: checked on the main menu, scored at the end of a puzzle, with the item bonuses
/// of the result added.
/// </summary>
public class DailyMissionManager : MonoBehaviour
{
    private static DailyMissionManager _instance;
    public static DailyMissionManager instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    public void SaveMission()
    {
        throw new System.NotImplementedException();
    }

    public void CheckClear()
    {
        throw new System.NotImplementedException();
    }

    public void SetDailyMissionScore()
    {
        throw new System.NotImplementedException();
    }

    public void SetDailyMissionScoreItemBonus(int score)
    {
        throw new System.NotImplementedException();
    }

    public void SetDailyMissionFishItemBonus(int fish)
    {
        throw new System.NotImplementedException();
    }
}
