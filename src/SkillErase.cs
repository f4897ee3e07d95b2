/*
 * Collects every ball that is not a bumb, not already removable and lies within range of the world
 * origin into one SKILL group. It dims each of these balls and queues the group with BallManager.
 */
using UnityEngine;

/// <summary>
/// Erase skill: clears every cat ball within range of the board centre as one SKILL group.
/// </summary>
public class SkillErase : NekoSkill
{
    [SerializeField]
    private float range = 2.5f;

    public override void Use()
    {
        BallManager bm = BallManager.instance;
        RemovableBall rb = new RemovableBall();
        rb.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        for (int i = 0; i < bm.ballManagerList.Count; i++)
        {
            Ball ball = bm.ballManagerList[i].GetComponent<Ball>();
            if (ball.removableFlag || ball.ballKind == Ball.KIND.BUMB)
            {
                continue;
            }
            // The z coordinate is dropped. With range 2.5, a ball at (2, 2) is about 2.83 away and
            // is skipped.
            if (Vector2.Distance(Vector2.zero, ball.transform.position) > range)
            {
                continue;
            }
            rb.removableList.Add(i);
            ball.SetRemovable();
            bm.ChangeColor(ball.gameObject, 0.5f);
        }
        // If no ball qualifies, nothing is queued.
        if (rb.removableList.Count > 0)
        {
            bm.removableBallList.Add(rb);
        }
    }
}
