using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owner of the bouncing cat balls on the main menu: which ball is grabbed, the present table and
/// the boards a present opens.
/// </summary>
public class MainNekoBallManager : MonoBehaviour
{
    //掴んでいるボール
    public MainNekoBall tapNekoBall;

    // Index 0 is the leader, 4 the present ball, the others draw from the usable cats.
    [SerializeField]
    private MainNekoBall[] nekoBall;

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

    // Start, so MainManager has reset its present flag in Awake first.
    void Start()
    {
        List<NekoData.NekoID> useNeko = NekoDataManager.instance.GetCanUseNekoData();
        // The leader has its own ball, so no other ball shows it again.
        useNeko.Remove(PlayerDataManager.instance.leader);
        for (int i = 0; i < nekoBall.Length; i++)
        {
            // A random ball with no cat left to draw stays hidden.
            if (i != 0 && i != 4 && useNeko.Count == 0)
            {
                nekoBall[i].gameObject.SetActive(false);
                continue;
            }
            nekoBall[i].SetUp(i, useNeko);
        }
    }

    public bool CheckPresentNekoFlag()
    {
        return FindObjectOfType<MainButtonManager>().CheckPresentNekoFlag();
    }
}
