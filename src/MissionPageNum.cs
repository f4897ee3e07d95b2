/*
 * Shows "current/total" mission pages: the total is read once in Awake, and the current page is
 * the icon maker's zero-based group plus one, so group 0 of 3 shows 1/3.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionPageNum : MonoBehaviour
{
    [SerializeField]
    private MissionListIconMaker missionListIconMaker;
    private int pageNum;
    [SerializeField]
    private Text text;

    void Awake()
    {
        pageNum = MissionDataManager.instance.GetMissionPageNum();
    }

    // Update is called once per frame
    void Update()
    {
        int nowPageNum = missionListIconMaker.nowGroupNum + 1;
        text.text = nowPageNum + "/" + pageNum;
    }
}
