using UnityEngine;

/// <summary>
/// Experience bar of the leader cat on the result screen.
/// </summary>
public class ExpGauge : MonoBehaviour
{
    public void SetUp(NekoData neko)
    {
        throw new System.NotImplementedException();
    }

    public void SetLength(float length)
    {
        throw new System.NotImplementedException();
    }
}
