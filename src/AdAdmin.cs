using UnityEngine;

// Ads are not rebuilt here. ShowAdBtn pays the placement's reward at once, the way
// ChanceRewardSystem.ShowAd does.
public class AdAdmin : MonoBehaviour
{
    /// <summary>
    /// Set by the caller just before ShowAdBtn; "Svd" is the shop video diamond placement.
    /// </summary>
    public string PlacementName;

    /// <summary>
    /// For "Svd" the ShopVideoDiamond in the scene pays its prize. Any other placement pays
    /// nothing.
    /// </summary>
    public void ShowAdBtn()
    {
        if (PlacementName == "Svd")
        {
            ShopVideoDiamond shopVideoDiamond = FindObjectOfType<ShopVideoDiamond>();
            if (shopVideoDiamond != null)
            {
                shopVideoDiamond.GetReward();
            }
        }
    }
}
