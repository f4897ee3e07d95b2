using UnityEngine;

/// <summary>
/// Downloads the asset bundles at start-up, from the server or from local files.
/// </summary>
public class AssetBundleDownloader : MonoBehaviour
{
    public enum DownloadType
    {
        Server,
        Local,
    }
}
