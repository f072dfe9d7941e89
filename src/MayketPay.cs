/*
 * Sells in-app products through the MyketIAB plugin and grants the matching reward once a purchase
 * succeeds. Awake initializes the plugin with rsaKey and subscribes SuccessPeyment to the success
 * event, and OnDestroy removes that subscription. Peyment stores the chosen index in selectedIndex
 * and starts the purchase of that entry's id. SuccessPeyment later reads the same selectedIndex to
 * pick the reward, so the index must not change between the two calls. Rewards are saved as
 * integer keys through PlayerPrefsX.
 */
using System;
using Highway_Racer.Scripts;
using MyketPlugin;
using UnityEngine;

public class MayketPay : MonoBehaviour
{
    public string rsaKey;
    /// <summary>
    /// Filled in the Inspector; an entry's position in the array decides its reward in
    /// SuccessPeyment, so reordering entries changes what each purchase grants.
    /// </summary>
    public Product[] product;
    /// <summary>
    /// Written by Peyment and read by SuccessPeyment; it stays 0 until a purchase is started.
    /// </summary>
    private int selectedIndex;


    private void Awake()
    {
        MyketIAB.init(rsaKey);
        // Paired with the removal in OnDestroy so the event does not call into a destroyed
        // component.
        MyketIAB.purchaseSucceededEvent += SuccessPeyment;
    }

    private void OnDestroy()
    {
        MyketIAB.purchaseSucceededEvent -= SuccessPeyment;
    }

    /// <summary>
    /// شروع خرید
    /// </summary>
    public void Peyment(int index)
    {
        selectedIndex = index;

        // An index outside the array throws IndexOutOfRangeException here, before any purchase
        // starts.
        var Prod = product[index];

        MyketIAB.purchaseProduct(Prod.id);
    }

    /// <summary>
    /// بعد از پرداخت موفق
    /// </summary>
    public void SuccessPeyment(MyketPurchase product)
    {
        // A null purchase or an index outside the array is ignored without granting anything.
        if (product == null || selectedIndex < 0 || selectedIndex >= this.product.Length)
            return;

        var Prod = this.product[selectedIndex];
        // The completed purchase must have the same id as the product that was started; any other
        // id is ignored.
        if (Prod == null || product.productId != Prod.id)
            return;

        // Only consumable products are consumed; noneconsumable ones stay owned.
        if (Prod.Type == Product.ProductType.consumable)
            MyketIAB.consumeProduct(Prod.id);

        // Currency and Diamond cases add to the stored total, so index 1 with Diamond at 2500
        // stores 12500. Cases 7 and 8 also set RemoveAds.
        switch (selectedIndex)
        {
            case 0:
            {
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 5000);
                break;
            }
            case 1:
            {
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 10000);
                break;
            }
            case 2:
            {
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 30000);
                break;
            }
            case 3:
            {
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 25000);
                break;
            }
            case 4:
            {
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 50000);
                break;
            }
            case 5:
            {
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 100000);
                break;
            }
            case 6:
            {
                PlayerPrefsX.SetInt("RemoveAds", 1);
                break;
            }
            case 7:
            {
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 100000);
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 10000);
                PlayerPrefsX.SetInt("RemoveAds", 1);
                break;
            }
            case 8:
            {
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 300000);
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 30000);
                PlayerPrefsX.SetInt("RemoveAds", 1);
                break;
            }
            case 9:
            {
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1000000);
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 100000);
                break;
            }
            case 10:
            {
                PlayerPrefsX.SetInt("PremiumCar03", 1);
                break;
            }
            case 11:
            {
                PlayerPrefsX.SetInt("PremiumCar03", 1);
                break;
            }
            case 12:
            {
                PlayerPrefsX.SetInt("PremiumCar03", 1);
                break;
            }
            case 13:
            {
                PlayerPrefsX.SetInt("PremiumCar04", 1);
                break;
            }
            case 14:
            {
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 1000);
                break;
            }
            case 15:
            {
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 10000);
                break;
            }
            case 16:
            {
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 3000);
                break;
            }
            case 17:
            {
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 1000);
                break;
            }

            // Indexes from 18 upward have no reward case and throw here instead.
            default:
                throw new UnassignedReferenceException("You forgot to give user the product after purchase. product: ");
        }
    }
}

/// <summary>
/// Serializable lets Unity show each entry's id and Type in the Inspector.
/// </summary>
[Serializable]
public class Product
{
    public string id;
    public ProductType Type;

    public enum ProductType
    {
        consumable,
        noneconsumable
    }
}
