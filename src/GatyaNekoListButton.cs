/*
 * Provides a PushButton method for a UI button; its body is empty, so a press has no effect.
 */
using UnityEngine;

public class GatyaNekoListButton : MonoBehaviour
{
    public void PushButton()
    {
        
    }
}
