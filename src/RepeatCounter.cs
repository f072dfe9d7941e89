/*
 * Runs an optional bet for each race session. Start counts the session in PlayerPrefsX and decides
 * whether the bet panel opens on its own, shows only a call button, or neither. It then picks a
 * random challenge (distance, high-speed total or near misses) with a target from its array, and
 * derives the currency stake and diamond reward. BetAccepted, BetDenied and betCallBTN are UI
 * entry points that toggle panels and log analytics. Update shows live progress while the in-game
 * panel is up and, on the first frame the game-over object is active, settles an accepted bet by
 * adding diamonds or subtracting currency. The GA methods send GameAnalytics design events, tagged
 * with the count when it hits a milestone.
 */
using System.Collections.Generic;
using Highway_Racer.Scripts;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using GameAnalyticsSDK;

public class RepeatCounter : MonoBehaviour
{
    /// <summary>
    /// Session interval for the automatic bet panel: with 3, counter values 0, 3, 6 and so on open
    /// it, and other values show the call button.
    /// </summary>
    public int betRepeatNumber = 3;

    public GameObject PlayerCar;
    public GameObject CheckGameOver;
    /// <summary>
    /// Latch that makes game-over handling and bet settlement run only once.
    /// </summary>
    private bool gameOverDone;
    public Color WinColor;
    public Color LoseColor;
    public GameObject HrOptions;
    public GameObject HrCamera;
    [Header("Bet Ask UIs")]
    public GameObject betAskPanel;
    public GameObject betAskCallButton;
    [Header("Bet Accepted InGame UIs")]
    public GameObject betInGamePanel;
    public Text BetType;
    public Text Request;
    public Text CurrentResult;
    [Header("Bet Result UIs")]
    public GameObject betResult;
    public GameObject BackgroundWin;
    public GameObject BackgroundLose;
    public GameObject ResultLose;
    public GameObject ResultWin;

    public GameObject RequestTypeDistance;
    public GameObject RequestTypeHighSpeed;
    public GameObject RequestTypeNearMiss;


    public Text ResultLoseCurrencyText;
    public Text ResultWinDiamondText;
    public Text RequestText;
    public Text YourResultText;
    public Text parisaResultSpeechText;
    public string[] ParisaResultSpeechWin;
    public string[] ParisaResultSpeechLose;

    /// <summary>
    /// Stake in currency lost on failure; BetWinValue below is the diamond reward on success, both
    /// set in Start.
    /// </summary>
    float BetLoseValue;
    float BetWinValue;
    int currencySteps;
    int Currency;
    int Diamond;
    int challengeType;
    int challengeIndex;
    int betSpeechIndex;
    int resultSpeechIndex;
    /// <summary>
    /// Chosen target divided by the first target of the same array, used to scale the reward.
    /// </summary>
    float WinHardnessMultiplier;
    [Header("Texts")]
    public Text BetLoseValueText;
    public Text BetWinValueText;
    public Text BetChallengeText;
    public Text ParisaBetSpeachText;
    [Header("Factors & Ratios")]
    public int CurrencyDivideRatio = 2500;
    public int LoseMultiplier = 1000;
    public int WinMultiplier = 20;
    public int MinCurrency = 500;

    [Header("Bet Types")]
    public float[] DistanceBets;
    public float[] HighSpeedBets;
    public int[] NearMissBets;
    public GameObject DistanceBetUi;
    public GameObject HighSpeedBetUi;
    public GameObject NearMissBetUi;
    [Header("Parisa KalKal")]
    public string[] ParisaBetSpeach;
    [Header("Day & Night Counter")]
    public bool Sunny;
    public bool Night;

