/*
 * Checks the driving rank panel built from XP. It derives the current rank, the progress bar range
 * and the next-rank text. It lists one row per rank, with claim buttons only on reached reward
 * ranks, and pays each claim once. The panel gets twelve ranks 100 XP apart and a row template
 * whose children sit under DrivingRatePrefab.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J16_ProfileDrivingRateTests : Scene
{
    private static ProfileDrivingRate Panel(int xp, bool inRace = false)
    {
        PlayerPrefs.SetInt("XP", xp);
        return Make<ProfileDrivingRate>(p =>
        {
            p.InRace = inRace;
            // Ranks sit at 0, 100 and so on up to 1100 XP, titled T0 to T1100.
            p.RateXps = Enumerable.Range(0, 12).Select(k => k * 100).ToArray();
            p.RateTitles = p.RateXps.Select(x => "T" + x).ToArray();
            p.RateIcons = new Sprite[12];
            p.Rewards = Enumerable.Range(0, 6).Select(k => new GameObject()).ToArray();
            p.BackReachedColor = Color.black;
            foreach (GameObject g in new[] { p.CurrentRateImage, p.RateImage, p.BackGround, p.BackNumber }) g.AddComponent<Image>();
            foreach (GameObject g in new[] { p.PrefabBtn04, p.PrefabBtn05, p.PrefabBtn06 }) g.AddComponent<RewardButton>();
            foreach (GameObject g in new[] { p.RateTitle.gameObject, p.BackGround, p.PrefabBtn04, p.PrefabBtn05, p.PrefabBtn06, p.RateImage, p.BackNumber }.Concat(p.Rewards))
                g.transform.SetParent(p.DrivingRatePrefab.transform);
        }, "DrivingRatePanel");
    }

    private static RewardButton[] Claims(ProfileDrivingRate p) =>
        p.DrivingRateContent.GetComponentsInChildren<RewardButton>().Where(b => b.gameObject.activeInHierarchy).ToArray();

    /// <summary>
    /// Each name pairs the row's first-child title with the button object's name, for example
    /// T600:PrefabBtn04.
    /// </summary>
    private static string[] Names(RewardButton[] b) =>
        b.Select(x => x.transform.parent.GetChild(0).GetComponent<Text>().text + ":" + x.name).ToArray();

    [Fact]
    public void J16_TopRank_CapsXp_AndEachClaimPaysOnce()
    {
        ProfileDrivingRate p = Panel(5000);
        EngineLoop.Run(0.3f);
        RewardButton[] b = Claims(p);
        // At 5000 XP, claims appear at T600, T800 and T1000. XP is capped at 1000, which shows as
        // rank 11 with the top-rank text instead of a next XP.
        Assert.Equal(new[] { "T600:PrefabBtn04", "T800:PrefabBtn06", "T1000:PrefabBtn05" }, Names(b));
        Assert.Equal((1000, "11", "T1000", "  ! ! !  "), (Pref("XP"), p.CurrentRateNumber.text, p.CurrentRateTitle.text, p.NextRateXp.text));
        b[0].Reward04();
        b[1].Reward06();
        b[2].Reward05();
        // Together the three claims pay 30000 currency and 2000 diamonds, and a used button is
        // hidden.
        Assert.Equal((30000, 2000, false), (Pref("Currency"), Pref("Diamond"), b[0].gameObject.activeSelf));
        p.gameObject.SetActive(false);
        p.gameObject.SetActive(true);
        EngineLoop.Step(0.02f);
        Assert.Equal(11, p.DrivingRateContent.transform.childCount);
        Assert.Empty(Claims(p));
    }

    /// <summary>
    /// At 200 XP the rank is 3, the bar runs from 200 to 300, and 3 of 11 rows are marked reached.
    /// In a race, 1050 XP is kept uncapped, the bar runs from 1000 to 1100 and no rows are built.
    /// </summary>
    [Theory]
    [InlineData(200, false, "3", 200, 300, "300", 200, 11, 3)]
    [InlineData(1050, true, "11", 1000, 1100, "1,100", 1050, 0, 0)]
    public void J16_RankAndBarRangeFromXp(int xp, bool inRace, string rank, int min, int max, string next, int keptXp, int rows, int reached)
    {
        ProfileDrivingRate p = Panel(xp, inRace);
        Transform content = p.DrivingRateContent.transform;
        // A row counts as reached when its second child's image has BackReachedColor, which is
        // black here.
        int lit = Enumerable.Range(0, content.childCount).Count(k => content.GetChild(k).GetChild(1).GetComponent<Image>().color == Color.black);
        Assert.Equal((rank, min, max, (float)xp, next), (p.CurrentRateNumber.text, (int)p.ProgressBar.minValue, (int)p.ProgressBar.maxValue, p.ProgressBar.value, p.NextRateXp.text));
        Assert.Equal((keptXp, rows, reached), (Pref("XP"), content.childCount, lit));
    }

    [Fact]
    public void J16_ClaimShownOnlyForReachedRanks()
    {
        ProfileDrivingRate p = Panel(799);
        Assert.Equal(new[] { "T600:PrefabBtn04" }, Names(Claims(p)));
    }
}
