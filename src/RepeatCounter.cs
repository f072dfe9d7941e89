using System.Collections.Generic;
using Highway_Racer.Scripts;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using GameAnalyticsSDK;

/// <summary>
/// Counts runs and offers a random challenge before a run. When the game-over object appears, it
/// settles the challenge once: Diamond is added on a win, Currency is subtracted on a loss.
/// </summary>
public class RepeatCounter : MonoBehaviour
{
    public int betRepeatNumber = 3;

    public GameObject PlayerCar;
    public GameObject CheckGameOver;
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

    float BetLoseValue;
    float BetWinValue;
    int i;
    int Currency;
    int Diamond;
    int x;
    int y;
    int p1;
    int p2;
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

    /// <summary>
    /// Initialized in Awake so it runs before Start sends any design event.
    /// </summary>
    private void Awake()
    {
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

        // The player lookup is delayed. Update does nothing while PlayerCar is null.
        Invoke("Findplayer", 0.05f);
        gameOverDone = false;
        betResult.SetActive(false);
        betInGamePanel.SetActive(false);
        betAskCallButton.SetActive(false);
        DistanceBetUi.SetActive(false);
        HighSpeedBetUi.SetActive(false);
        NearMissBetUi.SetActive(false);
        Currency = PlayerPrefsX.GetInt("Currency");
        // RepeatCounter is read before the increment below. With betRepeatNumber 3, the panel
        // opens by itself on counts 0, 3, 6… and only the call button shows on other runs. Neither
        // appears below MinCurrency or when TutorialLevel is 1.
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


        PlayerPrefsX.SetInt("RepeatCounter", PlayerPrefsX.GetInt("RepeatCounter") + 1);

        GARepeatCounter(); //Analytics

        // x picks the challenge type: 0 distance, 1 high speed, 2 near miss. y indexes the
        // matching array, and both are reused at settlement. The multiplier is the chosen target
        // over the first entry, e.g. targets {1000, 3000} with 3000 picked give 3.
        x = Random.Range(0, 3);
        if (x == 0)
        {
            y = Random.Range(0, DistanceBets.Length);
            BetChallengeText.text = DistanceBets[y].ToString();
            DistanceBetUi.SetActive(true);
            WinHardnessMultiplier = DistanceBets[y] / DistanceBets[0];
        }
        if (x == 1)
        {
            y = Random.Range(0, HighSpeedBets.Length);
            BetChallengeText.text = HighSpeedBets[y].ToString();
            HighSpeedBetUi.SetActive(true);
            WinHardnessMultiplier = HighSpeedBets[y] / HighSpeedBets[0];
        }
        if (x == 2)
        {
            y = Random.Range(0, NearMissBets.Length);
            BetChallengeText.text = NearMissBets[y].ToString();
            NearMissBetUi.SetActive(true);
            // The float cast avoids integer division of the two int entries.
            WinHardnessMultiplier = (float)NearMissBets[y] / NearMissBets[0];
        }
        p1 = Random.Range(0, ParisaBetSpeach.Length);
        ParisaBetSpeachText.text = ParisaBetSpeach[p1];
        // Integer division, e.g. with defaults Currency 7600 gives i = 3: lose 3000, win 60 ×
        // multiplier.
        i = Currency / CurrencyDivideRatio;
        if (Currency >= CurrencyDivideRatio)
        {
            BetLoseValue = i * LoseMultiplier;
            BetWinValue = i * WinMultiplier * WinHardnessMultiplier;
        }
        // Currency 1250–2499 gives i = 0: lose (1 × 1000) / 2 = 500, win (1 × 20) / 2 = 10 ×
        // multiplier, with the int division done before the multiplier.
        if (Currency < CurrencyDivideRatio && Currency >= (CurrencyDivideRatio / 2))
        {
            BetLoseValue = (i + 1) * LoseMultiplier / 2;
            BetWinValue = (i + 1) * WinMultiplier / 2 * WinHardnessMultiplier;
        }

        // Currency 500–1249 gives a flat loss of 200 and a win of 20 / 5 = 4 × multiplier. A win
        // of 4 is raised to 5 by the clamp below.
        if (Currency < (CurrencyDivideRatio / 2) && Currency >= MinCurrency)
        {
            BetLoseValue = 200;
            BetWinValue = (WinMultiplier / 5) * WinHardnessMultiplier;
        }

        // The win is clamped to 5..500 and the loss capped at 20000. With Currency below every
        // band, both stay 0 and the win becomes 5.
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

        BetLoseValueText.text = BetLoseValue.ToString("F0");
        BetWinValueText.text = BetWinValue.ToString("F0");
    }

