using UnityEngine;

/// <summary>
/// Balance and purchase of the paid currency (nekocan).
/// </summary>
public class PurchasableCurrencyManager : MonoBehaviour {
    private static PurchasableCurrencyManager _instance;
    public static PurchasableCurrencyManager instance {
        get {
            return _instance;
        }
    }

    private int _currencyCount;
    public int currencyCount {
        get { return _currencyCount; }
    }

    void Awake() {
        _instance = this;
    }

    public void Save() {
        throw new System.NotImplementedException();
    }

    public void AddCurrency(int num) {
        throw new System.NotImplementedException();
    }

    public bool IsNekocanEnough(int num) {
        throw new System.NotImplementedException();
    }
}
