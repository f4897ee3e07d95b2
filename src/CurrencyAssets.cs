/*
 * Supplies a fixed catalogue of five purchasable can packs, each pairing an internal item name, a
 * can count, a price and its product IDs on Google Play and the Apple store. The packs live in one
 * static array built once when the type is initialised, and the purchasableCurrencyPack property
 * hands that same array to every caller through the IPurchasableCurrencyAssets interface.
 */
using UnityEngine;

public class CurrencyAssets : IPurchasableCurrencyAssets
{
    /// <summary>
    /// Internal item names; the numeric suffix matches each pack's can count, zero-padded to three
    /// digits.
    /// </summary>
    private const string NEKOCAN_10_ITEM_NAME = "nekocan_010";
    private const string NEKOCAN_33_ITEM_NAME = "nekocan_033";
    private const string NEKOCAN_96_ITEM_NAME = "nekocan_096";
    private const string NEKOCAN_240_ITEM_NAME = "nekocan_240";
    private const string NEKOCAN_640_ITEM_NAME = "nekocan_640";

    /// <summary>
    /// Per-store product IDs; each ends with the pack's item name, so the pack size can be read
    /// from either store's ID.
    /// </summary>
    private const string NEKOCAN_10_ID_ON_GOOGLE_PLAY = "nyancone.nekocan_010";
    private const string NEKOCAN_33_ID_ON_GOOGLE_PLAY = "nyancone.nekocan_033";
    private const string NEKOCAN_96_ID_ON_GOOGLE_PLAY = "nyancone.nekocan_096";
    private const string NEKOCAN_240_ID_ON_GOOGLE_PLAY = "nyancone.nekocan_240";
    private const string NEKOCAN_640_ID_ON_GOOGLE_PLAY = "nyancone.nekocan_640";

    private const string NEKOCAN_10_ID_ON_APPLE_STORE =
         "com.cynonia.nyancone.nekocan_010";
    private const string NEKOCAN_33_ID_ON_APPLE_STORE =
        "com.cynonia.nyancone.nekocan_033";
    private const string NEKOCAN_96_ID_ON_APPLE_STORE =
        "com.cynonia.nyancone.nekocan_096";
    private const string NEKOCAN_240_ID_ON_APPLE_STORE =
        "com.cynonia.nyancone.nekocan_240";
    private const string NEKOCAN_640_ID_ON_APPLE_STORE
        = "com.cynonia.nyancone.nekocan_640";

    /// <summary>
    /// Returns the shared static array itself, so every CurrencyAssets instance exposes the same
    /// five packs in the same order.
    /// </summary>
    public PurchasableCurrencyPack[] purchasableCurrencyPack
    {
        get { return currencyPacks; }
    }

    /// <summary>
    /// Packs run from smallest to largest, and larger packs give more cans per price unit, e.g. 120
    /// / 10 = 12 for the smallest against 3800 / 640 ≈ 5.9 for the largest.
    /// </summary>
    private static PurchasableCurrencyPack[] currencyPacks =
    {
        new PurchasableCurrencyPack( // 10個パック
            porductName : NEKOCAN_10_ITEM_NAME,
            currencyCount : 10,
            price : 120,
            productIdOnGooglePlay:NEKOCAN_10_ID_ON_GOOGLE_PLAY,
            productIdOnAppleStore :NEKOCAN_10_ID_ON_APPLE_STORE),

        new PurchasableCurrencyPack( // 33個パック
            porductName: NEKOCAN_33_ITEM_NAME,
            currencyCount: 33,
            price: 360,
            productIdOnGooglePlay : NEKOCAN_33_ID_ON_GOOGLE_PLAY,
            productIdOnAppleStore : NEKOCAN_33_ID_ON_APPLE_STORE),

        new PurchasableCurrencyPack( // 96個パック
            porductName: NEKOCAN_96_ITEM_NAME,
            currencyCount: 96,
            price: 960,
            productIdOnGooglePlay : NEKOCAN_96_ID_ON_GOOGLE_PLAY,
            productIdOnAppleStore : NEKOCAN_96_ID_ON_APPLE_STORE),

        new PurchasableCurrencyPack( // 240個パック
            porductName: NEKOCAN_240_ITEM_NAME,
            currencyCount: 240,
            price: 1900,
            productIdOnGooglePlay : NEKOCAN_240_ID_ON_GOOGLE_PLAY,
            productIdOnAppleStore : NEKOCAN_240_ID_ON_APPLE_STORE),

         new PurchasableCurrencyPack( // 640個パック
            porductName: NEKOCAN_640_ITEM_NAME,
            currencyCount:640,
            price:3800,
            productIdOnGooglePlay: NEKOCAN_640_ID_ON_GOOGLE_PLAY,
            productIdOnAppleStore : NEKOCAN_640_ID_ON_APPLE_STORE),
    };
}
