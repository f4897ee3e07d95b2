using UnityEngine;

/// <summary>
/// Time skill: adds time to the round's timer.
/// </summary>
public class SkillAddTime : NekoSkill
{
    [SerializeField]
    private float time = 5.0f;

    public override void Use()
    {
        TimerCount.instance.AddTime(time);
    }
}
