/*
 * Persistent singleton registry of cat data. SetUp runs once, guarded by isSetUp: it loads each
 * NekoData from nekoDataObj and indexes it by id, and every other lookup depends on that.
 * releaseNeko lists the IDs used for the usable list, the release check and the completion check.
 * Quitting or pausing the application writes every registered cat back through SaveNekoData.
 */
using System.Collections.Generic;
using UnityEngine;

public class NekoDataManager : MonoBehaviour
{
    private bool isSetUp;                                    // セットしたかどうか
    private static NekoDataManager _instance = null;        // ぼくがインスタンス
    [SerializeField] private NekoData.NekoID[] releaseNeko;         // ゲームに出てくるねこ
    [SerializeField] private GameObject[] nekoDataObj;              // ねこデータをもとにするゲームオブジェ
    private Dictionary<NekoData.NekoID, NekoData> data;              // ゲームに出てくるねこ

    // シングルトン
    public static NekoDataManager instance
    {
        get
        {
            return _instance;
        }
    }

    // シーンに入った時よばれる
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            // The dictionary is created only on the surviving instance, before SetUp fills it.
            data = new Dictionary<NekoData.NekoID, NekoData>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // 既存のねこのセットアップ
    public void SetUp()
    {
        if (!isSetUp)
        {

            // 操作できるねこの数ぶん
            for (int i = 0; i < nekoDataObj.Length; i++)
            {
                NekoData nekoData = nekoDataObj[i].GetComponent<NekoData>();
                nekoData.LoadNekoData();
                Debug.Log("ねこID:" + nekoData.id);
                // Two objects with the same id make Add throw, which leaves isSetUp false.
                data.Add(nekoData.id, nekoData);
            }
            isSetUp = true;
        }
    }

    // 解放されるゲーム中に出てくるねこ
    public NekoData.NekoID[] GetReleaseNeko()
    {
        return releaseNeko;
    }

    // ねこのの取得
    public NekoData GetNekoData(NekoData.NekoID id)
    {
        // Throws KeyNotFoundException for an id that SetUp did not load.
        return data[id];
    }

    // 使えるねこの情報を入れる
    public List<NekoData.NekoID> GetCanUseNekoData()
    {
        List<NekoData.NekoID> canUseNeko = new List<NekoData.NekoID>();

        for (int i = 0; i < releaseNeko.Length; i++)
        {
            // Every releaseNeko id must also come from nekoDataObj, or this lookup throws.
            if (data[releaseNeko[i]].canUse)
            {
                canUseNeko.Add(releaseNeko[i]);
            }
        }
        return canUseNeko;
    }

    // ねこのかず
    public void GetNeko(NekoData.NekoID id, int num)
    {
        NekoSkillLvUp(id, num);
    }

    // 解放されるゲーム中に出てくるねこかどうか
    public bool IsReleaseNeko(NekoData.NekoID id)
    {

        for (int i = 0; i < releaseNeko.Length; i++)
        {
            if (releaseNeko[i] == id)
            {
                return true;
            }
        }

        return false;
    }
    // スキルレベル
    public void NekoSkillLvUp(NekoData.NekoID id, int num)
    {
        NekoData nekoData = GetNekoData(id);
        nekoData.NekoSkillLvUp(num);
    }

    // 経験値
    public void GetNekoEXP(NekoData.NekoID id, int num)
    {
        NekoData nekoData = GetNekoData(id);
        nekoData.AddExp(num);
    }

    // ねこの解放
    public bool UnLockNeko(NekoData.NekoID id)
    {
        NekoData nekoData = GetNekoData(id);

        // Returns false for a cat that is already usable. Otherwise it unlocks the cat and saves
        // the Use key at once.
        if (nekoData.canUse)
        {
            return false;
        }

        nekoData.canUse = true;
        SaveData.instance.Save(nekoData.saveKey + "Use", 1);

        return true;
    }

    public bool CheckNekoComp()
    {
        for (int i = 0; i < releaseNeko.Length; i++)
        {
            // Returns true only when every released cat's skill has reached limitLevel; an empty
            // releaseNeko also returns true.
            if (data[releaseNeko[i]].skill.level < data[releaseNeko[i]].skill.limitLevel)
            {
                return false;
            }
        }
        return true;
    }

    // ゲーム終了時
    void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// Saves on both pause and resume, since pauseStatus is not checked.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        Save();
    }

    public void Save()
    {
        foreach (NekoData nekoData in data.Values)
        {
            nekoData.SaveNekoData();
        }

    }

    public void TutorialInit()
    {
        // Resets only the first cat and makes it the leader.
        data[NekoData.NekoID.ID_NEKO1].TutorialInit();
        PlayerDataManager.instance.leader = NekoData.NekoID.ID_NEKO1;
    }

}
