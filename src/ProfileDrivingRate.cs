/*
 * Fills a rank screen from the stored XP, measured against ascending RateXps thresholds. On enable
 * it finds the current rank and sets the header texts, icon and progress bar. Outside a race it
 * also builds one row per rank by writing the template fields and instantiating DrivingRatePrefab
 * under DrivingRateContent. Certain ranks show a reward icon and, while unclaimed and reached, a
 * claim button. OnDisable destroys the spawned rows, and each RewardBtn method pays out and marks
 * its "rate" key as claimed so the button stays hidden on later rebuilds.
 */
using UnityEngine;
using UnityEngine.UI;
using Highway_Racer.Scripts;

public class ProfileDrivingRate : MonoBehaviour
{
    public Text CurrentRateNumber;
    [Header("Current Rate")]
    public Text CurrentRateTitle;
    public Text CurrentRateXP;
    public GameObject CurrentRateImage;
    public Text NextRateXp;
    public Slider ProgressBar;
    public GameObject DrivingRateContent;

    [Header("Driving Rate Prefab")]
    public GameObject BackGround;
    public GameObject BackNumber;
    public GameObject DrivingRatePrefab;
    public Color BackDefaultColor;
    public Color BackReachedColor;
    public Color NumberDefaultColor;
    public Color NumberReachedColor;


    [Header("Rates")]
    public string[] RateTitles;
    public int[] RateXps;
    public Sprite[] RateIcons;

    public Text RateNumber;
    public Text RateXp;
    public Text RateTitle;
    public GameObject RateImage;

    [Header("Rewards")]
    public GameObject[] Rewards;
    public GameObject PrefabBtn04;
    public GameObject PrefabBtn05;
    public GameObject PrefabBtn06;

    int rankIndex;

    public bool InRace;

