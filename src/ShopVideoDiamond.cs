/*
 * Lets two shop buttons request a rewarded ad through the AdAdmin on the object tagged Ad,
 * remembering in D_C which prize was picked. GetReward then pays the matching prize into
 * PlayerPrefsX.
 */
using Highway_Racer.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class ShopVideoDiamond : MonoBehaviour
{
    private string UNIT_CODE_SVD = "YOUR_AD_UNIT_CODE";
    public int DiamondPrize;
    public int CurrencyPrize;
    public GameObject ShopPanel;
    public string WaitPlease;
    public string WatchVideo;
    public Text TextInfo1;
    public Text TextInfo2;
    public GameObject CurrencyBtn;
    public GameObject DiamondBtn;
    public string D_C;

    private int repeat;

    private bool OpenedShopPanel;
    private bool ClosedShopPanel;

    public void ShowSvdAdCurrency()
    {
        D_C = "C";
        // The Ad-tagged object is looked up on each call and must exist. PlacementName is set
        // before ShowAdBtn so the ad side sees Svd.
        GameObject.FindWithTag("Ad").GetComponent<AdAdmin>().PlacementName = "Svd";
        GameObject.FindWithTag("Ad").GetComponent<AdAdmin>().ShowAdBtn();
    }

    public void ShowSvdAdDiamond()
    {
        D_C = "D";
        GameObject.FindWithTag("Ad").GetComponent<AdAdmin>().PlacementName = "Svd";
        GameObject.FindWithTag("Ad").GetComponent<AdAdmin>().ShowAdBtn();
    }

    /// <summary>
    /// D_C chooses the prize: "D" adds DiamondPrize to Diamond, "C" adds CurrencyPrize to Currency,
    /// and any other value adds nothing. D_C is not cleared, so each call pays again.
    /// </summary>
    public void GetReward()
    {
        if (D_C == "D")
        {
            PlayerPrefsX.SetInt("Diamond", (PlayerPrefsX.GetInt("Diamond") + DiamondPrize));
        }
        else if (D_C == "C")
        {
            PlayerPrefsX.SetInt("Currency", (PlayerPrefsX.GetInt("Currency") + CurrencyPrize));
        }
    }
}
