using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads the skill effect asset bundle before play, once per run, into EffectManager;
/// isCompletedDownload turns true when done.
/// </summary>
public class AssetBundleDownloaderSkillEffect : MonoBehaviour
{
    [SerializeField]
    private string assetBundleName = "skilleffect";

    private bool _isCompletedDownload;
    public bool isCompletedDownload { get { return _isCompletedDownload; } }

    public void DownloadAssetBundle()
    {
        StartCoroutine(Download());
    }

    private IEnumerator Download()
    {
        // 同じバンドルは二度読めないので、読み込み済みならそれを使う
        if (!EffectManager.instance.isSkillEffectLoaded)
        {
            WWW www = new WWW(GameManager.instance.urlToServer + "/" + assetBundleName + ".json");
            yield return www;
            EffectManager.instance.SetSkillEffect(www.assetBundle);
        }
        _isCompletedDownload = true;
    }
}
