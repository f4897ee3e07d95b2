/*
 * Each test boots a fresh data folder with Boot.Start and checks the player's cat cans. The tests
 * cover adding and taking them away, the enough-check, keeping them over a restart, store
 * purchases that pay only when the test asks AppStore for a paid answer, and swapping cans and
 * fish both ways. The same balance is read through both PlayerDataManager and
 * PurchasableCurrencyManager, and the tests expect the two to agree.
 */
using UnityEngine;
using Xunit;

public class CurrencyTests
{
    [Fact]
    public void CansAddedSpentRefusedWhenShortAndKept()
    {
        Boot.Start();
        PlayerDataManager.instance.GetNekocan(10);
        // A negative amount takes cans away: 10 - 4 leaves 6.
        PlayerDataManager.instance.GetNekocan(-4);
        Assert.Equal(6, PlayerDataManager.instance.GetNekoCanNum());
        // Enough means at least the amount asked: 6 passes with 6 held, and 7 fails.
        Assert.True(PurchasableCurrencyManager.instance.IsNekocanEnough(6));
        Assert.False(PurchasableCurrencyManager.instance.IsNekocanEnough(7));

        // The quit message is sent before the restart, and the same 6 cans must be read back from
        // the kept data folder.
        Boot.Restart();
        Assert.Equal(6, PurchasableCurrencyManager.instance.currencyCount);
    }

    [Fact]
    public void StoreAnswersUnpaidUnlessTheTestPays()
    {
        Boot.Start();
        // The expected pack size is read from a new CurrencyAssets at index 1, the same index
        // Purchase is given.
        int pack = new CurrencyAssets().purchasableCurrencyPack[1].currencyCount;
        // With no paid answer set up, the purchase fails and adds nothing.
        Assert.False(PurchasableCurrencyManager.instance.Purchase(1));
        Assert.Equal(0, PurchasableCurrencyManager.instance.currencyCount);

        // Only the next store answer is paid, so the third purchase fails and the count stays at
        // one pack.
        AppStore.AnswerPaidOnce();
        Assert.True(PurchasableCurrencyManager.instance.Purchase(1));
        Assert.Equal(pack, PurchasableCurrencyManager.instance.currencyCount);
        // Paid once only.
        Assert.False(PurchasableCurrencyManager.instance.Purchase(1));
        Assert.Equal(pack, PurchasableCurrencyManager.instance.currencyCount);
    }

    [Fact]
    public void CansAndFishExchangeBothWaysAndRefuseWhenShort()
    {
        Boot.Start();
        PlayerDataManager player = PlayerDataManager.instance;
        // With no cans, swapping 5 cans for 100 fish is refused and no fish are given.
        Assert.False(player.ChangeNekoKanToFish(5, 100));
        Assert.Equal(0, player.fishNum);

        player.GetNekocan(5);
        Assert.True(player.ChangeNekoKanToFish(5, 100));
        Assert.Equal(0, player.GetNekoCanNum());
        Assert.Equal(100, player.fishNum);

        // 101 fish are needed but only 100 are held, so the swap is refused and the fish stay.
        Assert.False(player.ChangeFishToNekoKan(101, 5));
        Assert.Equal(100, player.fishNum);
        Assert.True(player.ChangeFishToNekoKan(100, 5));
        Assert.Equal(0, player.fishNum);
        Assert.Equal(5, player.GetNekoCanNum());
    }
}
