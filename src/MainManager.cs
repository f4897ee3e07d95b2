/*
 * Scene singleton that shows the leader cat's image and name, runs the daily mission check on
 * start, and switches and saves the leader through SetLeaderNeko; any second instance destroys its
 * own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainManager : MonoBehaviour
{
    static MainManager _instance = null;
    public static MainManager instance { get { return _instance; } }

    private PlayerDataManager playerDataManager;
    [SerializeField]
    private GameObject leaderImage;
    /// <summary>
    /// Awake fills the display from a local, so this field is first set by SetLeaderNeko.
    /// </summary>
    public NekoData neko;
    [SerializeField]
    private Text nekoName;
    /// <summary>
    /// Reset to false here; MainNekoBall sets it once the present ball is claimed, and later SetUp
    /// calls then hide that ball.
    /// </summary>
    public bool advertisement;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            playerDataManager = PlayerDataManager.instance;

            NekoData data = NekoDataManager.instance.GetNekoData(playerDataManager.leader);
            leaderImage.GetComponent<Image>().sprite = data.GetNekoImage();
            nekoName.text = data.nekoName;
            advertisement = false;
            CheckDailyMission();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private void CheckDailyMission()
    {
        DailyMissionManager.instance.CheckClear();
    }

    public void SetLeaderNeko(NekoData.NekoID id)
    {
        neko = NekoDataManager.instance.GetNekoData(id);
        playerDataManager.leader = id;
        SaveData.instance.Save("SelectLeaderNeko", (int)id, false);
        leaderImage.GetComponent<Image>().sprite = NekoDataManager.instance.GetNekoData(playerDataManager.leader).GetNekoImage();
        nekoName.text = neko.nekoName;
    }
    public void PushuGatyaButton()
    {
        GameManager.instance.LoadScene("Gatya", 0.3f);
    }
}
