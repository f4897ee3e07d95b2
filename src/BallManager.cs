using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the board of the normal puzzle: the pieces, the pending clear groups, the clear count per
/// cat and the skill gauge. PuzzleManager ticks it by state.
/// </summary>
public class BallManager : MonoBehaviour
{
    private static BallManager _instance;
    public static BallManager instance { get { return _instance; } }

    public enum SkillState
    {
        SKILLNONE,
        SKILLFISHUP,
    }

    private List<GameObject> _ballManagerList;
    public List<GameObject> ballManagerList { get { return _ballManagerList; } }

    private List<RemovableBall> _removableBallList;
    public List<RemovableBall> removableBallList { get { return _removableBallList; } }

    private Dictionary<NekoData.NekoID, int> _removableBallNum;
    public Dictionary<NekoData.NekoID, int> removableBallNum { get { return _removableBallNum; } }

    //スキルゲージ
    public int skill;
    public SkillState skillState;

    [SerializeField]
    private float _maxDistance;
    public float maxDistance { get { return _maxDistance; } }

    private int _connectMax;
    public int connectMax { get { return _connectMax; } }

    private NekoData _leader;
    public NekoData leader { get { return _leader; } }

    private void Awake()
    {
        _instance = this;
    }

    public void ChangeColor(GameObject ball, float value)
    {
        throw new System.NotImplementedException();
    }

    public void Init()
    {
        throw new System.NotImplementedException();
    }

    public void Ready()
    {
        throw new System.NotImplementedException();
    }

    public void ReadyUpdate()
    {
        throw new System.NotImplementedException();
    }

    public void PlayUpdate()
    {
        throw new System.NotImplementedException();
    }

    public void LastSkillUpdate()
    {
        throw new System.NotImplementedException();
    }

    public void LastUpdate()
    {
        throw new System.NotImplementedException();
    }

    public void OnPause()
    {
        throw new System.NotImplementedException();
    }

    public void ReleasePause()
    {
        throw new System.NotImplementedException();
    }

    public void Finish()
    {
        throw new System.NotImplementedException();
    }
}
