/*
 * Keeps one persistent manager for mission pages, which are prefabs loaded by name from the
 * "mission" asset bundle. SetUp builds every listed page once, runs the load methods on the page,
 * each group and each mission item, and numbers the items in order. MakeMissionPage builds a
 * single page the same way and returns it unparented. The caller then hands it to SetMissionPage,
 * which makes it the page that Save, DestroyMissionPage and the pause and quit handlers act on.
 */
using UnityEngine;

public class MissionDataManager : MonoBehaviour
{
    /// <summary>
    /// Set by SetUp so a second call leaves the pages already built under this object untouched.
    /// </summary>
    private bool isSetUp = false;
    [SerializeField]
    string[] _missionPageName;
    GameObject missionPage;
    //現在読み込まれているミッションページ
    public int selectPageNum;
    static MissionDataManager _instance = null;

    public static MissionDataManager instance
    {
        get
        {
            return _instance;
        }
    }

    public string[] missionPageName
    {
        get
        {
            return _missionPageName;
        }
    }

    /// <summary>
    /// The first instance becomes the shared one and survives scene loads; any later copy destroys
    /// its own GameObject.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else{
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// セットアップ
    /// </summary>
    public void SetUp()
    {
        if (!isSetUp)
        {
            // Declared outside the page loop, so indices run across all pages; pages with 2 and 3
            // items give indices 0–4, and the next page starts at 5.
            int count = 0;
            for (int i = 0; i < _missionPageName.Length; i++)
            {
                GameObject origin = (GameObject) AssetBundleManager.instance.LoadAsset("mission", _missionPageName[i]);
                origin = Instantiate(origin, origin.transform.position, Quaternion.identity);
                var p = origin.transform;
                // Passing false keeps the prefab's local position under this object instead of its
                // world position.
                p.SetParent(transform, false);

                string key = p.GetComponent<MissionPage>().saveKey;
                p.GetComponent<MissionPage>().LoadMissionPageForSave();
                // The page needs a direct child named MissionGroup; Find returns null otherwise
                // and the loop below throws.
                var group = p.Find("MissionGroup");
                for (int j = 0; j < group.childCount; j++)
                {
                    var g = group.GetChild(j);
                    MissionGroup mg = g.GetComponent<MissionGroup>();
                    mg.LoadMissionGroupForSave();

                    for (int k = 0; k < g.childCount; k++)
                    {
                        var data = g.GetChild(k);
                        key = data.GetComponent<MissionData>().saveKey;
                        data.GetComponent<MissionData>().LoadMissionDataForSave();
                        data.GetComponent<MissionData>().SetIndex(count);
                        count++;
                    }
                }
            }
            // Puts the selection back to the first page after building.
            selectPageNum = 0;
            isSetUp = true;
        }
    }

    /// <summary>
    /// ミッションページ、全データの作成
    /// </summary>
    public GameObject MakeMissionPage(int index)
    {
        GameObject data = LoadAssetBundleMissionPage(index);
        GameObject g = Instantiate(data, Vector2.zero, Quaternion.identity);
        g.GetComponent<MissionPage>().LoadMissionPageForSave();
        var group = g.transform.Find("MissionGroup");
        // Restarts at 0 for each page, so indices here are page-local, unlike in SetUp.
        int count = 0;
        for (int j = 0; j < group.childCount; j++)
        {
            var mg = group.GetChild(j);
            MissionGroup mgs = mg.GetComponent<MissionGroup>();
            mgs.LoadMissionGroupForSave();
            for (int k = 0; k < mg.childCount; k++)
            {
                var c = mg.GetChild(k);
                c.GetComponent<MissionData>().LoadMissionDataForSave();
                c.GetComponent<MissionData>().SetIndex(count);
                count++;
            }
        }
        return g;
    }

    public GameObject MakeMissionPage(string name)
    {
        GameObject data = LoadAssetBundleMissionPage(name);
        // Unlike the int overload, which places the copy at the origin, this one keeps the
        // prefab's position.
        GameObject g = Instantiate(data, data.transform.position, Quaternion.identity);
        g.GetComponent<MissionPage>().LoadMissionPageForSave();
        var group = g.transform.Find("MissionGroup");
        int count = 0;
        for (int j = 0; j < group.childCount; j++)
        {
            var mg = group.GetChild(j);
            MissionGroup mgs = mg.GetComponent<MissionGroup>();
            mgs.LoadMissionGroupForSave();
            for (int k = 0; k < mg.childCount; k++)
            {
                var c = mg.GetChild(k);
                c.GetComponent<MissionData>().LoadMissionDataForSave();
                c.GetComponent<MissionData>().SetIndex(count);
                count++;
            }
        }
        return g;
    }

    public GameObject LoadAssetBundleMissionPage(int id)
    {
        // The id must be within _missionPageName, or the array access throws.
        return (GameObject) AssetBundleManager.instance.LoadAsset("mission", _missionPageName[id]);
    }

    public GameObject LoadAssetBundleMissionPage(string key)
    {
        return (GameObject)AssetBundleManager.instance.LoadAsset("mission", key);
    }


    public GameObject GetMissionPage()
    {
        return missionPage;
    }

    public int GetMissionPageNum()
    {
        return _missionPageName.Length;
    }



    public void SetMissionPage(GameObject obj)
    {
        // The previous page is not destroyed or saved here, only replaced as the tracked page.
        missionPage = obj;
        missionPage.transform.SetParent(transform, false);
    }

    public void DestroyMissionPage()
    {
        if (missionPage != null)
        {
            // Saves first so the page's data is written while its components still exist.
            Save();
            Destroy(missionPage);
        }
    }

    public void Save()
    {
        if (missionPage != null)
        {
            // The page's own data is saved, then its groups.
            missionPage.GetComponent<MissionPage>().Save();
            missionPage.GetComponent<MissionPage>().MissionGroupSave();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Saves only when the app goes into pause, not when it resumes.
        if (pauseStatus)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

}
