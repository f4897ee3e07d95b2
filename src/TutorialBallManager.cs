using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Board of the tutorial puzzle: the puzzle's board and rules, with the tutorial's cats and leader,
/// no score, combo or fish, and the tutorial's end once the leader skill has been used.
/// TutorialPuzzleManager ticks it by state. It also sets BallManager.instance, so the skills and
/// the parts that read BallManager find this board.
/// </summary>
public class TutorialBallManager : BallManager
{
    private static TutorialBallManager _instance;
    public static new TutorialBallManager instance { get { return _instance; } }

    //リーダースキルを使ったか
    private bool skillUsed;

    protected override void Awake()
    {
        base.Awake();
        _instance = this;
    }

    public void ChangeColorAlpha(GameObject ball, float alpha)
    {
        GetComponent<ImageManager>().ChangeAlpha(ball, alpha, false);
    }

    //猫1をリセットしてリーダーにし、猫0から5を落として並べる
    public override void Init()
    {
        NekoDataManager.instance.TutorialInit();
        _leader = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader);
        dropBallManager.TutorialInit();
        Ready();
    }

    /// <summary>
    /// Once the leader skill has been used and its balls are gone, the tutorial finishes.
    /// </summary>
    public override void PlayUpdate()
    {
        base.PlayUpdate();
        if (skillUsed && removableBallList.Count == 0)
        {
            TutorialPuzzleManager.instance.ChangeStateFinish();
        }
    }

    // スキルの演出が終わると呼ばれる
    public override void ReleasePause()
    {
        skillUsed = true;
    }

    //チュートリアル終了 (保存はGameManagerがする)、リーダーのねこを解放
    public override void Finish()
    {
        base.Finish();
        NekoDataManager.instance.UnLockNeko(leader.id);
        GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.TUTORIAL_END);
        GameManager.instance.LoadScene("Main", 0.3f);
    }

    protected override void AddResult(RemovableBall list, List<NekoData> erase, Vector3 pos)
    {
    }
}
