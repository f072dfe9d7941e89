/*
 * Runs a prize wheel that can only be spun after a cooldown. Start loads a saved timestamp and
 * sets OldDay to that time plus the configured hours, minutes and seconds. TimerReward runs every
 * second, shows the time left and reveals the spin buttons once OldDay has passed. SpinWheel
 * starts a spin that FixedUpdate speeds up and then slows to a stop; Reward then maps the wheel's
 * angle to a prize, and Result shows it one second later. claimRewardNormal and ShowAd add the
 * normal or doubled prize to the saved balances, and OffEverything restores the wheel and restarts
 * the cooldown through RefreshTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using Highway_Racer.Scripts;

public class ChanceRewardSystem : MonoBehaviour
{

    //Ads
    // CRS Ad Unit
    private string UNIT_CODE_CRS = "YOUR_CRS_UNIT_CODE";




    //Reward System Timer
    [Header("Hourly Reward Timer")]
    public GameObject OpenWheelButton;
    public GameObject WaitingTime;
    public Text TimerShow;
    public Text TimerShowDailyPanel;
    /// <summary>
    /// After Start or RefreshTime, this holds the cooldown deadline: the saved timestamp plus
    /// NumberOfHours, NumberOfMinutes and NumberOfSeconds, not the timestamp itself.
    /// </summary>
    DateTime OldDay;
    DateTime NewDate;
    public int NumberOfHours;
    public int NumberOfMinutes;
    public int NumberOfSeconds;
    private int countdownTicks;


    //Wheel Reward System
    [Header("Wheel of Fortune")]
    public GameObject Rewardpanel;
    public GameObject Wheel;
    public GameObject SpinButton;
    public GameObject Arrow = null;
    /// <summary>
    /// Degrees per second the wheel turns. It is not reset between spins, so each spin starts from
    /// wherever the last one ended, normally zero or just below.
    /// </summary>
    public float RotateSpeed;
    private int peakSpeed = 0;
    public bool Increment = false;
    public bool Decrement = false;
    /// <summary>
    /// Set by Reward and read by Result, claimRewardNormal and GetReward. rewardType is Currency or
    /// Diamond, and it picks both the icon and which saved balance is credited.
    /// </summary>
    private int RewardAmount;
    private string rewardType;
    public bool spin = false;
    public bool UnityAdReady = false;
    public bool TaplighAdReady = false;
    /// <summary>
    /// Gate for GetReward: only ShowAd sets it, and GetReward clears it after paying, so each
    /// ShowAd pays the doubled prize once.
    /// </summary>
    private bool ShowCrsAd = false;

    [Header("Result")]
    public GameObject RewardImageCurrency;
    public GameObject RewardImageDiamond;
    public Text NormalResult;
    public GameObject ClaimRewardButton;
    public GameObject RewardImageCurrencyVT;
    public GameObject RewardImageDiamondVT;
    public Text DoubleResult;
    public GameObject ClaimRewardButtonVT;


    [Header("Rewards")]
    public int[] RewardNumber;
    public Text[] RewardText;

    private bool taplighReady = false;
    

    [Header("other panels")]
    public GameObject DailyRewardPanel;
    public GameObject DailyRewardSpinBtn;
    public GameObject Tutorial0203;




    private void Awake()
    {
        GameAnalyticsSDK.GameAnalytics.Initialize();

    }
    // Use this for initialization
    void Start()
    {
        // Labels each wheel slot with its prize amount. RewardText needs at least as many entries
        // as RewardNumber, and Reward reads indices up to 7, so RewardNumber needs eight.
        for (int i = 0; i < RewardNumber.Length; i = i + 1)
        {
            RewardText[i].text = (RewardNumber[i]).ToString();
        }

        RewardAmount = 0;
        Increment = false;
        Decrement = false;
        spin = false;

        UnityAdReady = false;
        TaplighAdReady = false;
        ShowCrsAd = false;

        // Counts how many times this component has started. TimerReward treats a count of 1 as the
        // first session.
        PlayerPrefsX.SetInt("ChanceReward", PlayerPrefsX.GetInt("ChanceReward") + 1);

        OpenWheelButton.SetActive(false);
        DailyRewardSpinBtn.SetActive(false);
        WaitingTime.SetActive(true);

        string savedTime = PlayerPrefsX.GetString("DailyRewardTime");
        try
        {
            OldDay = Convert.ToDateTime(savedTime);
        }
        catch (Exception e)
        {
            // If the saved text does not parse as a date, the current time is saved and used as
            // the start, so a full cooldown begins now.
            OldDay = DateTime.Now;
            string startTime = Convert.ToString(OldDay);
            PlayerPrefsX.SetString("DailyRewardTime", startTime);

        }

        NewDate = DateTime.Now;

        OldDay = OldDay.AddHours(NumberOfHours);
        OldDay = OldDay.AddMinutes(NumberOfMinutes);
        OldDay = OldDay.AddSeconds(NumberOfSeconds);

        // diff is now minus the deadline. When its hours, minutes and seconds parts are all zero,
        // the stamp is rewritten to now. OldDay is already computed, so the rewrite only moves the
        // deadline seen on the next load.
        TimeSpan diff = NewDate.Subtract(OldDay);
        if (diff.Hours == 0 && diff.Minutes == 0 && diff.Seconds == 0)
        {
            string startTime = Convert.ToString(NewDate);
            PlayerPrefsX.SetString("DailyRewardTime", startTime);
        }
        // TimerReward first runs one second after Start and then once per second.
        InvokeRepeating("TimerReward", 1f, 1f);



    }

    public void CloseDailyReward()
    {
        DailyRewardSpinBtn.SetActive(false);
        DailyRewardPanel.SetActive(false);
        OpenWheel();
    }

    void TimerReward()
    {

        NewDate = DateTime.Now;

        // diff is the time left until the deadline. Its parts turn negative once the deadline has
        // passed.
        TimeSpan diff = OldDay.Subtract(NewDate);

        // Only the seconds are zero-padded: 1 hour 5 minutes 7 seconds shows as 1:5:07.
        if (diff.Seconds <= 9)
        {
            TimerShow.text = diff.Hours.ToString() + ":" + diff.Minutes.ToString() + ":0" + diff.Seconds.ToString();
            TimerShowDailyPanel.text = TimerShow.text;
        }
        else
        {
            TimerShow.text = diff.Hours.ToString() + ":" + diff.Minutes.ToString() + ":" + diff.Seconds.ToString();
            TimerShowDailyPanel.text = TimerShow.text;
        }


        // countdownTicks counts the ticks during which the countdown was still running. In the
        // first session a zero count means the wheel was ready from the start.
        if (diff.Hours > 0 || diff.Minutes > 0 || diff.Seconds > 0)
        {
            countdownTicks = countdownTicks + 1;
        }



        // TimeSpan parts share the sign of the whole span, so any negative part means the deadline
        // has passed. A span less than one second past still has all-zero parts, so readiness
        // waits one more tick.
        if (diff.Hours < 0 || diff.Minutes < 0 || diff.Seconds < 0)
        {
            // The buttons and the analytics event appear only on a tick when the button is not
            // already active in the hierarchy, not on every tick.
            if (OpenWheelButton.activeInHierarchy == false)
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("SpinWheel:ReadySpin:BtnShown");
                OpenWheelButton.SetActive(true);
                DailyRewardSpinBtn.SetActive(true);
                WaitingTime.SetActive(false);
                TimerShowDailyPanel.gameObject.SetActive(false);
            }


            // While the wheel is ready, every tick re-saves the current time, so the next load
            // counts the cooldown from the last ready tick. OldDay in memory is left unchanged.
            string stopTime = Convert.ToString(DateTime.Now);
            PlayerPrefsX.SetString("DailyRewardTime", stopTime);




            // In the first session, if no tick so far saw the countdown running, RefreshTime hides
            // the buttons shown earlier in this same tick and starts a new cooldown instead of
            // offering a spin.
            if (PlayerPrefsX.GetInt("ChanceReward") == 1)
            {
                if(countdownTicks == 0)
                {
                    RefreshTime();
                }
                
            }

        }


    }

    public void OpenWheel()
    {


        Rewardpanel.SetActive(true);

        // Clears the previous spin's amount and flags so each spin starts from a known state.
        // RotateSpeed is left as it is.
        RewardAmount = 0;
        Increment = false;
        Decrement = false;
        spin = false;

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("SpinWheel:ReadySpin:BtnClicked");
    }

    public void RefreshTime()
    {
        // Saves now and reads it back, so OldDay is built from the same stored text that Start
        // would parse on the next load.
        string stopTime = Convert.ToString(DateTime.Now);
        PlayerPrefsX.SetString("DailyRewardTime", stopTime);

        string savedTime = PlayerPrefsX.GetString("DailyRewardTime");

        // Raising countdownTicks keeps the first-session check in TimerReward from calling this
        // method again.
        countdownTicks = countdownTicks + 1;
        OpenWheelButton.SetActive(false);
        DailyRewardSpinBtn.SetActive(false);
        WaitingTime.SetActive(true);
        TimerShowDailyPanel.gameObject.SetActive(true);
        try
        {
            OldDay = Convert.ToDateTime(savedTime);
        }
        catch (Exception e)
        {
            OldDay = DateTime.Now;
            stopTime = Convert.ToString(OldDay);
            PlayerPrefsX.SetString("DailyRewardTime", stopTime);

        }

        NewDate = DateTime.Now;

        OldDay = OldDay.AddHours(NumberOfHours);
        OldDay = OldDay.AddMinutes(NumberOfMinutes);
        OldDay = OldDay.AddSeconds(NumberOfSeconds);
    }
    /// <summary>
    /// Starts a spin. The speed rises toward a random peakSpeed in the range 230 to 329, because
    /// the int overload of Random.Range excludes its upper bound. The speed then falls to zero.
    /// </summary>
    public void SpinWheel()
    {

		UnityAdReady = false;
		TaplighAdReady = false;

		UnityAdLoad ();

        ShowCrsAd = false;

        // The counter is incremented before GASpinCounter reads it, so the first spin reports
        // milestone 1.
        PlayerPrefsX.SetInt("SpinWheel", PlayerPrefsX.GetInt("SpinWheel") + 1);
        GASpinCounter();

        spin = true;
        Increment = true;
        Decrement = false;

        peakSpeed = UnityEngine.Random.Range(230, 330);

        // The sound plays from the start of the spin; OffEverything disables it again.
        Rewardpanel.GetComponent<AudioSource>().enabled = true;

        // Hiding the spin button stops a second spin from starting while this one runs.
        SpinButton.SetActive(false);
    }

    public void UnityAdLoad()
    {
        


    }

    public void TaplighAdLoad()
    {
        



    }


    void FixedUpdate()
    {

        if (spin)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each step turns the
            // wheel by speed times step. The minus sign sets the direction of turn.
            Wheel.transform.Rotate(0f, 0f, -RotateSpeed * Time.deltaTime);

            if (Increment == true)
            {
                // Speed changes per fixed step, not per second. From 0 with peakSpeed 230, the
                // 77th step takes speed from 228 to 231, which switches to decrement and leaves
                // 230 after that step; 230 more steps then reach 0.
                RotateSpeed = RotateSpeed + 3f;
            }

            // The rise stops once speed reaches peakSpeed. From then on only the decrement applies.
            if (RotateSpeed >= peakSpeed)
            {
                Increment = false;
                Decrement = true;
            }

            if (Decrement == true)
            {
                RotateSpeed = RotateSpeed - 1f;
            }

            // Reward runs once, on the step where speed reaches zero, because spin is cleared in
            // that same step.
            if (RotateSpeed <= 0f)
            {
                Reward();

                spin = false;
            }
        }






    }

    void Reward()
    {


        // Eight 45-degree sectors, bounded at 22.5 plus multiples of 45. Because eulerAngles.z
        // lies in 0 to 360, index 7 covers both 337.5 to 360 and 0 to 22.5. Indices 2, 5 and 7 pay
        // Diamond. Example: z = 100 falls in 67.5 to 112.5 and gives RewardNumber[5] as Diamond.
        if (Wheel.transform.eulerAngles.z >= 292.5 && Wheel.transform.eulerAngles.z < 337.5)
        {
            RewardAmount = RewardNumber[0];
            rewardType = "Currency";
        }
        else if (Wheel.transform.eulerAngles.z >= 247.5 && Wheel.transform.eulerAngles.z < 292.5)
        {
            RewardAmount = RewardNumber[1];
            rewardType = "Currency";
        }
        else if (Wheel.transform.eulerAngles.z >= 202.5 && Wheel.transform.eulerAngles.z < 247.5)
        {
            RewardAmount = RewardNumber[2];
            rewardType = "Diamond";
        }
        else if (Wheel.transform.eulerAngles.z >= 157.5 && Wheel.transform.eulerAngles.z < 202.5)
        {
            RewardAmount = RewardNumber[3];
            rewardType = "Currency";
        }
        else if (Wheel.transform.eulerAngles.z >= 112.5 && Wheel.transform.eulerAngles.z < 157.5)
        {
            RewardAmount = RewardNumber[4];
            rewardType = "Currency";
        }
        else if (Wheel.transform.eulerAngles.z >= 67.5 && Wheel.transform.eulerAngles.z < 112.5)
        {
            RewardAmount = RewardNumber[5];
            rewardType = "Diamond";
        }
        else if (Wheel.transform.eulerAngles.z >= 22.5 && Wheel.transform.eulerAngles.z < 67.5)
        {
            RewardAmount = RewardNumber[6];
            rewardType = "Currency";
        }
        else if (Wheel.transform.eulerAngles.z >= 0 && Wheel.transform.eulerAngles.z < 22.5)
        {
            RewardAmount = RewardNumber[7];
            rewardType = "Diamond";
        }
        else if (Wheel.transform.eulerAngles.z >= 337.5 && Wheel.transform.eulerAngles.z <= 360f)
        {
            RewardAmount = RewardNumber[7];
            rewardType = "Diamond";
        }


        // Result runs one second after the wheel stops.
        Invoke("Result", 1f);

    }

    void Result()
    {

        // Shows both offers at once: the plain amount and double the amount, each with the icon
        // for rewardType. The icons are hidden again only in OffEverything.
        SpinButton.SetActive(false);
        Wheel.SetActive(false);
        Arrow.SetActive(false);

        NormalResult.gameObject.SetActive(true);
        ClaimRewardButton.SetActive(true);
        NormalResult.text = RewardAmount.ToString();
        switch (rewardType)
        {
            case "Diamond":
                RewardImageDiamond.SetActive(true);
                break;
            case "Currency":
                RewardImageCurrency.SetActive(true);
                break;
        }


        DoubleResult.gameObject.SetActive(true);
        ClaimRewardButtonVT.SetActive(true);
        DoubleResult.text = (RewardAmount * 2).ToString();
        if (rewardType == "Diamond")
        {
            RewardImageDiamondVT.SetActive(true);
        }
        else if (rewardType == "Currency")
        {
            RewardImageCurrencyVT.SetActive(true);
        }

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("SpinWheel:ReadyReward:VideoBtnShown");


    }

    public void claimRewardNormal()
    {
        if (rewardType == "Diamond")
        {
            // Credits the saved balance named by rewardType with the amount Reward chose.
            PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + RewardAmount);
        }

        if (rewardType == "Currency")
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + RewardAmount);
        }


        OffEverything();

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("SpinWheel:ReadyReward:NormalBtnClicked");


    }
    void OffEverything()
    {
        Rewardpanel.SetActive(false);
        SpinButton.SetActive(true);
        Wheel.SetActive(true);
        Arrow.SetActive(true);

        NormalResult.gameObject.SetActive(false);
        DoubleResult.gameObject.SetActive(false);

        Rewardpanel.GetComponent<AudioSource>().enabled = false;



        RewardImageCurrency.SetActive(false);
        RewardImageDiamond.SetActive(false);
        RewardImageCurrencyVT.SetActive(false);
        RewardImageDiamondVT.SetActive(false);

        ClaimRewardButton.SetActive(false);
        ClaimRewardButtonVT.SetActive(false);

        DailyRewardSpinBtn.SetActive(false);

        // Restarting the cooldown here hides the spin buttons after any claim, normal or doubled.
        RefreshTime();
        // When TutorialLevel is 2, the tutorial object is told that the reward panel has closed.
        if(PlayerPrefsX.GetInt("TutorialLevel")==2)
            Tutorial0203.GetComponent<MenuTutorial02_03>().A2CloseReward();

    }

    public void ShowAd()
    {
        ShowCrsAd = true;
        GetReward();

    }

    public void GetReward()
    {
        if (ShowCrsAd)
        {
			print ("test");

            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("SpinWheel:ReadyReward:VideoBtnClicked");

            if (rewardType == "Diamond")
            {
                // Pays twice RewardAmount, matching the DoubleResult text shown by Result.
                PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + RewardAmount*2);
            }

            if (rewardType == "Currency")
            {
                PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + RewardAmount*2);
            }

            PlayerPrefsX.SetInt("SpinWheelRewardDoubled", PlayerPrefsX.GetInt("SpinWheelRewardDoubled") + 1);

            OffEverything();

            ShowCrsAd = false;
        }

    }




    void GASpinCounter()
    {
        int count = PlayerPrefsX.GetInt("SpinWheel");
        // An event fires only when the count equals one of these values: spin 12 sends nothing,
        // while spin 15 sends SpinWheel:SpinCounter:15.
        List<int> milestones = new List<int> { 1, 2, 3, 4, 5,6,7,8,9,10,15,20,25,30,40,50,75,100,150,200,300,400,500,750,1000,2000,5000,7500,10000 };
        if (milestones.Contains(count)) { GameAnalyticsSDK.GameAnalytics.NewDesignEvent("SpinWheel:SpinCounter:" + count.ToString()); }
    }

}
