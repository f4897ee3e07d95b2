using UnityEngine;

/// <summary>
/// Balance and purchase of the paid currency (nekocan). The count is saved through SaveData on
/// every change.
/// </summary>
public class PurchasableCurrencyManager : MonoBehaviour {
    private static PurchasableCurrencyManager _instance;
    public static PurchasableCurrencyManager instance {
        get {
            return _instance;
        }
    }

    private const string NEKOCAN_NUM_KEY = "NekocanNumKey";

    private IPurchasableCurrencyAssets currencyAssets;

    private int _currencyCount;
    public int currencyCount {
        get { return _currencyCount; }
    }

    void Awake() {
        _instance = this;
        DontDestroyOnLoad(gameObject);
        currencyAssets = new CurrencyAssets();
        _currencyCount = SaveData.instance.LoadInt(NEKOCAN_NUM_KEY, 0);
    }

    public void Save() {
        SaveData.instance.Save(NEKOCAN_NUM_KEY, _currencyCount);
    }

    // 負の数で消費
    public void AddCurrency(int num) {
        _currencyCount += num;
        Save();
    }

    public bool IsNekocanEnough(int num) {
        return _currencyCount >= num;
    }

    /// <summary>
    /// Buys pack index of the pack table from the store; its cans are added only when paid.
    /// </summary>
    public bool Purchase(int index) {
        PurchasableCurrencyPack pack = currencyAssets.purchasableCurrencyPack[index];
        string productId = pack.productIdOnGooglePlay;
#if UNITY_IOS
        productId = pack.productIdOnAppleStore;
#endif
        if (!AppStore.Purchase(productId)) {
            return false;
        }
        AddCurrency(pack.currencyCount);
        return true;
    }
}