    private void Awake()
    {
        // Runs in Awake so GameAnalytics is initialized before Start sends events.
        GameAnalytics.Initialize();
    }
    void Start()
    {

        if (Sunny)
        {
            PlayerPrefsX.SetInt("TotalSunnyPlayed", PlayerPrefsX.GetInt("TotalSunnyPlayed") + 1);
        }
        if (Night)
        {
            PlayerPrefsX.SetInt("TotalNightPlayed", PlayerPrefsX.GetInt("TotalNightPlayed") + 1);
        }

        HrOptions.GetComponent<HR_OptionsHandler>().ChangeCamera();

        // Update skips everything until this delayed lookup finds the player car.
        Invoke("Findplayer", 0.05f);
        gameOverDone = false;
        betResult.SetActive(false);
        betInGamePanel.SetActive(false);
        betAskCallButton.SetActive(false);
        DistanceBetUi.SetActive(false);
        HighSpeedBetUi.SetActive(false);
        NearMissBetUi.SetActive(false);
        Currency = PlayerPrefsX.GetInt("Currency");
        // The counter is read before the increment below. Example: a value of 6 with
        // betRepeatNumber 3 opens the panel, while 7 shows the button. Both branches need enough
        // currency and TutorialLevel other than 1; otherwise neither appears.
        if (PlayerPrefsX.GetInt("RepeatCounter") % betRepeatNumber == 0 && Currency >= MinCurrency && PlayerPrefsX.GetInt("TutorialLevel") != 1)
        {
            betAskPanel.SetActive(true);

            //Metrica
            GameAnalytics.NewDesignEvent("BetPanel:BetAutoAppear");

        }
        if (PlayerPrefsX.GetInt("RepeatCounter") % betRepeatNumber != 0 && Currency >= MinCurrency && PlayerPrefsX.GetInt("TutorialLevel") != 1)
        {
            betAskCallButton.SetActive(true);
        }


        // Incremented after the checks, so GARepeatCounter reports the count that includes this
        // session.
        PlayerPrefsX.SetInt("RepeatCounter", PlayerPrefsX.GetInt("RepeatCounter") + 1);

        GARepeatCounter(); //Analytics

        // challengeType picks the type: 0 distance, 1 high speed, 2 near miss. challengeIndex
        // indexes the matching array, and both are reused at settlement. The multiplier is the
        // chosen target over the first entry, e.g. targets {1000, 3000} with 3000 picked give 3.
        challengeType = Random.Range(0, 3);
        // The int overload of Random.Range excludes its max, so the type is 0 to 2 and each index
        // can reach the last array entry.
        if (challengeType == 0)
        {
            challengeIndex = Random.Range(0, DistanceBets.Length);
            BetChallengeText.text = DistanceBets[challengeIndex].ToString();
            DistanceBetUi.SetActive(true);
            WinHardnessMultiplier = DistanceBets[challengeIndex] / DistanceBets[0];
        }
        if (challengeType == 1)
        {
            challengeIndex = Random.Range(0, HighSpeedBets.Length);
            BetChallengeText.text = HighSpeedBets[challengeIndex].ToString();
            HighSpeedBetUi.SetActive(true);
            WinHardnessMultiplier = HighSpeedBets[challengeIndex] / HighSpeedBets[0];
        }
        if (challengeType == 2)
        {
            challengeIndex = Random.Range(0, NearMissBets.Length);
            BetChallengeText.text = NearMissBets[challengeIndex].ToString();
            NearMissBetUi.SetActive(true);
            // The float cast keeps the fraction: targets 3 over 2 give 1.5 rather than 1.
            WinHardnessMultiplier = (float)NearMissBets[challengeIndex] / NearMissBets[0];
        }
        // Picks a random line for the bet offer text.
        betSpeechIndex = Random.Range(0, ParisaBetSpeach.Length);
        ParisaBetSpeachText.text = ParisaBetSpeach[betSpeechIndex];
        // Integer division, e.g. with defaults Currency 7600 gives currencySteps = 3: lose 3000,
        // win 60 × multiplier.
        currencySteps = Currency / CurrencyDivideRatio;
        if (Currency >= CurrencyDivideRatio)
        {
            BetLoseValue = currencySteps * LoseMultiplier;
            BetWinValue = currencySteps * WinMultiplier * WinHardnessMultiplier;
        }
        // Currency 1250–2499 gives currencySteps = 0: lose (1 × 1000) / 2 = 500, win (1 × 20) / 2
        // = 10 × multiplier, with the int division done before the multiplier.
        if (Currency < CurrencyDivideRatio && Currency >= (CurrencyDivideRatio / 2))
        {
            BetLoseValue = (currencySteps + 1) * LoseMultiplier / 2;
            BetWinValue = (currencySteps + 1) * WinMultiplier / 2 * WinHardnessMultiplier;
        }

        // Below half a step, the stake is a fixed 200 and the reward is WinMultiplier / 5, taken
        // as an int (20 / 5 = 4), times the multiplier. Below MinCurrency, no branch sets either
        // value.
        if (Currency < (CurrencyDivideRatio / 2) && Currency >= MinCurrency)
        {
            BetLoseValue = 200;
            BetWinValue = (WinMultiplier / 5) * WinHardnessMultiplier;
        }

        // The reward is clamped to 5–500 and the stake capped at 20000. Example: Currency 100000
        // gives 40 steps, a stake of 40000 capped to 20000, and a reward of 800 × multiplier
        // capped to 500.
        if (BetWinValue >= 500)
        {
            BetWinValue = 500;
        }
        if (BetWinValue <= 5)
        {
            BetWinValue = 5;
        }

        if (BetLoseValue >= 20000)
        {
            BetLoseValue = 20000;
        }

        // Shown rounded to whole numbers; settlement applies the same values through
        // System.Math.Round.
        BetLoseValueText.text = BetLoseValue.ToString("F0");
        BetWinValueText.text = BetWinValue.ToString("F0");
    }

