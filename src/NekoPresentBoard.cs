using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup telling which present the special ball gave.
/// </summary>
public class NekoPresentBoard : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private Text text;
    // Indexed by PresentData.Kind.
    [SerializeField]
    private Sprite[] spritePresent;

    public void SetUp(PresentData present)
    {
        if (present.kind == PresentData.Kind.ITEM)
        {
            image.sprite = ItemDataManager.instance.GetItemData(present.itemID).image;
        }
        else
        {
            image.sprite = spritePresent[(int)present.kind];
        }
        text.text = "×" + present.presentNum;
    }
}
