/*
 * Holds the statistics of one puzzle run as a singleton. Other code records values through Set
 * methods, which overwrite, and Add methods, which increment, then reads them back through
 * getters. The two dictionaries are returned and stored by reference, not copied. SetUp resets
 * every counter and looks up the leader's NekoData, so NekoDataManager and PlayerDataManager must
 * already be set when this object wakes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleDataManager : MonoBehaviour {

    // シングルトン宣言
    private static PuzzleDataManager _instance = null;
    public static PuzzleDataManager instance { get { return _instance; } }


    int comboMax;
    int score;
    int fishNum;

    Dictionary<NekoData.NekoID, int> removableBallNum;
    int skillCount;
    
    int connectMax;

    Dictionary<Bumb.Kind, int> useBumbNum;

    NekoData leader;

    int replacementCount;

    // Use this for initialization
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            SetUp();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void SetUp()
    {
        comboMax = 0;
        score = 0;
        fishNum = 0;
        skillCount = 0;
        replacementCount = 0;
        connectMax = 0;

        leader = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader);

        removableBallNum = new Dictionary<NekoData.NekoID, int>();

        useBumbNum = new Dictionary<Bumb.Kind, int>();
        // Seeds kinds 0 through 4 with zero so AddUseBumbNum can increment directly; incrementing
        // a kind not seeded here throws KeyNotFoundException.
        for (int i = 0; i < 5; i++)
        {
            useBumbNum.Add((Bumb.Kind)i, 0);
        }
    }

    public void SetComboMax(int combo)
    {
        comboMax = combo;
    }

    public void SetScore(int score)
    {
        this.score = score;
    }

    public void SetFishNum(int fish)
    {
        fishNum = fish;
    }

    public void AddSkillCount()
    {
        skillCount++;
    }

    public void SetConnectMax(int connect)
    {
        connectMax = connect;
    }

    /// <summary>
    /// Keeps the caller's dictionary itself, so later changes the caller makes show up in
    /// GetRemovableBall and GetRemovableBallTotal.
    /// </summary>
    public void SetRemovableBall(Dictionary<NekoData.NekoID, int> removable)
    {
        removableBallNum = removable;
    }

    public void AddUseBumbNum(Bumb.Kind bumb)
    {
        useBumbNum[bumb]++;
    }

    public void AddReplacementCount()
    {
        replacementCount++;
    }

    public int GetComboMax()
    {
        return comboMax;
    }

    public int GetScore()
    {
        return score;
    }

    public int GetConnectMax()
    {
        return connectMax;
    }

    public int GetFishNum()
    {
        return fishNum;
    }

    public int GetSkillCount()
    {
        return skillCount;
    }

    public Dictionary<NekoData.NekoID, int> GetRemovableBall()
    {
        return removableBallNum;
    }

    public Dictionary<Bumb.Kind, int> GetUseBumbNum()
    {
        return useBumbNum;
    }

    public int GetReplacementCount()
    {
        return replacementCount;
    }

    /// <summary>
    /// Sums the per-neko counts; an empty dictionary gives 0.
    /// </summary>
    public int GetRemovableBallTotal()
    {
        int num = 0;
        foreach (int n in removableBallNum.Values)
        {
            num += n;
        }
        return num;
    }

    /// <summary>
    /// Sums the counts of every kind in useBumbNum, starting from the five seeded in SetUp.
    /// </summary>
    public int GetUseBumbTotal()
    {
        int num = 0;
        foreach (int n in useBumbNum.Values)
        {
            num += n;
        }
        return num;
    }

    public NekoData GetNekoData()
    {
        return leader;
    }
}
