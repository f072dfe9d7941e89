/*
 * Sends GameAnalytics design events for menu actions, after Awake initializes the SDK. Plain
 * handlers send one fixed event per call. Profile and leaderboard handlers first increment a saved
 * per-action counter and send a counter event only when it reaches a milestone.
 * GAProfileDrivingRate also reports the saved XP rounded down to a bucket, and sends it only when
 * the bucket differs from the one last stored under GAXP.
 */
using GameAnalyticsSDK;
using Highway_Racer.Scripts;
using System.Collections.Generic;
using UnityEngine;

public class GAModeCounter : MonoBehaviour {
    private void Awake()
    {
        GameAnalytics.Initialize();
    }

    public void GAModeNight()
    {
        GameAnalytics.NewDesignEvent("ModeSelect:Night");
    }

    public void GAModeSunny()
    {
        GameAnalytics.NewDesignEvent("ModeSelect:Sunny");
    }

    public void GAModeOneWay()
    {
        GameAnalytics.NewDesignEvent("ModeSelect:OneWay");
    }

    public void GAModeTwoWay()
    {
        GameAnalytics.NewDesignEvent("ModeSelect:TwoWay");
    }

    public void GAProfileDrivingRate()
    {
        // The counter is saved before it is read, so the first call reports 1.
        PlayerPrefsX.SetInt("ProfileDrivingRate", PlayerPrefsX.GetInt("ProfileDrivingRate") + 1);
        int count = PlayerPrefsX.GetInt("ProfileDrivingRate");
        // The list skips 5, 7 and 9, so the fifth call sends nothing and the sixth sends
        // ProfilePanel:Counter:DrivingRate:6. Milestones thin out as counts grow, so heavy use is
        // reported only at round numbers.
        List<int> milestones = new List<int> { 1, 2, 3, 4, 6, 8, 10,15,20,25,30,40,50,75,100,150,200,300,400,500,750,1000,2000,5000,10000 };
        if (milestones.Contains(count)) { GameAnalytics.NewDesignEvent("ProfilePanel:Counter:DrivingRate:" + count.ToString()); }

        int xp = PlayerPrefsX.GetInt("XP");

        // XP of 5000000 or more matches neither branch and sends nothing. Integer division
        // truncates toward zero, so negative XP above -5000 also lands in bucket 0.
        if(xp < 100000)
        {
            // Below 100000 XP the buckets are 5000 wide, using integer division: 12345 becomes
            // 10000.
            xp = xp / 5000 * 5000;

            // Comparing against GAXP sends one event per bucket change, however often the panel
            // opens.
            if (PlayerPrefsX.GetInt("GAXP") != xp)
            {
                PlayerPrefsX.SetInt("GAXP", xp);
                GameAnalytics.NewDesignEvent("ProfilePanel:DrivingRate:" + xp.ToString());
            }
        }

        else if(xp < 5000000 && xp >= 100000)
        {
            // From 100000 up, the buckets are 50000 wide: 123456 becomes 100000, and 4999999
            // becomes 4950000.
            xp = xp / 50000 * 50000;

            if (PlayerPrefsX.GetInt("GAXP") != xp)
            {
                PlayerPrefsX.SetInt("GAXP", xp);
                GameAnalytics.NewDesignEvent("ProfilePanel:DrivingRate:" + xp.ToString());
            }
        }
        

    }

    public void GAProfileSkills()
    {
        // Same counting pattern as the driving-rate counter, with its own saved key and event
        // path. Skills, Honors, Account, Stats and Cars all behave this way.
        PlayerPrefsX.SetInt("ProfileSkills", PlayerPrefsX.GetInt("ProfileSkills") + 1);
        int count = PlayerPrefsX.GetInt("ProfileSkills");
        List<int> milestones = new List<int> { 1, 2, 3, 4, 6, 8, 10,15,20,25,30,40,50,75,100,150,200,300,400,500,750,1000,2000,5000,10000 };
        if (milestones.Contains(count)) { GameAnalytics.NewDesignEvent("ProfilePanel:Counter:Skills:" + count.ToString()); }
    }

    public void GAProfileHonors()
    {
        PlayerPrefsX.SetInt("ProfileHonors", PlayerPrefsX.GetInt("ProfileHonors") + 1);
        int count = PlayerPrefsX.GetInt("ProfileHonors");
        List<int> milestones = new List<int> { 1, 2, 3, 4, 6, 8, 10,15,20,25,30,40,50,75,100,150,200,300,400,500,750,1000,2000,5000,10000 };
        if (milestones.Contains(count)) { GameAnalytics.NewDesignEvent("ProfilePanel:Counter:Honors:" + count.ToString()); }
    }

