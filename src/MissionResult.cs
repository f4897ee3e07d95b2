/*
 * Chooses the sprite for a present. Cat and cat-experience presents take their image from the
 * cat's data, and item presents take it from the item's data. Every other kind indexes the
 * serialized sprite array by its enum value.
 */
using UnityEngine;

public class MissionResult : MonoBehaviour
{
    [SerializeField]
    private Sprite[] spritePresent;

    public Sprite SetObjectImage(PresentData.Kind presentKind, NekoData.NekoID presentNekoID, ItemDataManager.KIND presentItemID)
    {
        Sprite sprite;
        switch (presentKind)
        {
            case PresentData.Kind.NEKO:
                NekoData neko = NekoDataManager.instance.GetNekoData(presentNekoID);
                sprite = neko.GetNekoImage();
                break;
            case PresentData.Kind.NEKOEXP:
                neko = NekoDataManager.instance.GetNekoData(presentNekoID);
                sprite = neko.GetNekoEXPImage();
                break;
            case PresentData.Kind.ITEM:
                sprite = ItemDataManager.instance.GetItemData(presentItemID).image;
                break;
            default:
                // The enum's integer value is used as the index, so spritePresent needs an entry
                // at each index of a kind that reaches this branch.
                sprite = spritePresent[(int)presentKind];
                break;
        }
        return sprite;
    }
}
