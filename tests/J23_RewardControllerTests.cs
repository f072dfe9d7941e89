/*
 * Checks the leaderboard reward. Ranks 1, 2 and 3 pay their own amounts, 4 to 10 pay 5000 coins
 * and 500 diamonds, and other ranks pay nothing. The panel closes either way.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class J23_RewardControllerTests : Scene
{
    private static RewardController Panel(int rank)
    {
        PlayerPrefs.SetInt("Currency", 100);
        PlayerPrefs.SetInt("Diamond", 10);
        RewardController r = Make<RewardController>();
        // The rank is a private field, so it is set by reflection. If the field is renamed,
        // GetField returns null and this line throws.
        typeof(RewardController).GetField("_myRankValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(r, rank);
        return r;
    }

    /// <summary>
    /// Rank 0 pays nothing, the same as ranks past 10.
    /// </summary>
    [Theory]
    [InlineData(1, 30000, 3000)]
    [InlineData(2, 20000, 2000)]
    [InlineData(3, 10000, 1000)]
    [InlineData(4, 5000, 500)]
    [InlineData(10, 5000, 500)]
    [InlineData(11, 0, 0)]
    [InlineData(0, 0, 0)]
    public void J23_RewardByRankBand_PanelAlwaysCloses(int rank, int coins, int diamonds)
    {
        RewardController r = Panel(rank);
        r.OnGetRewardBtnClicked();
        Assert.Equal((100 + coins, 10 + diamonds), (Pref("Currency"), Pref("Diamond")));
        Assert.False(r.RewardPanel.activeSelf);
    }

    [Fact]
    public void J23_Dismiss_ClosesWithoutPaying()
    {
        RewardController r = Panel(1);
        r.OnDismisBtnClicked();
        Assert.Equal((100, 10), (Pref("Currency"), Pref("Diamond")));
        Assert.False(r.RewardPanel.activeSelf);
    }
}
