using UnityEngine;

/// <summary>
/// Fish-up skill: while it runs each fish counts GetMagnification() times.
/// </summary>
public class SkillFishUp : MonoBehaviour
{
    public float GetMagnification()
    {
        throw new System.NotImplementedException();
    }
}
