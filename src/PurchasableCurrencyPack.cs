/// <summary>
/// One purchasable can pack. It keeps what a purchase uses: the can count and the store product
/// IDs (nothing reads the item name or the price).
/// </summary>
public class PurchasableCurrencyPack
{
    private int _currencyCount;
    public int currencyCount
    {
        get { return _currencyCount; }
    }

    private string _productIdOnGooglePlay;
    public string productIdOnGooglePlay
    {
        get { return _productIdOnGooglePlay; }
    }

    private string _productIdOnAppleStore;
    public string productIdOnAppleStore
    {
        get { return _productIdOnAppleStore; }
    }

    public PurchasableCurrencyPack(string porductName, int currencyCount, int price,
        string productIdOnGooglePlay, string productIdOnAppleStore)
    {
        _currencyCount = currencyCount;
        _productIdOnGooglePlay = productIdOnGooglePlay;
        _productIdOnAppleStore = productIdOnAppleStore;
    }
}
