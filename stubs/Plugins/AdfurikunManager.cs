// Stand-in for the Adfurikun ad network SDK (banner and interstitial ads). It shows no ads; it records what was
// asked (banner shown or hidden, interstitials opened) so a test can see it, and answers as the callers need.
using System.Collections.Generic;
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

    // What was asked, in order: "ShowBanner", "HideBanner", "Inters" (an interstitial opened).
    public readonly List<string> asked = new List<string>();
    private bool banner;

    private void Awake()
    {
        _instance = this;
    }

    public void ShowBannerAd(int index)
    {
        banner = true;
        asked.Add("ShowBanner");
    }

    public void HideBannerAd(int index)
    {
        banner = false;
        asked.Add("HideBanner");
    }

    // Opens the interstitial that canShowInters allowed, once.
    public void CheckOpenInters()
    {
        if (canShowInters)
        {
            canShowInters = false;
            asked.Add("Inters");
        }
    }

    public bool IsBanner()
    {
        return banner;
    }
}
