/*
 * Chooses which neko types can drop in a puzzle and hands out random picks from that set. Init
 * builds up to dropNekoNum entries with distinct colors: the leader first, then usable nekos, then
 * entries from the first six released nekos. During an event season each pick may be swapped for
 * its event counterpart through EventDropBall. Each chosen ID also gets a zero entry in
 * BallManager.removableBallNum, and DropBallSelect, GetDropNekoData and GetId then work on indices
 * into the built list.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropBallManager : MonoBehaviour {

    List<NekoData> neko = null;

    [SerializeField]
    BallManager ballManager;

    [SerializeField]
    private int dropNekoNum = 6;

    [SerializeField]
    EventDropBall eventDropBall;

    public void Init(NekoData leader)
    {
        if (eventDropBall.CheckInEventSeason())
        {
            // イベント期間中
            SetDropBallInEventSeason(leader);
        }
        else
        {
            // 通常
            SetDropBall(leader);
        }
    }

    private void SetDropBall(NekoData leader)
    {
        neko = new List<NekoData>();

        NekoDataManager nekoDataManager = NekoDataManager.instance;

        NekoData.NekoID[] releaseNeko = nekoDataManager.GetReleaseNeko();

        List<NekoData.NekoID> canUseNeko = new List<NekoData.NekoID>();
        List<NekoData.NekoID> startNeko = new List<NekoData.NekoID>();
        Dictionary<NekoCategory.NekoColor, bool> colorFlag = new Dictionary<NekoCategory.NekoColor, bool>();

        for (int i = 0; i < (int)NekoCategory.NekoColor.COLORMAX; i++)
        {
            colorFlag.Add((NekoCategory.NekoColor)i, false);
        }

        // Seeds startNeko with the first six entries of GetReleaseNeko, so that array needs at
        // least six entries.
        for (int i = 0; i <= 5; i++)
        {
            startNeko.Add(releaseNeko[i]);
        }

        List<NekoData.NekoID> temp = NekoDataManager.instance.GetCanUseNekoData();

        for (int i = 0; i < temp.Count; i++)
        {
            canUseNeko.Add(temp[i]);
            // Usable IDs with a value of 5 or less are taken out of startNeko, so it keeps only
            // the first-six release entries that GetCanUseNekoData did not return.
            if ((int)temp[i] <= 5)
            {
                startNeko.Remove(temp[i]);
            }
        }

        neko.Add(leader);
        // The leader is removed from the candidates and its color is marked first, so no later
        // pick can share its color.
        canUseNeko.Remove(leader.id);
        colorFlag[leader.color] = true;
        // Dictionary.Add throws on a repeated key, so every ID added to removableBallNum here has
        // to be distinct.
        ballManager.removableBallNum.Add(leader.id, 0);

        while (neko.Count < dropNekoNum && canUseNeko.Count > 0)
        {
            int index = Random.Range(0, canUseNeko.Count);

            NekoData checkData = nekoDataManager.GetNekoData(canUseNeko[index]);
            // A candidate whose color is already taken is discarded for good rather than retried,
            // so each pass shrinks the list; once the leader's color is marked, any usable neko of
            // that color is dropped when drawn.
            if (colorFlag[checkData.color])
            {
                canUseNeko.RemoveAt(index);
                continue;
            }

            colorFlag[checkData.color] = true;
            neko.Add(nekoDataManager.GetNekoData(canUseNeko[index]));
            ballManager.removableBallNum.Add(canUseNeko[index], 0);
            canUseNeko.RemoveAt(index);
            
        }

        // Fills the remaining slots from startNeko with no emptiness check, so it depends on
        // startNeko holding enough colors not yet marked.
        while (neko.Count < dropNekoNum)
        {
            int index = Random.Range(0, startNeko.Count);

            NekoData checkData = nekoDataManager.GetNekoData(startNeko[index]);
            if (colorFlag[checkData.color])
            {
                startNeko.RemoveAt(index);
                continue;
            }

            colorFlag[checkData.color] = true;
            neko.Add(nekoDataManager.GetNekoData(startNeko[index]));
            ballManager.removableBallNum.Add(startNeko[index], 0);
            startNeko.RemoveAt(index);
            
        }


    }

    /// <summary>
    /// The same selection as SetDropBall, except that each color-valid candidate goes through
    /// ChangeEventNeko before it is added.
    /// </summary>
    private void SetDropBallInEventSeason(NekoData leader)
    {
        neko = new List<NekoData>();

        NekoDataManager nekoDataManager = NekoDataManager.instance;

        NekoData.NekoID[] releaseNeko = nekoDataManager.GetReleaseNeko();

        List<NekoData.NekoID> canUseNeko = new List<NekoData.NekoID>();
        List<NekoData.NekoID> startNeko = new List<NekoData.NekoID>();
        Dictionary<NekoCategory.NekoColor, bool> colorFlag = new Dictionary<NekoCategory.NekoColor, bool>();

        for (int i = 0; i < (int)NekoCategory.NekoColor.COLORMAX; i++)
        {
            colorFlag.Add((NekoCategory.NekoColor)i, false);
        }

        for (int i = 0; i <= 5; i++)
        {
            startNeko.Add(releaseNeko[i]);
        }

        List<NekoData.NekoID> temp = NekoDataManager.instance.GetCanUseNekoData();

        for (int i = 0; i < temp.Count; i++)
        {
            canUseNeko.Add(temp[i]);
            if ((int)temp[i] <= 5)
            {
                startNeko.Remove(temp[i]);
            }
        }

        neko.Add(leader);
        canUseNeko.Remove(leader.id);
        colorFlag[leader.color] = true;
        ballManager.removableBallNum.Add(leader.id, 0);

        while (neko.Count < dropNekoNum && canUseNeko.Count > 0)
        {
            int index = Random.Range(0, canUseNeko.Count);

            NekoData checkData = nekoDataManager.GetNekoData(canUseNeko[index]);
            if (colorFlag[checkData.color])
            {
                canUseNeko.RemoveAt(index);
                continue;
            }

            NekoData.NekoID newID = eventDropBall.ChangeEventNeko(canUseNeko[index]);
            NekoData checkData2 = nekoDataManager.GetNekoData(newID);

            // If the event neko's color is already taken, the original is kept under its own
            // color. Otherwise the returned ID is added: either the event neko, or the same ID
            // when no swap happened, whose color the check above already found free.
            if( colorFlag[checkData2.color])
            {
                colorFlag[checkData.color] = true;
                neko.Add(nekoDataManager.GetNekoData(canUseNeko[index]));
                ballManager.removableBallNum.Add(canUseNeko[index], 0);
                canUseNeko.RemoveAt(index);
                continue;
            }
            else
            {
                neko.Add(nekoDataManager.GetNekoData(newID));
                colorFlag[checkData2.color] = true;
                ballManager.removableBallNum.Add(newID, 0);
                canUseNeko.RemoveAt(index);
                continue;
            }
            
        }

        while (neko.Count < dropNekoNum)
        {
            int index = Random.Range(0, startNeko.Count);

            NekoData checkData = nekoDataManager.GetNekoData(startNeko[index]);
            if (colorFlag[checkData.color])
            {
                startNeko.RemoveAt(index);
                continue;
            }

            NekoData.NekoID newID = eventDropBall.ChangeEventNeko(startNeko[index]);
            NekoData checkData2 = nekoDataManager.GetNekoData(newID);

            if (colorFlag[checkData2.color])
            {
                colorFlag[checkData.color] = true;
                neko.Add(nekoDataManager.GetNekoData(startNeko[index]));
                ballManager.removableBallNum.Add(startNeko[index], 0);
                startNeko.RemoveAt(index);
                continue;
            }
            else
            {
                neko.Add(nekoDataManager.GetNekoData(newID));
                colorFlag[checkData2.color] = true;
                ballManager.removableBallNum.Add(newID, 0);
                startNeko.RemoveAt(index);
                continue;
            }
        }
    }

    /// <summary>
    /// Tutorial set: IDs 0 to dropNekoNum-1 in order, with no color check, no randomness and no
    /// removableBallNum entries.
    /// </summary>
    public void TutorialInit()
    {
        neko = new List<NekoData>();
        for (int i = 0; i < dropNekoNum; i++)
        {
            NekoData nekoData = NekoDataManager.instance.GetNekoData((NekoData.NekoID)i);
            neko.Add(nekoData);
        }
    }

    public int DropBallSelect()
    {
        // Returns an index into neko from 0 to neko.Count-1; Init or TutorialInit must run first,
        // since neko starts out null.
        return Random.Range(0, neko.Count);
    }

    public NekoData GetDropNekoData(int id)
    {
        return neko[id];
    }

    // DropされたNEKOのIDを取得する
    public int GetId( NekoData nekoData )
    {
        int index;
        // Matches by reference, and returns neko.Count when nekoData is not in the list.
        for( index = 0; index < neko.Count; index ++ )
        {
            if( neko[index] == nekoData )
            {
                break;
            }
        }
        return index;
    }
}
