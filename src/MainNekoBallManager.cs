using UnityEngine;

/// <summary>
/// Owner of the bouncing cat balls on the main menu: which ball is grabbed, the present table and
/// the boards a present opens.
/// </summary>
public class MainNekoBallManager : MonoBehaviour
{
    //掴んでいるボール
    public MainNekoBall tapNekoBall;

    [SerializeField]
    private PresentData.Kind[] _presentKind;
    public PresentData.Kind[] presentKind { get { return _presentKind; } }

    [SerializeField]
    private float[] _presentProbability;
    public float[] presentProbability { get { return _presentProbability; } }

    [SerializeField]
    private GameObject _movieBoard;
    public GameObject movieBoard { get { return _movieBoard; } }

    [SerializeField]
    private GameObject _nekoPresentBoard;
    public GameObject nekoPresentBoard { get { return _nekoPresentBoard; } }

    public bool CheckPresentNekoFlag()
    {
        throw new System.NotImplementedException();
    }
}
