using UnityEngine;
using UnityEngine.UI;

public class HowToPlayListIconMaker : ListIconMaker
{
    public override void SetUp()
    {
        createdGameObject.Clear();

        // Integer division drops a partial page, so rowCount should be a multiple of
        // _drawNumGroup.
        imageNum = FindObjectOfType<HowToPlayPageMaker>().rowCount / _drawNumGroup;
        offsetX = (imageNum - 1) / 2f;
        SetUpArrowButton();
    }
}

public class ItemListIconMaker : ListIconMaker
{
    public override void SetUp()
    {
        createdGameObject.Clear();

        // The +1 gives one page even for zero items, but an exact multiple also gets an extra
        // page, e.g. 12 items with groups of 6 give 3 pages.
        imageNum = ItemDataManager.instance.use.Count / _drawNumGroup + 1;
        offsetX = (imageNum - 1) / 2f;
        SetUpArrowButton();
    }
}
