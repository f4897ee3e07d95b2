/*
 * Keeps the downloaded asset bundles by name for the whole run and loads single assets out of
 * them. The instance is set in Awake, so it must exist before AssetBundleDownloader registers
 * bundles.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads assets out of the downloaded asset bundles.
/// </summary>
public class AssetBundleManager : MonoBehaviour {
    private static AssetBundleManager _instance;
    public static AssetBundleManager instance {
        get {
            return _instance;
        }
    }

    // ダウンロード済みのアセットバンドル（バンドル名で引く）
    private Dictionary<string, AssetBundle> assetBundle = new Dictionary<string, AssetBundle>();

    void Awake() {
        _instance = this;
        // 読み込んだバンドルをシーンをまたいで持つ
        DontDestroyOnLoad(gameObject);
    }

    public void SetAssetBundle(string bundleName, AssetBundle bundle) {
        assetBundle[bundleName] = bundle;
    }

    /// <summary>
    /// A bundle name that was never registered makes the dictionary lookup throw.
    /// </summary>
    public Object LoadAsset(string bundleName, string assetName) {
        return assetBundle[bundleName].LoadAsset(assetName);
    }
}
