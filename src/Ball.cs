using UnityEngine;

/// <summary>
/// One piece of the puzzle board: a cat ball or a bumb.
/// </summary>
public class Ball : MonoBehaviour
{
    public enum KIND
    {
        NEKO,
        BUMB,
    }

    [SerializeField]
    private bool _actFlag;
    public bool actFlag { get { return _actFlag; } }

    [SerializeField]
    private int _ballID;
    public int ballID { get { return _ballID; } }

    [SerializeField]
    private KIND _ballKind;
    public KIND ballKind { get { return _ballKind; } }

    //消える予定のぴーすか
    public bool removableFlag;

    public void SetActFlag(bool flag)
    {
        _actFlag = flag;
    }

    public void SetRemovable()
    {
        throw new System.NotImplementedException();
    }

    public void Frashing()
    {
        throw new System.NotImplementedException();
    }

    public bool CheckDistance(GameObject other, float maxDistance)
    {
        throw new System.NotImplementedException();
    }
}
