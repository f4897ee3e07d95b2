/*
 * Its empty Update replaces the base one, so arrow buttons are not refreshed each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoGalleryListIconMaker : ListIconMaker
{
    void Start()
    {

    }

    void Update()
    {

    }
}
