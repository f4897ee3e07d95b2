// Stand-in for the Adfurikun ad network SDK (banner and interstitial ads). It shows no ads; it only
// declares what the game's scripts call.
using UnityEngine;

/// <summary>
/// Banner and interstitial ads.
/// </summary>
public class AdfurikunManager : MonoBehaviour
{
    private static AdfurikunManager _instance;
    public static AdfurikunManager instance { get { return _instance; } }

    public bool canShowInters;
    public bool canShowBanner;

    [SerializeField]
    private float _durationCheckInters;
    public float durationCheckInters { get { return _durationCheckInters; } }

    private void Awake()
    {
        _instance = this;
    }

    public void ShowBannerAd(int index)
    {
        throw new System.NotImplementedException();
    }

    public void HideBannerAd(int index)
    {
        throw new System.NotImplementedException();
    }

    public void CheckOpenInters()
    {
        throw new System.NotImplementedException();
    }

    public bool IsBanner()
    {
        throw new System.NotImplementedException();
    }
}
