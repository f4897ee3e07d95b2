/*
 * Decides from inspector dates whether an event season is active. When it is, individual drop IDs
 * can be swapped for event IDs at a set percent chance. CheckInEventSeason must return true before
 * ChangeEventNeko is used, because only that path builds changeList.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventDropBall : MonoBehaviour
{
    [SerializeField]
    private bool eventFlag = false;

    [SerializeField]
    [Header( "EventStart" )]
    private int startYear;

    [SerializeField]
    private int startMonth;

    [SerializeField]
    private int startDay;

    [SerializeField]
    private int startHour;

    [SerializeField]    
    [Header( "EventEnd" )]
    private int endYear;

    [SerializeField]
    private int endMonth;

    [SerializeField]
    private int endDay;

    [SerializeField]
    private int endHour;

    private bool isEventSeason;

    [SerializeField]
    NekoData.NekoID[] normalNeko;

    [SerializeField]
    NekoData.NekoID[] eventNeko;

    private Dictionary<NekoData.NekoID, NekoData.NekoID> changeList;

    [SerializeField]
    private float percent = 5;

    public bool CheckInEventSeason()
    {
        if (!eventFlag)
        {
            isEventSeason = false;
            return isEventSeason;
        }
        isEventSeason = EventCheck.CheckInEventSeason(startYear, startMonth, startDay, startHour, endYear, endMonth, endDay, endHour);

        if (isEventSeason)
        {
            // イベント期間中なら対応ドロップリストを作る
            SetUpChangeList();
        }

        return isEventSeason;
    }

    // IDを引数として渡し、確率でイベント用のIDに変えて返す
    public NekoData.NekoID ChangeEventNeko(NekoData.NekoID neko)
    {
        // IDs mapped to themselves, and event nekos the player can already use, come back
        // unchanged; only the rest roll percent (5 by default) for the swap.
        if (neko == changeList[neko])
        {
            return neko;
        }
        else if (NekoDataManager.instance.GetNekoData(changeList[neko]).canUse)
        {
            // 変換候補が取得している猫で構成
            // 出るかもしれないのは宜しくないので
            return neko;
        }

        if (ProbabilityCalclator.DetectFromPercent(this.percent))
        {
            return changeList[neko];
        }
        else
        {
            return neko;
        }
    }

    // 対応ドロップリストを作る
    private void SetUpChangeList()
    {
        changeList = new Dictionary<NekoData.NekoID, NekoData.NekoID>();
        NekoData.NekoID[] neko = NekoDataManager.instance.GetReleaseNeko();

        // Every released ID first maps to itself, so ChangeEventNeko finds a key for any released
        // ID.
        for(int i = 0; i < neko.Length; i++)
        {
            changeList.Add(neko[i], neko[i]);
        }

        for(int i = 0; i < normalNeko.Length; i++)
        {
            // normalNeko and eventNeko are paired by index, so eventNeko needs at least as many
            // entries; the indexer also adds keys missing from the release list.
            changeList[normalNeko[i]] = eventNeko[i];
        }
    }
}
