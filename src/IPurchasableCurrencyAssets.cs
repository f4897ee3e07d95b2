/// <summary>
/// Source of the purchasable can packs.
/// </summary>
public interface IPurchasableCurrencyAssets
{
    PurchasableCurrencyPack[] purchasableCurrencyPack { get; }
}
