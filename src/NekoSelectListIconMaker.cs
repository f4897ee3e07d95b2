using UnityEngine;
using UnityEngine.UI;

public class NekoSelectListIconMaker : ListIconMaker
{
    public override void SetUp()
    {
        createdGameObject.Clear();

        NekoData.NekoID[] nekos = NekoDataManager.instance.GetReleaseNeko();
        // Rounds up, and 0 released cats still give 1 page: 6 give 1, 7 give 2.
        imageNum = (nekos.Length - 1) / _drawNumGroup + 1;

        offsetX = (imageNum - 1) / 2f;
        SetUpArrowButton();
    }
}
