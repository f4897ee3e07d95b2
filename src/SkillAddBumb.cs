/*
 * Marks up to num random balls that are not bumbs and not already removable as one SKILLADDBUMB
 * group carrying kind, then queues that group with BallManager.
 */
using UnityEngine;

/// <summary>
/// Bumb skill: turns num random cat balls into bumbs of one kind (a SKILLADDBUMB group).
/// </summary>
public class SkillAddBumb : NekoSkill
{
    [SerializeField]
    private int num = 3;
    [SerializeField]
    private Bumb.Kind kind = Bumb.Kind.SPHERE;

    public override void Use()
    {
        BallManager bm = BallManager.instance;
        RemovableBall rb = new RemovableBall();
        rb.Init(null, 0.1f, (int)kind, RemovableBall.KIND.SKILLADDBUMB);
        // 選べる玉が足りなくても止まるように回数を決めておく
        for (int n = 0; n < 100 && rb.removableList.Count < num; n++)
        {
            // Draws may repeat an index, and already-marked balls are skipped. The 100-draw cap
            // ends the loop when too few balls qualify, so fewer than num may be marked.
            int i = Random.Range(0, bm.ballManagerList.Count);
            Ball ball = bm.ballManagerList[i].GetComponent<Ball>();
            if (ball.removableFlag || ball.ballKind == Ball.KIND.BUMB)
            {
                continue;
            }
            rb.removableList.Add(i);
            ball.SetRemovable();
        }
        // An empty group is not queued.
        if (rb.removableList.Count > 0)
        {
            bm.removableBallList.Add(rb);
        }
    }
}
