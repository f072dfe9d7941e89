/*
 * Checks that a Bazaar store purchase pays only after a queued success answer, that each product
 * index pays its own key and amount, that only code 14 gets a retry, and that an inventory check
 * pays nothing. Each test steps the engine once after building the store, then queues answers on
 * StoreHandler before buying.
 */
using BazaarInAppBilling;
using UnityEngine;
using Xunit;

public class J12_InAppStoreTests : Scene
{
    private static InAppStore Store()
    {
        InAppStore s = Make<InAppStore>();
        // The single 0.02 s step lets the store finish its start-up before the first purchase
        // call.
        EngineLoop.Step(0.02f);
        return s;
    }

    [Fact]
    public void J12_UnpaidGrantsNothing_PaidGrantsProduct()
    {
        InAppStore s = Store();
        s.BuyProduct(7);
        Assert.Equal((0, 0, 0), (Pref("Currency"), Pref("Diamond"), Pref("RemoveAds")));
        StoreHandler.SetNextAnswer(true);
        s.BuyProduct(7);
        Assert.Equal((100000, 10000, 1), (Pref("Currency"), Pref("Diamond"), Pref("RemoveAds")));
    }

    [Theory]
    [InlineData(0, "Diamond", 5000)]
    [InlineData(4, "Currency", 50000)]
    [InlineData(6, "RemoveAds", 1)]
    [InlineData(13, "PremiumCar04", 1)]
    [InlineData(16, "Diamond", 3000)]
    public void PaidProduct_GrantsItsOwnReward(int index, string key, int value)
    {
        InAppStore s = Store();
        StoreHandler.SetNextAnswer(true);
        s.BuyProduct(index);
        Assert.Equal(value, Pref(key));
    }

    [Theory]
    [InlineData(14, 25000)]
    [InlineData(2, 0)]
    public void FailedPurchase_RetriedOnlyOnCode14(int code, int currency)
    {
        InAppStore s = Store();
        // The failure is queued ahead of the success. With code 14 the retry takes the success and
        // product 3 pays 25000 currency. With code 2 nothing is paid.
        StoreHandler.SetNextAnswer(false, code);
        StoreHandler.SetNextAnswer(true);
        s.BuyProduct(3);
        Assert.Equal(currency, Pref("Currency"));
    }

    [Fact]
    public void InventoryCheck_GrantsNothing_UnknownProductThrows()
    {
        InAppStore s = Store();
        StoreHandler.SetNextAnswer(true);
        s.CheckInventory(0);
        Assert.Equal(0, Pref("Diamond"));
        StoreHandler.SetNextAnswer(true);
        Assert.Throws<UnassignedReferenceException>(() => s.BuyProduct(18));
    }
}
