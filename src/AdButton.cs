/*
 * Shows banner slot 0 once, on the first Update, and offers hooks that show or hide that banner or
 * arm an interstitial check through the AdfurikunManager singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AdButton : MonoBehaviour
{
    bool flag;
    void Update()
    {
        if (!flag)
        {
            OpenBanner();
            flag = true;
        }

    }
    public void OpenBanner()
    {
        AdfurikunManager.instance.ShowBannerAd(0);
    }

    public void CloseBanner()
    {
        AdfurikunManager.instance.HideBannerAd(0);
    }

    public void OpenInters()
    {
        AdfurikunManager.instance.canShowInters = true;
        StartCoroutine("CheckOpenInters");
    }
    public void CloseAd()
    {

    }

    /// <summary>
    /// Waits the manager's configured delay before asking it to check. OpenInters starts this
    /// coroutine by its name string, so renaming the method breaks that call.
    /// </summary>
    private IEnumerator CheckOpenInters()
    {
        yield return new WaitForSeconds(AdfurikunManager.instance.durationCheckInters);

        AdfurikunManager.instance.CheckOpenInters();
    }
}
