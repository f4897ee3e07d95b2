/*
 * Fetches each named asset bundle in order from GameManager's server address and hands it to
 * AssetBundleManager under its own name. The caller runs Download as a coroutine and reads isError
 * afterwards to decide whether to go on. In Server mode the version number keys the cache, so a
 * bundle is fetched again only after version is raised.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads the asset bundles at start-up, from the server or from local files.
/// </summary>
public class AssetBundleDownloader : MonoBehaviour
{
    public enum DownloadType
    {
        Server, // キャッシュを使う（versionが変わるまで再ダウンロードしない）
        Local,  // 毎回そのまま読む（開発用のフォルダなど）
    }

    // ダウンロードするアセットバンドル（urlToServerの下の「名前.json」）
    [SerializeField] private string[] assetBundleName = { "neko", "mission" };
    // サーバーのバンドルを更新したら上げる
    [SerializeField] private int version = 1;

    private bool _isError;
    public bool isError { get { return _isError; } }

    /// <summary>
    /// 順にダウンロードしてAssetBundleManagerに渡す. 読めないものがあればisErrorを立てて止める
    /// </summary>
    public IEnumerator Download()
    {
        // Bundles load one at a time, and a failure ends the loop, so the bundles after it are
        // never registered.
        for (int i = 0; i < assetBundleName.Length; i++)
        {
            string url = GameManager.instance.urlToServer + "/" + assetBundleName[i] + ".json";
            WWW www;
            if (GameManager.instance.downloadType == DownloadType.Server)
            {
                www = WWW.LoadFromCacheOrDownload(url, version);
            }
            else
            {
                www = new WWW(url);
            }
            yield return www;

            if (www.assetBundle == null)
            {
                Debug.LogError("アセットバンドルを読めません: " + url + " " + www.error);
                _isError = true;
                yield break;
            }
            AssetBundleManager.instance.SetAssetBundle(assetBundleName[i], www.assetBundle);
            Debug.Log("アセットバンドル: " + assetBundleName[i]);
        }
    }
}
