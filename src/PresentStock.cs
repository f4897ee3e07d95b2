using UnityEngine;

/// <summary>
/// Present box: keeps the presents until they are received.
/// </summary>
public class PresentStock : MonoBehaviour
{
    private static PresentStock _instance;
    public static PresentStock instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    public void SavePresent()
    {
        throw new System.NotImplementedException();
    }

    public void AddPresent(PresentData present)
    {
        throw new System.NotImplementedException();
    }
}
