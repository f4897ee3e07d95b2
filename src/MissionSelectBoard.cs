/*
 * Fills a mission detail panel from one MissionData: a numbered title, the mission's text lines,
 * and a score/boundary line shown only for cumulative missions. It also sets the reward image and
 * text. Cat rewards take their sprite from NekoDataManager and item rewards from ItemDataManager.
 * Every other reward kind reads a serialized sprite array indexed by the kind's enum value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSelectBoard : MonoBehaviour
{
    [SerializeField] private Text missionNum = null;
    [SerializeField] private Text[] missionText = null;
    [SerializeField] private Text result = null;
    [SerializeField] private Image missionPresentImage = null;
    [SerializeField] private Text missionPresentText = null;
    [SerializeField] private Sprite[] spritePresent = null;

    public void SetUp(MissionData selectMission, int num)
    {
        MissionData data = selectMission;
        missionNum.text = "ミッション " + num;
        int count = data.missionText.Length;
        // Assumes there are at least as many missionText labels as data lines; a longer data array
        // would index past the labels.
        for(int i = 0; i< data.missionText.Length; i++)
        {
            missionText[i].text = data.missionText[i];
            missionText[i].gameObject.SetActive(true);
        }

        if (data.CheckCumulative())
        {
            result.text = data.GetScore() + "/" + data.boundary;
            result.gameObject.SetActive(true);
        }
        else
        {
            result.gameObject.SetActive(false);
        }
        
        missionPresentImage.sprite = SetObjectImage(data.presentKind, data.presentNekoID, data.presentItemID);
        missionPresentText.text = data.GetPresentText();
        // Hides labels left over from a previous mission with more lines. For example, 2 data
        // lines and 4 labels hide labels 2 and 3.
        for (int i = count;i< missionText.Length; i++)
        {
            missionText[i].gameObject.SetActive(false);
        }
    }

    // オブジェクトの画像取得
    private Sprite SetObjectImage(PresentData.Kind presentKind, NekoData.NekoID presentNekoID, ItemDataManager.KIND presentItemID)
    {
        Sprite image;
        if (presentKind == PresentData.Kind.NEKO)
        {
            NekoData nekoData = NekoDataManager.instance.GetNekoData(presentNekoID);
            image = nekoData.GetNekoImage();
        }
        else if (presentKind == PresentData.Kind.NEKOEXP)
        {
            NekoData nekoData = NekoDataManager.instance.GetNekoData(presentNekoID);
            image = nekoData.GetNekoEXPImage();
        }
        else if (presentKind == PresentData.Kind.ITEM)
        {
            image = ItemDataManager.instance.GetItemData(presentItemID).image;
        }
        else
        {
            // Other kinds index spritePresent by their numeric enum value, so the array needs a
            // slot at each such kind's position.
            image = spritePresent[(int)presentKind];
        }
        return image;
    }
}
