using UnityEngine;

/// <summary>
/// Spawns effects by EffectID, and the leader skill cut-in.
/// </summary>
public class EffectMaker : MonoBehaviour
{
    public void AddEffect(EffectManager.EffectID id, Vector3 position)
    {
        GameObject obj = Instantiate(EffectManager.instance.GetEffect(id), position, Quaternion.identity);
        obj.transform.SetParent(transform);
    }

    public void AddEffect(EffectManager.EffectID id)
    {
        AddEffect(id, transform);
    }

    public void AddEffect(EffectManager.EffectID id, Transform parent)
    {
        Instantiate(EffectManager.instance.GetEffect(id), parent);
    }

    /// <summary>
    /// The cut-in ends with its animation event, LeaderSkillEnd.EndSkill, which applies the skill.
    /// </summary>
    public void AddSkillEffect(EffectManager.EffectID id)
    {
        AddEffect(id);
    }
}
