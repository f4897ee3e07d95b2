using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Board of the tutorial puzzle, the counterpart of BallManager. TutorialPuzzleManager ticks it by
/// state.
/// </summary>
public class TutorialBallManager : MonoBehaviour
{
    private static TutorialBallManager _instance;
    public static TutorialBallManager instance { get { return _instance; } }

    public enum SkillState
    {
        SKILLNONE,
    }

    private List<GameObject> _ballManagerList;
    public List<GameObject> ballManagerList { get { return _ballManagerList; } }

    private List<RemovableBall> _removableBallList;
    public List<RemovableBall> removableBallList { get { return _removableBallList; } }

    //スキルゲージ
    public int skill;
    public SkillState skillState;

    [SerializeField]
    private float _maxDistance;
    public float maxDistance { get { return _maxDistance; } }

    private NekoData _leader;
    public NekoData leader { get { return _leader; } }

    private void Awake()
    {
        _instance = this;
    }

    public void ChangeColorAlpha(GameObject ball, float alpha)
    {
        throw new System.NotImplementedException();
    }

    public void Init()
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
