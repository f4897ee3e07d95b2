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

    void Awake() {
        _instance = this;
    }

    public Object LoadAsset(string bundleName, string assetName) {
        throw new System.NotImplementedException();
    }
}
