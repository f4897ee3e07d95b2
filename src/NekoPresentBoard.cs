using UnityEngine;

/// <summary>
/// Popup telling which present the special ball gave.
/// </summary>
public class NekoPresentBoard : MonoBehaviour
{
    public void SetUp(PresentData present)
    {
        throw new System.NotImplementedException();
    }
}
