/*
 * Page indicator for missions that restores the last selected page from MissionDataManager. On
 * every page change it also swaps the mode image and the screen background to match the shown
 * page's mode, then stores the page back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionListIconMaker : ListIconMaker
{
    [SerializeField]
    private MissionPageMaker missionPageMaker;

    [SerializeField]
    private Image modeImage;

    [SerializeField]
    private Sprite[] bg;

    [SerializeField]
    private Sprite[] mode;
    
    public override void SetUp()
    {
        createdGameObject.Clear();

        _nowGroupNum = MissionDataManager.instance.selectPageNum;
        imageNum = FindObjectOfType<MissionPageMaker>().rowCount / _drawNumGroup;
        offsetX = (imageNum - 1) / 2f;
        SetUpArrowButton();
        UpdateSprite();
    }

    public override void UpdateSprite()
    {
        for (int i = 0; i < createdGameObject.Count; i++)
        {
            Image image = createdGameObject[i].GetComponent<Image>();
            if (i == _nowGroupNum)
            {
                image.sprite = iconSpriteBlack;
            }
            else
            {
                image.sprite = iconSpriteWhite;
            }
        }

        // Reads the last child of missionPageMaker, so at least one must exist, and mode and bg
        // need an entry for each mode value. During SetUp the icon loop is empty, but this part
        // still runs.
        var missionPage = missionPageMaker.transform.GetChild(missionPageMaker.transform.childCount - 1).GetComponent<MissionPage>();
        modeImage.sprite = mode[(int)missionPage.mode];
        FindObjectOfType<MainButtonManager>().SetBG(bg[(int)missionPage.mode]);
        MissionDataManager.instance.selectPageNum = _nowGroupNum;
    }
}
