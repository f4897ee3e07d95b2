// Stand-in for the Adfurikun movie-ad network SDK (rewarded video ads). It plays no movie; it only
// declares what the game's scripts call.
using UnityEngine;

/// <summary>
/// Movie (rewarded video) ads.
/// </summary>
public class AdfurikunMovieManager : MonoBehaviour
{
    private static AdfurikunMovieManager _instance;
    public static AdfurikunMovieManager instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    public bool OKToPlayMovie()
    {
        throw new System.NotImplementedException();
    }
}
