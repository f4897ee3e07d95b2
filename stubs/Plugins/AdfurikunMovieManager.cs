// Stand-in for the Adfurikun movie-ad network SDK (rewarded video ads). It plays no movie, and no movie can
// play unless a test sets movieReady itself.
using UnityEngine;

/// <summary>
/// Movie (rewarded video) ads.
/// </summary>
public class AdfurikunMovieManager : MonoBehaviour
{
    private static AdfurikunMovieManager _instance;
    public static AdfurikunMovieManager instance { get { return _instance; } }

    private bool movieReady;

    private void Awake()
    {
        _instance = this;
    }

    public bool OKToPlayMovie()
    {
        return movieReady;
    }
}
