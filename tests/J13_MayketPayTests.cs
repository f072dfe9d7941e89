/*
 * Checks the Myket payment flow. Diamonds are paid only when MyketIAB is told to succeed, and
 * consumables are consumed afterwards while the non-consumable is not. Answers for another product
 * or null are ignored, and a shop reopened after the first one was destroyed still pays once.
 */
using MyketPlugin;
using UnityEngine;
using Xunit;

public class J13_MayketPayTests : Scene
{
    /// <summary>
    /// The third product is the only non-consumable, so index 2 is the one paid purchase expected
    /// to leave ConsumedProducts empty.
    /// </summary>
    private static MayketPay Pay() => Make<MayketPay>(p => p.product = new[]
    {
        new Product { id = "gem5000" },
        new Product { id = "gem10000" },
        new Product { id = "gem30000", Type = Product.ProductType.noneconsumable },
    });

    [Fact]
    public void J13_UnpaidGrantsNothing_PaidGrantsAndConsumes()
    {
        MayketPay p = Pay();
        p.Peyment(0);
        Assert.Equal(0, Pref("Diamond"));
        MyketIAB.SetNextAnswer(true);
        p.Peyment(0);
        Assert.Equal(5000, Pref("Diamond"));
        Assert.Equal(new[] { "gem5000" }, MyketIAB.ConsumedProducts);
    }

    [Fact]
    public void NonConsumable_GrantedButNotConsumed()
    {
        MayketPay p = Pay();
        MyketIAB.SetNextAnswer(true);
        p.Peyment(2);
        Assert.Equal(30000, Pref("Diamond"));
        Assert.Empty(MyketIAB.ConsumedProducts);
    }

    [Fact]
    public void AnswerForAnotherProduct_GrantsNothing()
    {
        MayketPay p = Pay();
        // Index 1 is requested here, so an answer for gem5000 and a null answer must both pay
        // nothing.
        p.Peyment(1);
        p.SuccessPeyment(new MyketPurchase { productId = "gem5000" });
        p.SuccessPeyment(null);
        Assert.Equal(0, Pref("Diamond"));
        Assert.Empty(MyketIAB.ConsumedProducts);
    }

    [Fact]
    public void ReopenedShop_GrantsPurchaseOnce()
    {
        MayketPay first = Pay();
        first.Peyment(0);
        Object.Destroy(first.gameObject);
        EngineLoop.Step(0.02f);
        MayketPay p = Pay();
        MyketIAB.SetNextAnswer(true);
        p.Peyment(0);
        Assert.Equal(5000, Pref("Diamond"));
    }
}
