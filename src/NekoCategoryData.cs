/*
 * Holds the inspector-set neko IDs that belong to one category.
 */
using UnityEngine;

public class NekoCategoryData : MonoBehaviour
{
    [SerializeField] private NekoData.NekoID[] _id = null;

    public NekoData.NekoID[] id
    {
        get
        {
            return _id;
        }
    }
}
