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

    // 猫ならDropBallManagerの番号、バンブならBumb.Kind
    [SerializeField]
    private int _ballID;
    public int ballID { get { return _ballID; } }

    [SerializeField]
    private KIND _ballKind;
    public KIND ballKind { get { return _ballKind; } }

    //消える予定のぴーすか
    public bool removableFlag;

    private int flashCount;

    public void SetActFlag(bool flag)
    {
        _actFlag = flag;
    }

    /// <summary>
    /// Makes the piece the given cat; the name is the cat's ID, which a RAINBOW bumb matches.
    /// </summary>
    public void SetUp(int id, NekoData neko)
    {
        _ballID = id;
        name = neko.id.ToString();
        GetComponent<SpriteRenderer>().sprite = neko.GetNekoImage();
    }

    public void SetRemovable()
    {
        removableFlag = true;
    }

    //点滅 (5フレームごとに消えたり出たり)
    public void Flashing()
    {
        flashCount++;
        GetComponent<SpriteRenderer>().enabled = flashCount / 5 % 2 == 0;
    }

    public bool CheckDistance(GameObject other, float maxDistance)
    {
        return Vector2.Distance(transform.position, other.transform.position) <= maxDistance;
    }
}