    public void GAProfileAccount()
    {
        PlayerPrefsX.SetInt("ProfileAccount", PlayerPrefsX.GetInt("ProfileAccount") + 1);
        int count = PlayerPrefsX.GetInt("ProfileAccount");
        List<int> milestones = new List<int> { 1, 2, 3, 4, 6, 8, 10,15,20,25,30,40,50,75,100,150,200,300,400,500,750,1000,2000,5000,10000 };
        if (milestones.Contains(count)) { GameAnalytics.NewDesignEvent("ProfilePanel:Counter:Account:" + count.ToString()); }
    }

    public void GAProfileStats()
    {
        PlayerPrefsX.SetInt("ProfileStats", PlayerPrefsX.GetInt("ProfileStats") + 1);
        int count = PlayerPrefsX.GetInt("ProfileStats");
        List<int> milestones = new List<int> { 1, 2, 3, 4, 6, 8, 10,15,20,25,30,40,50,75,100,150,200,300,400,500,750,1000,2000,5000,10000 };
        if (milestones.Contains(count)) { GameAnalytics.NewDesignEvent("ProfilePanel:Counter:Stats:" + count.ToString()); }
    }

    public void GAProfileCars()
    {
        PlayerPrefsX.SetInt("ProfileCars", PlayerPrefsX.GetInt("ProfileCars") + 1);
        int count = PlayerPrefsX.GetInt("ProfileCars");
        List<int> milestones = new List<int> { 1, 2, 3, 4, 6, 8, 10,15,20,25,30,40,50,75,100,150,200,300,400,500,750,1000,2000,5000,10000 };
        if (milestones.Contains(count)) { GameAnalytics.NewDesignEvent("ProfilePanel:Counter:Cars:" + count.ToString()); }
    }

    public void GALeaderBoardTotal()
    {
        // Leaderboard counters use the same milestone list as the profile counters, so the first,
        // second and sixth view are reported but the fifth is not.
        PlayerPrefsX.SetInt("LeaderBoardTotal", PlayerPrefsX.GetInt("LeaderBoardTotal") + 1);
        int count = PlayerPrefsX.GetInt("LeaderBoardTotal");
        List<int> milestones = new List<int> { 1, 2, 3, 4, 6, 8, 10, 15,20,25,30,40,50,75,100,150,200,300,400,500,750,1000,2000,5000,10000 };
        if (milestones.Contains(count)) { GameAnalytics.NewDesignEvent("LeaderBoard:TotalPanel:" + count.ToString()); }
    }

    public void GALeaderBoardWeekly()
    {
        PlayerPrefsX.SetInt("LeaderBoardWeekly", PlayerPrefsX.GetInt("LeaderBoardWeekly") + 1);
        int count = PlayerPrefsX.GetInt("LeaderBoardWeekly");
        List<int> milestones = new List<int> { 1, 2, 3, 4, 6, 8, 10, 15,20,25,30,40,50,75,100,150,200,300,400,500,750,1000,2000,5000,10000 };
        if (milestones.Contains(count)) { GameAnalytics.NewDesignEvent("LeaderBoard:WeeklyPanel:" + count.ToString()); }
    }

    public void GACreditPanel()
    {
        // The handlers from here on send a fixed event name on every call and keep no saved count.
        GameAnalytics.NewDesignEvent("CreditPanel:SirenBtn");
    }


    public void GAShopPanelInsta()
    {
        GameAnalytics.NewDesignEvent("ShopPanel:InstaBtn");
    }
    public void GAShopPanelLS()
    {
        GameAnalytics.NewDesignEvent("ShopPanel:LightSpeedBtnDL");
    }
    public void GABillboardLSDownload()
    {
        GameAnalytics.NewDesignEvent("LightSpeedBillboard:LightSpeedBtnDL");
    }
    public void GAShopPanelComment()
    {
        GameAnalytics.NewDesignEvent("ShopPanel:CommentBtn");
    }
    public void GAShopPanelVideoC()
    {
        GameAnalytics.NewDesignEvent("ShopPanel:VideoCurrenyBtn");
    }
    public void GAShopPanelVideoD()
    {
        GameAnalytics.NewDesignEvent("ShopPanel:VideoDiamondBtn");
    }


    public void GACommentPanelAccept()
    {
        GameAnalytics.NewDesignEvent("CommentPanel:Commented");
    }

    public void GACommentPanelDenied()
    {
        GameAnalytics.NewDesignEvent("CommentPanel:Denied");
    }


}