    void Findplayer()
    {
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
    }
    public void BetAccepted()
    {
        // betResult being active is what marks the challenge as accepted. Update settles only when
        // it is active at game over.
        betResult.SetActive(true);
        betInGamePanel.SetActive(true);
        betAskPanel.SetActive(false);
        PlayerPrefsX.SetInt("BetAccepted", PlayerPrefsX.GetInt("BetAccepted") + 1); //Analytics

        GABetAccepted(); //Analytics
    }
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
            // gameOverDone limits settlement, analytics and currency changes to a single frame.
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

                if (betResult.activeInHierarchy == true && x == 0)
                {
                    RequestTypeDistance.SetActive(true);
                    // A tie counts as a win. The win and lose checks are exact complements, so
                    // only one applies.
                    if (DistanceBets[y] <= PlayerCar.GetComponent<HR_PlayerHandler>().distance)
                    {
                        BackgroundWin.SetActive(true);
                        ResultWin.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetWinType0");
                        PlayerPrefsX.SetInt("BetWon", PlayerPrefsX.GetInt("BetWon") + 1); //Analytics

                        ResultWinDiamondText.text = BetWinValue.ToString("F0");
                        RequestText.text = DistanceBets[y].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().distance.ToString("F2");
                        p2 = Random.Range(0, ParisaResultSpeechWin.Length);
                        parisaResultSpeechText.text = (ParisaResultSpeechWin[p2]).ToString();
                        // The rounded win is added to the stored Diamond count.
                        PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + (int)(System.Math.Round(BetWinValue)));

                    }
                    if (DistanceBets[y] > PlayerCar.GetComponent<HR_PlayerHandler>().distance)
                    {
                        BackgroundLose.SetActive(true);
                        ResultLose.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetLoseType0");

                        ResultLoseCurrencyText.text = BetLoseValue.ToString("F0");
                        RequestText.text = DistanceBets[y].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().distance.ToString("F2");
                        p2 = Random.Range(0, ParisaResultSpeechLose.Length);
                        parisaResultSpeechText.text = (ParisaResultSpeechLose[p2]).ToString();
                        // The loss is subtracted from the currently stored Currency, not the value
                        // read in Start, and is not limited at zero here.
                        PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") - (int)(System.Math.Round(BetLoseValue)));
                    }
                }
                if (betResult.activeInHierarchy == true && x == 1)
                {
                    RequestTypeHighSpeed.SetActive(true);
                    if (HighSpeedBets[y] <= PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal)
                    {
                        BackgroundWin.SetActive(true);
                        ResultWin.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetWinType1");
                        PlayerPrefsX.SetInt("BetWon", PlayerPrefsX.GetInt("BetWon") + 1); //Analytics

                        ResultWinDiamondText.text = BetWinValue.ToString("F0");
                        RequestText.text = HighSpeedBets[y].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal.ToString("F1");
                        p2 = Random.Range(0, ParisaResultSpeechWin.Length);
                        parisaResultSpeechText.text = (ParisaResultSpeechWin[p2]).ToString();
                        PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + (int)(System.Math.Round(BetWinValue)));

                    }
                    if (HighSpeedBets[y] > PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal)
                    {
                        BackgroundLose.SetActive(true);
                        ResultLose.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetLoseType1");

                        ResultLoseCurrencyText.text = BetLoseValue.ToString("F0");
                        RequestText.text = HighSpeedBets[y].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal.ToString("F1");
                        p2 = Random.Range(0, ParisaResultSpeechLose.Length);
                        parisaResultSpeechText.text = (ParisaResultSpeechLose[p2]).ToString();
                        PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") - (int)(System.Math.Round(BetLoseValue)));
                    }
                }
                if (betResult.activeInHierarchy == true && x == 2)
                {

                    RequestTypeNearMiss.SetActive(true);
                    if (NearMissBets[y] <= PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses)
                    {
                        BackgroundWin.SetActive(true);
                        ResultWin.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetWinType2");
                        PlayerPrefsX.SetInt("BetWon", PlayerPrefsX.GetInt("BetWon") + 1); //Analytics

                        ResultWinDiamondText.text = BetWinValue.ToString("F0");
                        RequestText.text = NearMissBets[y].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses.ToString("F0");
                        p2 = Random.Range(0, ParisaResultSpeechWin.Length);
                        parisaResultSpeechText.text = (ParisaResultSpeechWin[p2]).ToString();
                        PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + (int)(System.Math.Round(BetWinValue)));

                    }
                    if (NearMissBets[y] > PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses)
                    {
                        BackgroundLose.SetActive(true);
                        ResultLose.SetActive(true);

                        //Metrica
                        GameAnalytics.NewDesignEvent("BetPanel:BetLoseType2");
                        ResultLoseCurrencyText.text = BetLoseValue.ToString("F0");
                        RequestText.text = NearMissBets[y].ToString();
                        YourResultText.text = PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses.ToString("F0");
                        p2 = Random.Range(0, ParisaResultSpeechLose.Length);
                        parisaResultSpeechText.text = (ParisaResultSpeechLose[p2]).ToString();
                        PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") - (int)(System.Math.Round(BetLoseValue)));
                    }
                }




            }
            // This panel text refreshes every frame, even without an accepted challenge. Colour
            // and result only update while the in-game panel is active.
            if (x == 0)
            {
                BetType.text = "ﻩﺪﺷ ﯽﻃ ﺖﻓﺎﺴﻣ\n";
                Request.text = DistanceBets[y].ToString();
                if (betInGamePanel.activeInHierarchy == true)
                {
                    CurrentResult.text = PlayerCar.GetComponent<HR_PlayerHandler>().distance.ToString("F2");
                    if (DistanceBets[y] <= PlayerCar.GetComponent<HR_PlayerHandler>().distance)
                    {
                        CurrentResult.color = WinColor;
                    }
                    if (DistanceBets[y] > PlayerCar.GetComponent<HR_PlayerHandler>().distance)
                    {
                        CurrentResult.color = LoseColor;
                    }
                }
            }
            if (x == 1)
            {
                BetType.text = "ﺯﺎﮔ ﻪﺘﺨﺗ ﻥﺎﻣﺯ\n";
                Request.text = HighSpeedBets[y].ToString();
                if (betInGamePanel.activeInHierarchy == true)
                {
                    CurrentResult.text = PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal.ToString("F1");
                    if (HighSpeedBets[y] <= PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal)
                    {
                        CurrentResult.color = WinColor;
                    }
                    if (HighSpeedBets[y] > PlayerCar.GetComponent<HR_PlayerHandler>().highSpeedTotal)
                    {
                        CurrentResult.color = LoseColor;
                    }
                }
            }
            if (x == 2)
            {
                BetType.text = "ﯽﯾﻮﻣ ﯽﯾﻻ ﺩﺍﺪﻌﺗ\n";
                Request.text = NearMissBets[y].ToString();
                if (betInGamePanel.activeInHierarchy == true)
                {
                    CurrentResult.text = PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses.ToString("F0");
                    if (NearMissBets[y] <= PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses)
                    {
                        CurrentResult.color = WinColor;
                    }
                    if (NearMissBets[y] > PlayerCar.GetComponent<HR_PlayerHandler>().nearMisses)
                    {
                        CurrentResult.color = LoseColor;
                    }
                }
            }


        }

    }



    public void betCallBTN()
    {
        betAskPanel.SetActive(true);
        betAskCallButton.SetActive(false);
        PlayerPrefsX.SetInt("BetCallBtn", PlayerPrefsX.GetInt("BetCallBtn") + 1); //Analytics
        GABetCallBtn(); //Analytics
    }

    /// <summary>
    /// Only milestone counts get a numbered event. All other counts share the plain event name,
    /// which keeps the number of distinct event names bounded.
    /// </summary>
    void GABetAccepted()
    {
        int s = PlayerPrefsX.GetInt("BetAccepted");

        List<int> l = new List<int>();

        l.Add(1);
        l.Add(2);
        l.Add(3);
        l.Add(4);
        l.Add(5);
        l.Add(10);
        l.Add(15);
        l.Add(20);
        l.Add(30);
        l.Add(40);
        l.Add(50);
        l.Add(75);
        l.Add(100);
        l.Add(150);
        l.Add(200);
        l.Add(300);
        l.Add(400);
        l.Add(500);
        l.Add(750);
        l.Add(1000);
        l.Add(2000);
        l.Add(5000);
        l.Add(10000);

        if (l.Contains(s))
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetAccepted:" + s.ToString());
        }
        else
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetAccepted");
        }
    }

    void GABetDenied()
    {
        int d = PlayerPrefsX.GetInt("BetDenied");

        List<int> y = new List<int>();

        y.Add(1);
        y.Add(2);
        y.Add(3);
        y.Add(4);
        y.Add(5);
        y.Add(10);
        y.Add(15);
        y.Add(20);
        y.Add(30);
        y.Add(40);
        y.Add(50);
        y.Add(75);
        y.Add(100);
        y.Add(150);
        y.Add(200);
        y.Add(300);
        y.Add(400);
        y.Add(500);
        y.Add(750);
        y.Add(1000);
        y.Add(2000);
        y.Add(5000);
        y.Add(10000);
        if (y.Contains(d))
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetDenied:" + d.ToString());
        }
        else
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetDenied");
        }
    }

    void GABetCallBtn()
    {
        int l = PlayerPrefsX.GetInt("BetCallBtn");

        List<int> n = new List<int>();

        n.Add(1);
        n.Add(2);
        n.Add(3);
        n.Add(4);
        n.Add(5);
        n.Add(10);
        n.Add(15);
        n.Add(20);
        n.Add(30);
        n.Add(40);
        n.Add(50);
        n.Add(75);
        n.Add(100);
        n.Add(150);
        n.Add(200);
        n.Add(300);
        n.Add(400);
        n.Add(500);
        n.Add(750);
        n.Add(1000);
        n.Add(2000);
        n.Add(5000);
        n.Add(10000);

        if (n.Contains(l))
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetCallBtn:" + l.ToString());
        }
        else
        {
            GameAnalytics.NewDesignEvent("BetPanel:BetCallBtn");
        }
    }


    /// <summary>
    /// This uses the same milestone scheme with a denser list at low counts. It runs after the
    /// increment, so the first run reports 1.
    /// </summary>
    void GARepeatCounter()
    {
        int s = PlayerPrefsX.GetInt("RepeatCounter");

        List<int> l = new List<int>();

        l.Add(1);
        l.Add(2);
        l.Add(3);
        l.Add(4);
        l.Add(5);
        l.Add(6);
        l.Add(7);
        l.Add(8);
        l.Add(9);
        l.Add(10);
        l.Add(12);
        l.Add(14);
        l.Add(16);
        l.Add(18);
        l.Add(20);
        l.Add(25);
        l.Add(30);
        l.Add(40);
        l.Add(50);
        l.Add(75);
        l.Add(100);
        l.Add(150);
        l.Add(200);
        l.Add(300);
        l.Add(400);
        l.Add(500);
        l.Add(750);
        l.Add(1000);

        if (l.Contains(s))
        {
            GameAnalytics.NewDesignEvent("RepeatCounter:" + s.ToString());
        }
        else
        {
            GameAnalytics.NewDesignEvent("RepeatCounter");
        }
    }

}
