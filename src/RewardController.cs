/*
 * Holds the UI references for the leaderboard reward panel and pays a rank-based prize when the
 * claim button is clicked. Payment reads the rank stored in _myRankValue and adds to the Currency
 * and Diamond totals saved in PlayerPrefsX. The claim and dismiss buttons both close the panel.
 */
using Highway_Racer.Scripts;
using Network.Model;
using UnityEngine;
using UnityEngine.UI;

public class RewardController : MonoBehaviour
{
    [Header("Reward Panel")] public GameObject RewardPanel;

    [Header("Rows")] public GameObject Row1;
    public GameObject Row2;
    public GameObject Row3;

    [Header("Rank1")] public Text Name1;
    public Text Record1;
    public Text Coin1;
    public Text Diamond1;

    [Header("Rank2")] public Text Name2;
    public Text Record2;
    public Text Coin2;
    public Text Diamond2;

    [Header("Rank3")] public Text Name3;
    public Text Record3;
    public Text Coin3;
    public Text Diamond3;

    [Header("Me")] public Text MyRank;
    public Text MyName;
    public Text MyRecord;
    public Text MyCoin;
    public Text MyDiamond;

    [Header("ClaimBTN")] public GameObject GetRewardBtn;
    public GameObject OkBtn;

    private int _myRankValue;

    public void OnEnable()
    {}

    /// <summary>
    /// Prize tiers by rank: rank 1 gets 30000 currency and 3000 diamonds, rank 2 gets 20000/2000,
    /// rank 3 gets 10000/1000, and ranks 4 to 10 get 5000/500. Zero, negative or above 10 adds
    /// nothing. For example, rank 7 adds 5000 to Currency and 500 to Diamond on top of the stored
    /// totals.
    /// </summary>
    public void OnGetRewardBtnClicked()
    {
        if (_myRankValue == 1)
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 30000);
            PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 3000);
        }
        else if (_myRankValue == 2)
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 20000);
            PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 2000);
        }
        else if (_myRankValue == 3)
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 10000);
            PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 1000);
        }
        else if (_myRankValue >= 4 && _myRankValue <= 10)
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 5000);
            PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 500);
        }
        // Closes the panel whether or not any tier matched, so a single click ends the claim.
        RewardPanel.SetActive(false);
    }

    public void OnDismisBtnClicked()
    {
        RewardPanel.SetActive(false);
    }
}
