using UnityEngine;

/// <summary>
/// Definition of one item: its kind and icon.
/// </summary>
public class ItemData : MonoBehaviour
{
    [SerializeField]
    private ItemDataManager.KIND _kind;
    public ItemDataManager.KIND kind { get { return _kind; } }

    [SerializeField]
    private Sprite _image;
    public Sprite image { get { return _image; } }
}
