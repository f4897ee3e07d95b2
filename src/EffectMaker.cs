using UnityEngine;

/// <summary>
/// Spawns effects by EffectID, and the leader skill cut-in.
/// </summary>
public class EffectMaker : MonoBehaviour
{
    public void AddEffect(EffectManager.EffectID id, Vector3 position)
    {
        throw new System.NotImplementedException();
    }

    public void AddEffect(EffectManager.EffectID id)
    {
        throw new System.NotImplementedException();
    }

    public void AddEffect(EffectManager.EffectID id, Transform parent)
    {
        throw new System.NotImplementedException();
    }

    public void AddSkillEffect(EffectManager.EffectID id)
    {
        throw new System.NotImplementedException();
    }
}
