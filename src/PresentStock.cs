using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Present box: keeps the presents until they are received.
/// </summary>
public class PresentStock : MonoBehaviour
{
    private static PresentStock _instance;
    public static PresentStock instance { get { return _instance; } }

    private const string SAVE_KEY = "PresentStock";
    private List<PresentData> presents = new List<PresentData>();

    private void Awake()
    {
        _instance = this;
        LoadPresent();
    }

    /// <summary>
    /// One line a present: kind, number, cat, item, date ticks and reason.
    /// </summary>
    public void SavePresent()
    {
        string text = string.Empty;
        foreach (PresentData p in presents)
        {
            text += (int)p.kind + "," + p.presentNum + "," + (int)p.nekoID + "," + (int)p.itemID + "," + p.presentDate.Ticks + "," + (int)p.reason + "\n";
        }
        PlayerPrefs.SetString(SAVE_KEY, text);
    }

    private void LoadPresent()
    {
        foreach (string line in PlayerPrefs.GetString(SAVE_KEY, string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] v = line.Split(',');
            PresentData p = new PresentData();
            p.kind = (PresentData.Kind)int.Parse(v[0]);
            p.presentNum = int.Parse(v[1]);
            p.nekoID = (NekoData.NekoID)int.Parse(v[2]);
            p.itemID = (ItemDataManager.KIND)int.Parse(v[3]);
            p.presentDate = new DateTime(long.Parse(v[4]));
            p.reason = (PresentData.Reason)int.Parse(v[5]);
            presents.Add(p);
        }
    }

    /// <summary>
    /// Keeps a copy, because the present ball's own PresentData goes with its scene.
    /// </summary>
    public void AddPresent(PresentData present)
    {
        PresentData p = new PresentData();
        p.kind = present.kind;
        p.presentNum = present.presentNum;
        p.nekoID = present.nekoID;
        p.itemID = present.itemID;
        p.presentDate = present.presentDate;
        p.reason = present.reason;
        presents.Add(p);
        SavePresent();
    }
}
