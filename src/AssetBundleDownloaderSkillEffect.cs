using UnityEngine;

/// <summary>
/// Downloads the skill effect asset bundle before play; isCompletedDownload turns true when done.
/// </summary>
public class AssetBundleDownloaderSkillEffect : MonoBehaviour
{
    private bool _isCompletedDownload;
    public bool isCompletedDownload { get { return _isCompletedDownload; } }

    public void DownloadAssetBundle()
    {
        throw new System.NotImplementedException();
    }
}
