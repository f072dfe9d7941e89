/*
 * Tests ChanceRewardSystem, the prize wheel: the cooldown read from the saved DailyRewardTime,
 * spinning, which sector prize a resting angle gives, paying it once either normally or doubled,
 * and the hand-off to the tutorial at TutorialLevel 2. Wheel unlocks the wheel and saves a
 * last-reward time some hours back, or none when the argument is 0. It sets eight sector prizes,
 * each with its own Text, and a one-hour cooldown, then runs 1.1 s so the timer and buttons
 * update. StopAt places the wheel at an angle and sets spin, so the next 1.1 s settles on that
 * sector.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J09_PrizeWheelTests : Scene
{
    private static ChanceRewardSystem Wheel(double savedHoursAgo = 2)
    {
        PlayerPrefs.SetInt("ChanceReward", 1);
        // Two hours back is past the one-hour NumberOfHours, so the wheel is ready. With 0 nothing
        // is saved, and the wheel is expected locked with a full hour left.
        if (savedHoursAgo > 0) PlayerPrefs.SetString("DailyRewardTime", Convert.ToString(DateTime.Now.AddHours(-savedHoursAgo)));
        ChanceRewardSystem c = Make<ChanceRewardSystem>(c =>
        {
            c.RewardNumber = new[] { 10, 20, 30, 40, 50, 60, 70, 80 };
            c.RewardText = c.RewardNumber.Select(n => new GameObject().AddComponent<Text>()).ToArray();
            c.Rewardpanel.AddComponent<AudioSource>();
            c.NumberOfHours = 1;
            c.NumberOfSeconds = 5;
            foreach (GameObject g in new[] { c.Rewardpanel, c.RewardImageCurrency, c.RewardImageDiamond }) g.SetActive(false);
        });
        EngineLoop.Run(1.1f);
        return c;
    }

    private static void StopAt(ChanceRewardSystem c, float angle)
    {
        c.Wheel.transform.eulerAngles = new Vector3(0f, 0f, angle);
        c.spin = true;
        EngineLoop.Run(1.1f);
    }

    [Fact]
    public void J09_UnlockedWheel_SpinsStopsAndPaysItsPrize_ThenCoolsDown()
    {
        ChanceRewardSystem c = Wheel();
        Assert.Equal((true, false), (c.OpenWheelButton.activeSelf, c.WaitingTime.activeSelf));
        c.OpenWheel();
        c.SpinWheel();
        // Spinning plays the panel's audio, hides the spin button and counts one spin.
        Assert.Equal((true, false, 1), (c.Rewardpanel.GetComponent<AudioSource>().enabled, c.SpinButton.activeSelf, Pref("SpinWheel")));
        EngineLoop.Run(15f);
        // The shown prize must be one of the sector values, and the doubled offer must be exactly
        // twice it.
        int prize = int.Parse(c.NormalResult.text);
        Assert.Contains(prize, c.RewardNumber);
        Assert.Equal((prize * 2).ToString(), c.DoubleResult.text);
        c.claimRewardNormal();
        // A normal claim pays into exactly one of Currency or Diamond, so their sum equals the
        // prize.
        Assert.Equal(prize, Pref("Currency") + Pref("Diamond"));
        Assert.Equal((false, false, true), (c.Rewardpanel.activeSelf, c.OpenWheelButton.activeSelf, c.WaitingTime.activeSelf));
        Assert.Equal(new[] { "SpinWheel:ReadySpin:BtnShown", "SpinWheel:ReadySpin:BtnClicked", "SpinWheel:SpinCounter:1",
            "SpinWheel:ReadyReward:VideoBtnShown", "SpinWheel:ReadyReward:NormalBtnClicked" }, Events);
        EngineLoop.Run(1f);
        // After the claim, the cooldown restarts at one hour.
        Assert.StartsWith("1:0:0", c.TimerShow.text);
    }

    [Fact]
    public void J09_Cooldown_CountsDownWithWheelLocked()
    {
        ChanceRewardSystem c = Wheel(0);
        Assert.StartsWith("1:0:0", c.TimerShow.text);
        Assert.Equal((false, true), (c.OpenWheelButton.activeSelf, c.WaitingTime.activeSelf));
        Assert.Empty(Events);
    }

    [Theory]
    [InlineData(300f, "10", false)]
    [InlineData(230f, "30", true)]
    [InlineData(180f, "40", false)]
    [InlineData(90f, "60", true)]
    [InlineData(10f, "80", true)]
    [InlineData(350f, "80", true)]
    public void J09_RestingAngle_PicksSectorPrize(float angle, string prize, bool diamond)
    {
        ChanceRewardSystem c = Wheel();
        StopAt(c, angle);
        Assert.Equal((prize, diamond, !diamond), (c.NormalResult.text, c.RewardImageDiamond.activeSelf, c.RewardImageCurrency.activeSelf));
    }

    [Theory]
    [InlineData(300f, false, "Currency", 10)]
    [InlineData(90f, true, "Diamond", 120)]
    public void J09_Claim_PaysNormalOrDoubledOnce(float angle, bool doubled, string key, int paid)
    {
        ChanceRewardSystem c = Wheel();
        StopAt(c, angle);
        if (doubled) c.ShowAd();
        else c.claimRewardNormal();
        c.GetReward();
        Assert.Equal((paid, doubled ? 1 : 0), (Pref(key), Pref("SpinWheelRewardDoubled")));
        Assert.Equal((false, false), (c.ClaimRewardButton.activeSelf, c.ClaimRewardButtonVT.activeSelf));
    }

    [Fact]
    public void J09_TutorialLevel2_OpensWheel_AndClaimTellsTutorial()
    {
        ChanceRewardSystem c = Wheel();
        PlayerPrefs.SetInt("TutorialLevel", 2);
        MenuTutorial02_03 t = Make<MenuTutorial02_03>(t =>
        {
            // The tutorial expects the wheel object at index 2 of its eight Level entries.
            t.Level = Enumerable.Range(0, 8).Select(i => i == 2 ? c.gameObject : new GameObject()).ToArray();
            t.ButtonWheel.AddComponent<Button>();
            t.ParisaTuts = new[] { "p0", "p1" };
        });
        c.Tutorial0203 = t.gameObject;
        // One step with TutorialLevel 2 is expected to open the reward panel by itself.
        EngineLoop.Step();
        Assert.True(c.Rewardpanel.activeSelf);
        StopAt(c, 300f);
        c.claimRewardNormal();
        // Claiming moves the tutorial to its second line and disables the wheel button. About 4 s
        // later TutorialLevel rises to 3.
        Assert.Equal(("p1", false), (t.text2.text, t.ButtonWheel.GetComponent<Button>().enabled));
        EngineLoop.Run(4.1f);
        Assert.Equal(3, Pref("TutorialLevel"));
    }
}
