/*
 * Checks that both shop video buttons go through the tagged AdAdmin with placement Svd, and that
 * each pays only its own prize: 5 diamonds, then 800 currency.
 */
using UnityEngine;
using Xunit;

public class J15_ShopVideoDiamondTests : Scene
{
    [Fact]
    public void J15_VideoThroughAdAdmin_PaysTheChosenPrize()
    {
        GameObject ad = new GameObject("Ad") { tag = "Ad" };
        ad.AddComponent<AdAdmin>();
        ShopVideoDiamond shop = Make<ShopVideoDiamond>(s => { s.DiamondPrize = 5; s.CurrencyPrize = 800; });
        shop.ShowSvdAdDiamond();
        Assert.Equal(("Svd", 5, 0), (ad.GetComponent<AdAdmin>().PlacementName, Pref("Diamond"), Pref("Currency")));
        shop.ShowSvdAdCurrency();
        Assert.Equal((5, 800), (Pref("Diamond"), Pref("Currency")));
    }
}
