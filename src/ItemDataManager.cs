using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items and which of them are armed for the next game.
/// </summary>
public class ItemDataManager : MonoBehaviour
{
    private static ItemDataManager _instance;
    public static ItemDataManager instance { get { return _instance; } }

    public enum KIND
    {
        ITEMADDTIME,
        ITEMSCOREUP,
        ITEMFISHUP,
        ITEMSKILLUP,
    }

    //使用するアイテム
    private Dictionary<KIND, bool> _use;
    public Dictionary<KIND, bool> use { get { return _use; } }

    private void Awake()
    {
        _instance = this;
    }

    public void Save()
    {
        throw new System.NotImplementedException();
    }

    public ItemData GetItemData(KIND kind)
    {
        throw new System.NotImplementedException();
    }

    public float FishUpRandom()
    {
        throw new System.NotImplementedException();
    }
}
