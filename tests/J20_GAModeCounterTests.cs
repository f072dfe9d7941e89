/*
 * Checks analytics counters. Each call raises a stored count that is sent only at milestones. The
 * driving-rate call also sends the XP bucket once per change.
 */
using UnityEngine;
using Xunit;

public class J20_GAModeCounterTests : Scene
{
    [Fact]
    public void J20_CountersSendMilestones_XpBucketOnce()
    {
        PlayerPrefs.SetInt("XP", 12345);
        GAModeCounter ga = Make<GAModeCounter>();
        ga.GAModeNight();
        ga.GAProfileDrivingRate();
        ga.GAProfileDrivingRate();
        PlayerPrefs.SetInt("XP", 15000);
        ga.GAProfileDrivingRate();
        // XP 12345 goes out as bucket 10000. The second call sends no bucket, and 15000 later
        // sends its own, leaving GAXP at 15000.
        Assert.Equal(new[] { "ModeSelect:Night", "ProfilePanel:Counter:DrivingRate:1", "ProfilePanel:DrivingRate:10000", "ProfilePanel:Counter:DrivingRate:2",
            "ProfilePanel:Counter:DrivingRate:3", "ProfilePanel:DrivingRate:15000" }, Events);
        Assert.Equal((3, 15000), (Pref("ProfileDrivingRate"), Pref("GAXP")));
    }

    [Fact]
    public void J20_CountSentOnlyAtMilestones()
    {
        GAModeCounter ga = Make<GAModeCounter>();
        for (int k = 0; k < 6; k++) ga.GALeaderBoardWeekly();
        // Six calls send counts 1 to 4 and then 6, skipping 5.
        Assert.Equal(new[] { "LeaderBoard:WeeklyPanel:1", "LeaderBoard:WeeklyPanel:2", "LeaderBoard:WeeklyPanel:3",
            "LeaderBoard:WeeklyPanel:4", "LeaderBoard:WeeklyPanel:6" }, Events);
    }

    /// <summary>
    /// 149999 XP falls in bucket 100000, while 5000000 sends no bucket at all.
    /// </summary>
    [Theory]
    [InlineData(149999, "ProfilePanel:DrivingRate:100000")]
    [InlineData(5000000, null)]
    public void J20_LargeXp_WideBuckets_TopUnreported(int xp, string bucket)
    {
        PlayerPrefs.SetInt("ProfileDrivingRate", 4);
        PlayerPrefs.SetInt("XP", xp);
        Make<GAModeCounter>().GAProfileDrivingRate();
        Assert.Equal(bucket == null ? new string[0] : new[] { bucket }, Events);
    }
}
