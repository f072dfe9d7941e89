/*
 * Shows one skill-goal card, where the first set flag among NearMiss, HighSpeed, Distance,
 * Opposide and TotalCars picks a stored total and its info text. On enable it resets the card to
 * its default look. It then compares the total with Max and shows either the progress count with
 * an inert button, or the reached look with a clickable button. Claiming adds rewardNumber
 * diamonds and stores a per-goal flag, so later enables go straight to the finished look through
 * ClaimBar.
 */
using UnityEngine;
using UnityEngine.UI;
using Highway_Racer.Scripts;
public class ProfileSkillPanel : MonoBehaviour
{
    public bool NearMiss;
    public bool HighSpeed;
    public bool Distance;
    public bool Opposide;
    public bool TotalCars;

    int TypeNumber;

    public int Max;

    [Header("BackGrounds")]
    public GameObject BackGroundDefault;
    public GameObject BackGroundRewarded;
    public GameObject BackGroundFinished;

    [Header("Tiks")]
    public GameObject TikReward;
    public GameObject TikFinished;

    public GameObject Slash;

    public GameObject RewardBtn;
    public int rewardNumber;
    public Text rewardNumberText;

    public Text MaxNumber;
    public Text CurrentNumber;

    public string[] info;

    public Text InfoText;

    public Color RewardBTNDefault;
    public Color RewardBTNReached;

    public Color CurrentNumberRewarded;
    public Color CurrentNumberDefault;
    public Color CurrentNumberFinished;

    public GameObject Particle;

    float current;
    /// <summary>
    /// Resets every visual first, since a re-enabled card may still show a reached or claimed look.
    /// </summary>
    void OnEnable()
    {
        BackGroundDefault.SetActive(true);
        BackGroundRewarded.SetActive(false);
        BackGroundFinished.SetActive(false);

        TikReward.SetActive(false);
        TikFinished.SetActive(false);


        Slash.SetActive(true);

        Particle.SetActive(false);

        rewardNumberText.text = rewardNumber.ToString();


        CurrentNumber.color = CurrentNumberDefault;
        MaxNumber.color = CurrentNumberDefault;

        MaxNumber.text = Max.ToString("N0");


        // The if-else order means only the first set flag counts, and TypeNumber then indexes
        // info.
        if (NearMiss)
        {
            TypeNumber = 0;
            InfoText.text = info[TypeNumber];
            current = PlayerPrefsX.GetFloat("TotalNearMiss");
        }
        else if (HighSpeed)
        {
            TypeNumber = 1;
            InfoText.text = info[TypeNumber];
            current = PlayerPrefsX.GetFloat("TotalHighSpeed");
        }
        else if (Distance)
        {
            TypeNumber = 2;
            InfoText.text = info[TypeNumber];
            current = PlayerPrefsX.GetFloat("TotalDistance");
        }
        else if (Opposide)
        {
            TypeNumber = 3;
            InfoText.text = info[TypeNumber];
            current = PlayerPrefsX.GetFloat("TotalOpposide");
        }
        else if (TotalCars)
        {
            TypeNumber = 4;
            InfoText.text = info[TypeNumber];
            current = PlayerPrefsX.GetInt("TotalCarOwned");
        }

        // Below Max the count is shown rounded to a whole number (1234.6 shows 1235), and the
        // button can't be clicked.
        if (current < Max)
        {
            CurrentNumber.text = current.ToString("F0");

            RewardBtn.GetComponent<Image>().color = RewardBTNDefault;
            RewardBtn.GetComponent<Button>().enabled = false;
        }
        else
        {
            Slash.SetActive(false);
            CurrentNumber.gameObject.SetActive(false);
            TikReward.SetActive(true);
            MaxNumber.color = CurrentNumberRewarded;

            BackGroundDefault.SetActive(false);
            BackGroundRewarded.SetActive(true);

            RewardBtn.GetComponent<Image>().color = RewardBTNReached;
            RewardBtn.GetComponent<Button>().enabled = true;
            
        }

        // The key joins TypeNumber and Max: type 2 with Max 5000 gives "Skill25000", so cards of
        // one type with different goals are tracked apart.
        if (PlayerPrefsX.GetInt("Skill" + TypeNumber + Max) == 1)
        {
            ClaimBar();
        }
    }

    /// <summary>
    /// Reached through the reward button, which OnEnable leaves enabled only once current reaches
    /// Max.
    /// </summary>
    public void ClaimReward()
    {
        PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + rewardNumber);
        PlayerPrefsX.SetInt("Skill" + TypeNumber + Max, 1);


        ClaimBar();

        Particle.SetActive(true);
    }

    /// <summary>
    /// Hides the count, slash and button and swaps in the finished tick, background and color.
    /// ClaimBar runs both right after a claim and on every later enable.
    /// </summary>
    void ClaimBar()
    {
        Slash.SetActive(false);
        CurrentNumber.gameObject.SetActive(false);
        TikReward.SetActive(false);
        TikFinished.SetActive(true);

        RewardBtn.SetActive(false);

        BackGroundDefault.SetActive(false);
        BackGroundRewarded.SetActive(false);
        BackGroundFinished.SetActive(true);

        MaxNumber.color = CurrentNumberFinished;

        InfoText.alignment = TextAnchor.MiddleLeft;
    }
}