    void Findplayer()
    {
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
    }
    /// <summary>
    /// An active betResult is the flag Update checks to settle the bet. The counter is raised
    /// before GABetAccepted reads it.
    /// </summary>
    public void BetAccepted()
    {
        betResult.SetActive(true);
        betInGamePanel.SetActive(true);
        betAskPanel.SetActive(false);
        PlayerPrefsX.SetInt("BetAccepted", PlayerPrefsX.GetInt("BetAccepted") + 1); //Analytics

        GABetAccepted(); //Analytics
    }
    /// <summary>
    /// With betResult off, Update skips settlement, and the in-game panel stays hidden.
    /// </summary>
    public void BetDenied()
    {
        betResult.SetActive(false);
        betAskPanel.SetActive(false);
        PlayerPrefsX.SetInt("BetDenied", PlayerPrefsX.GetInt("BetDenied") + 1); //Analytics
        GABetDenied(); //Analytics
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerCar != null)
        {
            // The in-game panel is hidden first, so the live display below stops updating from
            // this frame on.
            if (CheckGameOver.activeInHierarchy == true && !gameOverDone)
            {
                betInGamePanel.SetActive(false);
                gameOverDone = true;

                //Metrica
                #region --CameraMode--

                if (HrCamera.GetComponent<HR_CarCamera>().cameraSwitchCount == 0)
                {
                    GameAnalytics.NewDesignEvent("CameraMode:TOP");
                }
                if (HrCamera.GetComponent<HR_CarCamera>().cameraSwitchCount == 1)
                {
                    GameAnalytics.NewDesignEvent("CameraMode:TPS");
                }

                #endregion

                // Settles only an accepted bet. Reaching the target exactly wins, and the two
                // checks are complements, so exactly one fires. Example: target 3000 and distance
                // 3000.5 win.
                if (betResult.activeInHierarchy == true && challengeType == 0)
                {
                    RequestTypeDistance.SetActive(true);
                    if (DistanceBets[challengeIndex] <= PlayerCar.GetComponent<HR_PlayerHandler>().distance)
                    {
                        BackgroundWin.SetActive(true);
                        ResultWin.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetWinType0");
                        PlayerPrefsX.SetInt("BetWon", PlayerPrefsX.GetInt("BetWon") + 1); //Analytics

                        ResultWinDiamondText.text = BetWinValue.ToString("F0");
                        RequestText.text = DistanceBets[challengeIndex].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().distance.ToString("F2");
                        resultSpeechIndex = Random.Range(0, ParisaResultSpeechWin.Length);
                        parisaResultSpeechText.text = ParisaResultSpeechWin[resultSpeechIndex];
                        // Adds the rounded reward to the saved Diamond balance.
                        PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + (int)(System.Math.Round(BetWinValue)));

                    }
                    if (DistanceBets[challengeIndex] > PlayerCar.GetComponent<HR_PlayerHandler>().distance)
                    {
                        BackgroundLose.SetActive(true);
                        ResultLose.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetLoseType0");

                        ResultLoseCurrencyText.text = BetLoseValue.ToString("F0");
                        RequestText.text = DistanceBets[challengeIndex].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().distance.ToString("F2");
                        resultSpeechIndex = Random.Range(0, ParisaResultSpeechLose.Length);
                        parisaResultSpeechText.text = ParisaResultSpeechLose[resultSpeechIndex];
                        // Subtracts the stake from Currency re-read from PlayerPrefsX, not from
                        // the value cached in Start.
                        PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") - (int)(System.Math.Round(BetLoseValue)));
                    }
                }
                // Same settlement for the high-speed total, shown with one decimal.
                if (betResult.activeInHierarchy == true && challengeType == 1)
                {
                    RequestTypeHighSpeed.SetActive(true);
                    if (HighSpeedBets[challengeIndex] <= PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal)
                    {
                        BackgroundWin.SetActive(true);
                        ResultWin.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetWinType1");
                        PlayerPrefsX.SetInt("BetWon", PlayerPrefsX.GetInt("BetWon") + 1); //Analytics

                        ResultWinDiamondText.text = BetWinValue.ToString("F0");
                        RequestText.text = HighSpeedBets[challengeIndex].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal.ToString("F1");
                        resultSpeechIndex = Random.Range(0, ParisaResultSpeechWin.Length);
                        parisaResultSpeechText.text = ParisaResultSpeechWin[resultSpeechIndex];
                        PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + (int)(System.Math.Round(BetWinValue)));

                    }
                    if (HighSpeedBets[challengeIndex] > PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal)
                    {
                        BackgroundLose.SetActive(true);
                        ResultLose.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetLoseType1");

                        ResultLoseCurrencyText.text = BetLoseValue.ToString("F0");
                        RequestText.text = HighSpeedBets[challengeIndex].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal.ToString("F1");
                        resultSpeechIndex = Random.Range(0, ParisaResultSpeechLose.Length);
                        parisaResultSpeechText.text = ParisaResultSpeechLose[resultSpeechIndex];
                        PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") - (int)(System.Math.Round(BetLoseValue)));
                    }
                }
                // Same settlement for the near-miss count, shown as a whole number.
                if (betResult.activeInHierarchy == true && challengeType == 2)
                {

                    RequestTypeNearMiss.SetActive(true);
                    if (NearMissBets[challengeIndex] <= PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses)
                    {
                        BackgroundWin.SetActive(true);
                        ResultWin.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetWinType2");
                        PlayerPrefsX.SetInt("BetWon", PlayerPrefsX.GetInt("BetWon") + 1); //Analytics

                        ResultWinDiamondText.text = BetWinValue.ToString("F0");
                        RequestText.text = NearMissBets[challengeIndex].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses.ToString("F0");
                        resultSpeechIndex = Random.Range(0, ParisaResultSpeechWin.Length);
                        parisaResultSpeechText.text = ParisaResultSpeechWin[resultSpeechIndex];
                        PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + (int)(System.Math.Round(BetWinValue)));

                    }
                    if (NearMissBets[challengeIndex] > PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses)
                    {
                        BackgroundLose.SetActive(true);
                        ResultLose.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetLoseType2");
                        ResultLoseCurrencyText.text = BetLoseValue.ToString("F0");
                        RequestText.text = NearMissBets[challengeIndex].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses.ToString("F0");
                        resultSpeechIndex = Random.Range(0, ParisaResultSpeechLose.Length);
                        parisaResultSpeechText.text = ParisaResultSpeechLose[resultSpeechIndex];
                        PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") - (int)(System.Math.Round(BetLoseValue)));
                    }
                }




            }
            // Runs every frame once the player is found, even after game over. The label and
            // target are fixed for the type, and the result colour switches when the target is
            // reached.
            if (challengeType == 0)
            {
                BetType.text = "ﻩﺪﺷ ﯽﻃ ﺖﻓﺎﺴﻣ\n";
                Request.text = DistanceBets[challengeIndex].ToString();
                // Live values update only while the in-game panel is shown, which is after
                // acceptance and before game over.
                if (betInGamePanel.activeInHierarchy == true)
                {
                    CurrentResult.text = PlayerCar.GetComponent<HR_PlayerHandler>().distance.ToString("F2");
                    if (DistanceBets[challengeIndex] <= PlayerCar.GetComponent<HR_PlayerHandler>().distance)
                    {
                        CurrentResult.color = WinColor;
                    }
                    if (DistanceBets[challengeIndex] > PlayerCar.GetComponent<HR_PlayerHandler>().distance)
                    {
                        CurrentResult.color = LoseColor;
                    }
                }
            }
            if (challengeType == 1)
            {
                BetType.text = "ﺯﺎﮔ ﻪﺘﺨﺗ ﻥﺎﻣﺯ\n";
                Request.text = HighSpeedBets[challengeIndex].ToString();
                if (betInGamePanel.activeInHierarchy == true)
                {
                    CurrentResult.text = PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal.ToString("F1");
                    if (HighSpeedBets[challengeIndex] <= PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal)
                    {
                        CurrentResult.color = WinColor;
                    }
                    if (HighSpeedBets[challengeIndex] > PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal)
                    {
                        CurrentResult.color = LoseColor;
                    }
                }
            }
            if (challengeType == 2)
            {
                BetType.text = "ﯽﯾﻮﻣ ﯽﯾﻻ ﺩﺍﺪﻌﺗ\n";
                Request.text = NearMissBets[challengeIndex].ToString();
                if (betInGamePanel.activeInHierarchy == true)
                {
                    CurrentResult.text = PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses.ToString("F0");
                    if (NearMissBets[challengeIndex] <= PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses)
                    {
                        CurrentResult.color = WinColor;
                    }
                    if (NearMissBets[challengeIndex] > PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses)
                    {
                        CurrentResult.color = LoseColor;
                    }
                }
            }


        }

    }



    /// <summary>
    /// Lets a session without the automatic panel open the bet offer, hiding the button so it is
    /// used once.
    /// </summary>
    public void betCallBTN()
    {
        betAskPanel.SetActive(true);
        betAskCallButton.SetActive(false);
        PlayerPrefsX.SetInt("BetCallBtn", PlayerPrefsX.GetInt("BetCallBtn") + 1); //Analytics
        GABetCallBtn(); //Analytics
    }

    /// <summary>
    /// A count found in the milestone list is sent as a suffixed event, anything else as the plain
    /// one. Example: count 10 sends "BetPanel:BetAccepted:10", while 11 sends
    /// "BetPanel:BetAccepted".
    /// </summary>
    void GABetAccepted()
    {
        int count = PlayerPrefsX.GetInt("BetAccepted");

        List<int> milestones = new List<int>();

        milestones.Add(1);
        milestones.Add(2);
        milestones.Add(3);
        milestones.Add(4);
        milestones.Add(5);
        milestones.Add(10);
        milestones.Add(15);
        milestones.Add(20);
        milestones.Add(30);
        milestones.Add(40);
        milestones.Add(50);
        milestones.Add(75);
        milestones.Add(100);
        milestones.Add(150);
        milestones.Add(200);
        milestones.Add(300);
        milestones.Add(400);
        milestones.Add(500);
        milestones.Add(750);
        milestones.Add(1000);
        milestones.Add(2000);
        milestones.Add(5000);
        milestones.Add(10000);

        if (milestones.Contains(count))
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetAccepted:" + count.ToString());
        }
        else
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetAccepted");
        }
    }

    /// <summary>
    /// Same milestone rule for denials, reading the counter BetDenied has just raised.
    /// </summary>
    void GABetDenied()
    {
        int count = PlayerPrefsX.GetInt("BetDenied");

        List<int> milestones = new List<int>();

        milestones.Add(1);
        milestones.Add(2);
        milestones.Add(3);
        milestones.Add(4);
        milestones.Add(5);
        milestones.Add(10);
        milestones.Add(15);
        milestones.Add(20);
        milestones.Add(30);
        milestones.Add(40);
        milestones.Add(50);
        milestones.Add(75);
        milestones.Add(100);
        milestones.Add(150);
        milestones.Add(200);
        milestones.Add(300);
        milestones.Add(400);
        milestones.Add(500);
        milestones.Add(750);
        milestones.Add(1000);
        milestones.Add(2000);
        milestones.Add(5000);
        milestones.Add(10000);
        if (milestones.Contains(count))
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetDenied:" + count.ToString());
        }
        else
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetDenied");
        }
    }

    /// <summary>
    /// Same milestone rule for call-button presses, read after betCallBTN raises the count.
    /// </summary>
    void GABetCallBtn()
    {
        int count = PlayerPrefsX.GetInt("BetCallBtn");

        List<int> milestones = new List<int>();

        milestones.Add(1);
        milestones.Add(2);
        milestones.Add(3);
        milestones.Add(4);
        milestones.Add(5);
        milestones.Add(10);
        milestones.Add(15);
        milestones.Add(20);
        milestones.Add(30);
        milestones.Add(40);
        milestones.Add(50);
        milestones.Add(75);
        milestones.Add(100);
        milestones.Add(150);
        milestones.Add(200);
        milestones.Add(300);
        milestones.Add(400);
        milestones.Add(500);
        milestones.Add(750);
        milestones.Add(1000);
        milestones.Add(2000);
        milestones.Add(5000);
        milestones.Add(10000);

        if (milestones.Contains(count))
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetCallBtn:" + count.ToString());
        }
        else
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetCallBtn");
        }
    }


    /// <summary>
    /// Uses a denser list than the other GA methods: every count from 1 to 10, then wider gaps up
    /// to 1000.
    /// </summary>
    void GARepeatCounter()
    {
        int count = PlayerPrefsX.GetInt("RepeatCounter");

        List<int> milestones = new List<int>();

        milestones.Add(1);
        milestones.Add(2);
        milestones.Add(3);
        milestones.Add(4);
        milestones.Add(5);
        milestones.Add(6);
        milestones.Add(7);
        milestones.Add(8);
        milestones.Add(9);
        milestones.Add(10);
        milestones.Add(12);
        milestones.Add(14);
        milestones.Add(16);
        milestones.Add(18);
        milestones.Add(20);
        milestones.Add(25);
        milestones.Add(30);
        milestones.Add(40);
        milestones.Add(50);
        milestones.Add(75);
        milestones.Add(100);
        milestones.Add(150);
        milestones.Add(200);
        milestones.Add(300);
        milestones.Add(400);
        milestones.Add(500);
        milestones.Add(750);
        milestones.Add(1000);

        if (milestones.Contains(count))
        {
            GameAnalytics.NewDesignEvent("RepeatCounter:" + count.ToString());
        }
        else
        {
            GameAnalytics.NewDesignEvent("RepeatCounter");
        }
    }

}
