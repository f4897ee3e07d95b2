using UnityEngine;

/// <summary>
/// Change skill: turns num random cat balls of other cats into the leader cat.
/// </summary>
public class SkillChange : NekoSkill
{
    [SerializeField]
    private int num = 8;

    public override void Use()
    {
        BallManager bm = BallManager.instance;
        int id = FindObjectOfType<DropBallManager>().GetId(bm.leader);
        int count = 0;
        for (int n = 0; n < 100 && count < num; n++)
        {
            Ball ball = bm.ballManagerList[Random.Range(0, bm.ballManagerList.Count)].GetComponent<Ball>();
            if (ball.removableFlag || ball.ballKind == Ball.KIND.BUMB || ball.ballID == id)
            {
                continue;
            }
            ball.SetUp(id, bm.leader);
            PuzzleDataManager.instance.AddReplacementCount();
            count++;
        }
    }
}
