// Stand-in for the app store (in-app purchases). It charges nothing and answers every purchase as
// not paid; only a test's own call to AnswerPaidOnce makes the next purchase answer paid, once.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

/// <summary>
/// Purchase API of the store.
/// </summary>
public static class AppStore
{
    private static bool paidOnce;

    /// <summary>
    /// Buys the product; true when it was paid.
    /// </summary>
    public static bool Purchase(string productId)
    {
        bool paid = paidOnce;
        paidOnce = false;
        return paid;
    }

    // Tests only.
    internal static void AnswerPaidOnce()
    {
        paidOnce = true;
    }
}
