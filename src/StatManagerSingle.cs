/*
 * Shows one player statistic with star milestones. OnEnable reads a saved value from PlayerPrefsX
 * according to the first true stat-type flag. FillStat then writes the value, lights a star for
 * each StarLevels threshold reached, and sizes the slider toward the next threshold. StarLevels
 * needs at least as many entries as Star, in ascending order, for the next level to advance as
 * expected.
 */
using System.Globalization;
using Highway_Racer.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class StatManagerSingle : MonoBehaviour
{
    [Header("Stat Type")] public bool MaxOneWayRecord;
    public bool MaxTwoWayRecord;
    public bool TotalCarOwned;
    public bool TotalPlayed;
    public bool TotalPlayedSunny;
    public bool TotalPlayedNight;
    public bool NearMiss;
    public bool TotalDistance;
    public bool OppDistance;
    public bool HighSpeed;
    public bool BetAccepted;
    public bool BetWon;
    public bool SpinWheel;
    public bool SpinWheelRewardDoubled;

    [Header("Single Stat Manager")] public string Info;

    public Text InfoText;
    public GameObject[] Star;
    public Color StarOff;
    public Color StarOn;

    public float CurrentStat;
    public Text CurrentStatText;

    public float[] StarLevels;
    public Text NextStarLevel;

    public GameObject StatSlider;

    /// <summary>
    /// Flags are checked in this order and the first true one wins. With none true, CurrentStat
    /// keeps its Inspector value. TotalPlayed sums the sunny and night counts.
    /// </summary>
    private void OnEnable()
    {
        if (MaxOneWayRecord)
        {
            CurrentStat = PlayerPrefsX.GetInt("bestScoreOneWay");
        }
        else if (MaxTwoWayRecord)
        {
            CurrentStat = PlayerPrefsX.GetInt("bestScoreTwoWay");
        }
        else if (TotalCarOwned)
        {
            CurrentStat = PlayerPrefsX.GetInt("TotalCarOwned");
        }
        else if (TotalPlayed)
        {
            CurrentStat = (PlayerPrefsX.GetInt("TotalSunnyPlayed") + PlayerPrefsX.GetInt("TotalNightPlayed"));
        }
        else if (TotalPlayedSunny)
        {
            CurrentStat = PlayerPrefsX.GetInt("TotalSunnyPlayed");
        }
        else if (TotalPlayedNight)
        {
            CurrentStat = PlayerPrefsX.GetInt("TotalNightPlayed");
        }
        else if (NearMiss)
        {
            CurrentStat = PlayerPrefsX.GetFloat("TotalNearMiss");
        }
        else if (HighSpeed)
        {
            CurrentStat = PlayerPrefsX.GetFloat("TotalHighSpeed");
        }
        else if (TotalDistance)
        {
            CurrentStat = PlayerPrefsX.GetFloat("TotalDistance");
        }
        else if (OppDistance)
        {
            CurrentStat = PlayerPrefsX.GetFloat("TotalOpposide");
        }
        else if (BetAccepted)
        {
            CurrentStat = PlayerPrefsX.GetInt("BetAccepted");
        }
        else if (BetWon)
        {
            CurrentStat = PlayerPrefsX.GetInt("BetWon");
        }
        else if (SpinWheel)
        {
            CurrentStat = PlayerPrefsX.GetInt("SpinWheel");
        }
        else if (SpinWheelRewardDoubled)
        {
            CurrentStat = PlayerPrefsX.GetInt("SpinWheelRewardDoubled");
        }

        FillStat();
    }

    private void FillStat()
    {
        InfoText.text = Info;
        // N0 rounds to a whole number with group separators in the current culture, so 12345.6
        // shows as 12,346 under an English culture.
        CurrentStatText.text = CurrentStat.ToString("N0");
        // Until a reached star overrides it, the next level is the first threshold, formatted with
        // the invariant culture.
        NextStarLevel.text = StarLevels[0].ToString(CultureInfo.InvariantCulture);
        int i;
        float target = StarLevels[0];
        // Each reached star moves the target to the following threshold, or keeps the last one
        // when every star is lit. Example: with StarLevels 10, 50, 100 and CurrentStat 60, stars 0
        // and 1 light, the target becomes 100, and the slider shows 60 of 100. At 150 all three
        // light and the target stays 100.
        for (i = 0; i < Star.Length; i++)
        {
            Star[i].GetComponent<Image>().color = StarOff;
            if (CurrentStat >= StarLevels[i])
            {
                Star[i].GetComponent<Image>().color = StarOn;
                if (i < Star.Length - 1)
                {
                    NextStarLevel.text = (StarLevels[i + 1]).ToString("N0");
                    target = StarLevels[i + 1];
                }
                else
                {
                    NextStarLevel.text = StarLevels[i].ToString("N0");
                    target = StarLevels[i];
                }
            }
        }

        // The slider's max is the target, so a full slider means the next star, or the last one,
        // has been reached.
        StatSlider.GetComponent<Slider>().maxValue = target;
        StatSlider.GetComponent<Slider>().value = CurrentStat;
        StatSlider.SetActive(true);
    }
}
