/*
 * Connects game UI buttons to a shared billing handler and turns completed purchases into stored
 * rewards. Start initializes billing, and product prices are requested only after initialization
 * succeeds. BuyProduct and CheckInventory record the chosen product index before calling the
 * handler, and the failure callbacks reuse that recorded index to retry when the error code
 * matches ItemAlreadyUsed. Each successful purchase is matched by its index to increases of
 * Diamond or Currency, or to flags for ads and premium cars, saved through PlayerPrefsX.
 */
using UnityEngine;
using BazaarInAppBilling;
using Highway_Racer.Scripts;

public class InAppStore : MonoBehaviour
{
    /// <summary>
    /// This is the error code that both failure callbacks compare against to start a retry.
    /// </summary>
    private const int ItemAlreadyUsed = 14;

    /// <summary>
    /// Shared by purchases and inventory checks. A new request made before an earlier one fails
    /// overwrites it, so the retry uses the later index.
    /// </summary>
    private int selectedProductIndex;

    private void Start()
    {
        StoreHandler.instance.InitializeBillingService(OnServiceInitializationFailed, OnServiceInitializedSuccessfully);
    }

    public void GetFreeCoins(int value)
    {
    }

    public void BuyProduct(int index)
    {
        selectedProductIndex = index;
        StoreHandler.instance.Purchase(index, OnPurchaseFailed, OnPurchasedSuccessfully);
    }

    public void CheckInventory(int index)
    {
        selectedProductIndex = index;
        StoreHandler.instance.CheckInventory(index, OnInventoryCheckFailed, OnInventoryHadProduct);
    }

    public void SetValidatePurchasesState(bool state)
    {
        // Sets a flag on the shared handler instance, so it affects every later request made
        // through that handler, including those from other callers.
        StoreHandler.instance.validatePurchases = state;
    }

    private void OnServiceInitializedSuccessfully()
    {
       
        // Initialization and price loading failures reach empty handlers, so nothing happens in
        // the UI when they fail.
        StoreHandler.instance.LoadProductPrices(OnLoadingPricesFailed, OnPricesLoadedSuccessfully);
    }

    private void OnServiceInitializationFailed(int errorCode, string message)
    {
    }

    private void OnPricesLoadedSuccessfully()
    {
    }

    private void OnLoadingPricesFailed(int errorCode, string message)
    {
    }

    private void OnPurchasedSuccessfully(Purchase purchase, int productIndex)
    {
        // Currency rewards read the stored value and write back the sum. For example, Diamond at
        // 200 becomes 5200 for index 0. Index 7 and index 8 change three keys each, and index 9
        // adds to both balances without setting RemoveAds.
        switch (productIndex)
        {
            case 0:
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 5000);
                break;
            case 1:
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 10000);
                break;
            case 2:
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 30000);
                break;
            case 3:
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 25000);
                break;
            case 4:
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 50000);
                break;
            case 5:
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 100000);
                break;
            case 6:
                PlayerPrefsX.SetInt("RemoveAds", 1);
                break;
            case 7:
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 100000);
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 10000);
                PlayerPrefsX.SetInt("RemoveAds", 1);
                break;
            case 8:
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 300000);
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 30000);
                PlayerPrefsX.SetInt("RemoveAds", 1);
                break;
            case 9:
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1000000);
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 100000);
                break;
            case 10:
                PlayerPrefsX.SetInt("PremiumCar03", 1);
                break;
            case 11:
                PlayerPrefsX.SetInt("PremiumCar03", 1);
                break;
            case 12:
                PlayerPrefsX.SetInt("PremiumCar03", 1);
                break;
            case 13:
                PlayerPrefsX.SetInt("PremiumCar04", 1);
                break;
            case 14:
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 1000);
                break;
            case 15:
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 10000);
                break;
            case 16:
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 3000);
                break;
            case 17:
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 1000);
                break;

            default:
                // Any index outside 0 to 17, including a negative one, ends up here after the
                // purchase has already completed.
                throw new UnassignedReferenceException("You forgot to give user the product after purchase. product: " + purchase.productId + ", index: " + productIndex);
        }
    }

    private void OnPurchaseFailed(int errorCode, string message)
    {
        switch (errorCode)
        {
            // The same product is requested again right away. No count is kept here, so every
            // repeat of this code starts another attempt.
            case ItemAlreadyUsed:
                BuyProduct(selectedProductIndex); // let's retry buying it now
                break;
        }
    }

    /// <summary>
    /// Products found in inventory are not granted here.
    /// </summary>
    private void OnInventoryHadProduct(Purchase purchase, int productIndex)
    {
    }

    private void OnInventoryCheckFailed(int errorCode, string message)
    {
        switch (errorCode)
        {
            case ItemAlreadyUsed:
                // This repeats the inventory check for the last recorded index, with the same
                // unbounded repetition as the purchase retry.
                CheckInventory(selectedProductIndex); // let's retry getting user inventory now
                break;
        }
    }
}
