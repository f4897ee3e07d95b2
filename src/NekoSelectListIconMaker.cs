using UnityEngine;
using UnityEngine.UI;

public class NekoSelectListIconMaker : ListIconMaker
{
    public override void SetUp()
    {
        createdGameObject.Clear();

        NekoData.NekoID[] nekos = NekoDataManager.instance.GetReleaseNeko();
        // One page is always added, so 0 released cats still give 1 page and 6 give 2.
        imageNum = nekos.Length / _drawNumGroup + 1;

        offsetX = (imageNum - 1) / 2f;
        SetUpArrowButton();
    }
}
