using UnityEngine;

/// <summary>
/// A cat's leader skill: its level, its level cap, the gauge it needs and the effect itself. Each
/// kind of skill is a subclass on the cat's object, the one its skill category names.
/// </summary>
public class NekoSkill : MonoBehaviour
{
    public int level;

    [SerializeField]
    private int _limitLevel;
    public int limitLevel { get { return _limitLevel; } }

    //ゲージが満タンになるまでに消す数
    [SerializeField]
    private int eraseNum = 30;

    public int GetEraseNum()
    {
        return eraseNum;
    }

    //スキルの効果 (種類ごとのサブクラスが書く)
    public virtual void Use()
    {
    }

    /// <summary>
    /// Raises the level by num up to limitLevel; true when it changed.
    /// </summary>
    public bool SkillLvUp(int num)
    {
        int before = level;
        level = Mathf.Min(level + num, _limitLevel);
        return level != before;
    }
}