    /// <summary>
    /// The rank at rankIndex covers XP from RateXps[rankIndex] up to, but not including,
    /// RateXps[rankIndex + 1], so RateXps must ascend. The last entry only bounds the rank before
    /// it and gets no row. Example: with {0, 1000, 3000} and XP 1500, the rank is 2 and the bar
    /// runs from 1000 to 3000.
    /// </summary>
    void OnEnable()
    {
        // Stops at the second-to-last index, so RateXps[rankIndex + 1] stays in range.
        for (rankIndex = 0; rankIndex < RateXps.Length - 1; rankIndex++)
        {
            if (PlayerPrefsX.GetInt("XP") >= RateXps[rankIndex] )
            {
                if (PlayerPrefsX.GetInt("XP") < RateXps[rankIndex + 1])
                {
                    NextRateXp.text = RateXps[rankIndex + 1].ToString("N0");
                    CurrentRateXP.text = PlayerPrefsX.GetInt("XP").ToString("N0");
                    CurrentRateNumber.text = (rankIndex + 1).ToString();

                    ProgressBar.maxValue = RateXps[rankIndex + 1];
                    ProgressBar.minValue = RateXps[rankIndex];
                    ProgressBar.value = PlayerPrefsX.GetInt("XP");
                    CurrentRateTitle.text = RateTitles[rankIndex];
                    CurrentRateImage.GetComponent<Image>().sprite = RateIcons[rankIndex];
                }
            }
            // Row fields are set before the Instantiate at the end of this block, so each row is
            // built with the values for this rankIndex.
            if (!InRace)
            {
                RateTitle.text = RateTitles[rankIndex];
                RateNumber.text = (rankIndex + 1).ToString();
                RateImage.GetComponent<Image>().sprite = RateIcons[rankIndex];
                RateXp.text = RateXps[rankIndex].ToString("N0");

                if (PlayerPrefsX.GetInt("XP") >= RateXps[rankIndex])
                {
                    BackGround.GetComponent<Image>().color = BackReachedColor;
                    BackNumber.GetComponent<Image>().color = NumberReachedColor;
                }
                else
                {
                    BackGround.GetComponent<Image>().color = BackDefaultColor;
                    BackNumber.GetComponent<Image>().color = NumberDefaultColor;
                }

                // From the second-to-last threshold on, the next-rank label shows a marker and the
                // stored XP is cut down to that threshold. Example: with {0, 1000, 3000} and XP
                // 3500, XP is saved as 1000.
                if (PlayerPrefsX.GetInt("XP") >= RateXps[RateXps.Length - 2])
                {
                    NextRateXp.text = "  ! ! !  ";
                }
                if (PlayerPrefsX.GetInt("XP") >= RateXps[RateXps.Length - 2])
                {
                    PlayerPrefsX.SetInt("XP", RateXps[RateXps.Length - 2]);
                }


                // All reward icons are hidden first, so a row shows only the one its rankIndex
                // selects.
                for (int i = 0; i < Rewards.Length; i++)
                {
                    Rewards[i].SetActive(false);
                }

                // Reset for every row, so only the row whose rankIndex matches carries a reward or
                // claim button.
                PrefabBtn04.SetActive(false);
                PrefabBtn05.SetActive(false);
                PrefabBtn06.SetActive(false);

                // Indexes 3, 5, 6, 8, 10 and 12 show Rewards 0 to 5 in that order. Indexes 6, 8
                // and 10 also offer claim buttons 04, 06 and 05, checked against keys "rate4",
                // "rate6" and "rate5".
                if (rankIndex == 3)
                {
                    Rewards[0].SetActive(true);
                }
                else if (rankIndex == 5)
                {
                    Rewards[1].SetActive(true);
                }
                else if (rankIndex == 6)
                {
                    Rewards[2].SetActive(true);
                    if (PlayerPrefsX.GetInt("rate" + 4) == 0 && PlayerPrefsX.GetInt("XP") >= RateXps[rankIndex])
                    {
                        PrefabBtn04.SetActive(true);
                    }
                }
                else if (rankIndex == 8)
                {
                    Rewards[3].SetActive(true);
                    if (PlayerPrefsX.GetInt("rate" + 6) == 0 && PlayerPrefsX.GetInt("XP") >= RateXps[rankIndex])
                    {
                        PrefabBtn06.SetActive(true);
                    }
                }
                else if (rankIndex == 10)
                {
                    Rewards[4].SetActive(true);
                    if (PlayerPrefsX.GetInt("rate" + 5) == 0 && PlayerPrefsX.GetInt("XP") >= RateXps[rankIndex])
                    {
                        PrefabBtn05.SetActive(true);
                    }
                }
                else if (rankIndex == 12)
                {
                    Rewards[5].SetActive(true);
                }

                // Rows step 75 down from 40 below the content, so rankIndex 2 is placed 190 below.
                Instantiate(DrivingRatePrefab, new Vector2(DrivingRateContent.transform.position.x, DrivingRateContent.transform.position.y - (rankIndex * 75) - 40), Quaternion.identity, DrivingRateContent.transform);
            }
            
        }
    }

    /// <summary>
    /// Removing every spawned row lets the next enable rebuild the list from the current XP without
    /// duplicates.
    /// </summary>
    void OnDisable()
    {
        foreach (Transform child in DrivingRateContent.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Adds 10000 currency and stores "rate4" as 1, so the next rebuild leaves PrefabBtn04 hidden.
    /// RewardBtn05 and RewardBtn06 do the same for their own amounts and keys.
    /// </summary>
    public void RewardBtn04()
    {
        PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 10000);
        PlayerPrefsX.SetInt("rate" + 4, 1);
    }
    public void RewardBtn05()
    {
        PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 20000);
        PlayerPrefsX.SetInt("rate" + 5, 1);
    }
    public void RewardBtn06()
    {
        PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + 2000);
        PlayerPrefsX.SetInt("rate" + 6, 1);
    }
}
