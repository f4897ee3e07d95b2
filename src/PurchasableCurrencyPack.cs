/// <summary>
/// One purchasable can pack: item name, can count, price and the store product IDs.
/// </summary>
public class PurchasableCurrencyPack
{
    public PurchasableCurrencyPack(string porductName, int currencyCount, int price,
        string productIdOnGooglePlay, string productIdOnAppleStore)
    {
    }
}
