using UnityEngine;

/// <summary>
/// Fish-up skill: for time seconds each fish counts GetMagnification() times. Only a timed cat of
/// LeaderSkillManager (NEKO5, NEKO18) may carry it, since only their skill is ended by its timer.
/// </summary>
public class SkillFishUp : NekoSkill
{
    [SerializeField]
    private float magnification = 2.0f;
    [SerializeField]
    private float time = 10.0f;

    public float GetMagnification()
    {
        return magnification;
    }

    public override void Use()
    {
        BallManager.instance.skillState = BallManager.SkillState.SKILLFISHUP;
        LeaderSkillManager.instance.SetSkillTimer(time);
    }
}
