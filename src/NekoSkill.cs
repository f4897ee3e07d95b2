using UnityEngine;

/// <summary>
/// A cat's leader skill: its level, its level cap, the gauge it needs and the effect itself.
/// </summary>
public class NekoSkill : MonoBehaviour
{
    public int level;

    [SerializeField]
    private int _limitLevel;
    public int limitLevel { get { return _limitLevel; } }

    public int GetEraseNum()
    {
        throw new System.NotImplementedException();
    }

    public void Use()
    {
        throw new System.NotImplementedException();
    }

    public bool SkillLvUp(int num)
    {
        throw new System.NotImplementedException();
    }
}
