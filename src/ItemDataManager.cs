/*
 * Holds the item definitions and one armed flag per listed kind. Awake loads the flags from
 * SaveData, and Save writes them back and commits them. GetItemData and FishUpRandom are lookups
 * for other parts.
 */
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

    private const string SAVE_KEY = "ItemUse";

    // アイテムのデータ（KINDの順）
    [SerializeField] private ItemData[] _itemData;
    // 魚アップの倍率の幅
    [SerializeField] private float fishUpMin;
    [SerializeField] private float fishUpMax;

    //使用するアイテム
    private Dictionary<KIND, bool> _use;
    public Dictionary<KIND, bool> use { get { return _use; } }

    private void Awake()
    {
        _instance = this;
        _use = new Dictionary<KIND, bool>();
        for (int i = 0; i < _itemData.Length; i++)
        {
            KIND kind = _itemData[i].kind;
            // The key joins SAVE_KEY with the enum name, for example "ItemUseITEMSCOREUP". A
            // stored 1 means armed, while any other value or a missing key means not armed. A kind
            // listed twice makes Add throw.
            _use.Add(kind, SaveData.instance.LoadInt(SAVE_KEY + kind, 0) == 1);
        }
    }

    public void Save()
    {
        foreach (KeyValuePair<KIND, bool> item in _use)
        {
            SaveData.instance.Set(SAVE_KEY + item.Key, item.Value ? 1 : 0);
        }
        SaveData.instance.Save();
    }

    public ItemData GetItemData(KIND kind)
    {
        // This indexes by enum value, so _itemData must be in KIND order: ITEMFISHUP (2) reads
        // _itemData[2].
        return _itemData[(int)kind];
    }

    public float FishUpRandom()
    {
        return Random.Range(fishUpMin, fishUpMax);
    }
}
