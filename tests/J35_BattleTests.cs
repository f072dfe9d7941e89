/*
 * Tests for BattleMainPanel and BattleDetailedInfo. The Diamond pref controls whether a new match
 * may start. A spinner object under a parent named "Loading" stands for the matchmaking indicator.
 * The tests switch between the current-matches and finished-matches panels and check match
 * details.
 */
using System.Linq;
using Highway_Racer.Scripts;
using UnityEngine;
using Xunit;

public class J35_BattleTests : Scene
{
    private static GameObject spinner;

    private static BattleMainPanel Battle(int diamonds = 0)
    {
        PlayerPrefsX.SetInt("Diamond", diamonds);
        spinner = new GameObject("Spinner");
        spinner.transform.SetParent(new GameObject("Loading").transform);
        // The spinner starts hidden, so it being shown proves matchmaking began.
        spinner.SetActive(false);
        return Make<BattleMainPanel>(b => { b.NoDimondPanel.SetActive(false); b.CurrentMatchesPanel.SetActive(false); });
    }

    [Fact]
    public void J35_BattlePanel_ShowsWinsAndCurrentMatches_BlocksNewMatchWithoutDiamonds_DetailsFilled()
    {
        BattleMainPanel battle = Battle();
        Assert.False(battle.FinishedMatchesPanel.activeSelf);
        // The win counter reads "3". The current-matches panel opens, and only the
        // finished-matches tab button stays visible.
        battle.CheckCurrentMatches();
        Assert.Equal("3", battle.WinNumbersCounterText.text);
        Assert.Equal((true, false, true), (battle.CurrentMatchesPanel.activeSelf, battle.CurrentMatchesBtn.activeSelf, battle.FinishedMatchesBtn.activeSelf));
        // With 0 diamonds, a new match shows the no-diamond panel and the spinner stays hidden.
        battle.StartNewMatchBtn();
        Assert.True(battle.NoDimondPanel.activeSelf);
        Assert.False(spinner.activeSelf);
        // Thirteen icons let the info panel pick index 0 for your car and index 12 for the
        // opponent.
        Sprite[] icons = Enumerable.Range(0, 13).Select(i => new Sprite()).ToArray();
        BattleDetailedInfo info = Make<BattleDetailedInfo>(d => d.CarIcon = icons);
        Assert.Equal(("PlayerOne", "PlayerTwo", "6500"), (info.YourName.text, info.OpponentName.text, info.PotDiamond.text));
        Assert.Equal((icons[0], icons[12]), (info.YourCar.sprite, info.OpponentCar.sprite));
    }

    [Theory]
    [InlineData(299, false)]
    [InlineData(300, true)]
    public void J35_NewMatch_Needs300Diamonds(int diamonds, bool searching)
    {
        BattleMainPanel battle = Battle(diamonds);
        battle.StartNewMatchBtn();
        Assert.Equal((!searching, searching), (battle.NoDimondPanel.activeSelf, spinner.activeSelf));
        // Starting a search does not spend diamonds; the pref keeps its value.
        Assert.Equal(diamonds, Pref("Diamond"));
    }

    [Fact]
    public void J35_Cancel_HidesSearch_AndCurrentMatchesRecheckEvery30s()
    {
        BattleMainPanel battle = Battle(300);
        battle.StartNewMatchBtn();
        battle.CancelMatchMaking();
        Assert.Equal((false, false, true), (spinner.activeSelf, battle.MatchMakingPanel.activeSelf, battle.CurrentMatchesPanel.activeSelf));
        // WinNumbers is hidden so that the 30 s recheck, which shows it again, can be detected.
        battle.WinNumbers.SetActive(false);
        EngineLoop.Run(29.9f);
        Assert.False(battle.WinNumbers.activeSelf);
        EngineLoop.Run(0.2f);
        Assert.True(battle.WinNumbers.activeSelf);
    }

    [Fact]
    public void J35_FinishedPanelOpen_KeepsTabsUntilCurrentTabChosen()
    {
        BattleMainPanel battle = Battle();
        // While the finished panel is open, CheckCurrentMatches does not open the current panel.
        // Choosing the current tab switches the two.
        battle.FinishedMatchesPanel.SetActive(true);
        battle.CheckCurrentMatches();
        Assert.False(battle.CurrentMatchesPanel.activeSelf);
        battle.CurrentMatchesPanelBtn();
        Assert.Equal((false, true), (battle.FinishedMatchesPanel.activeSelf, battle.CurrentMatchesPanel.activeSelf));
    }
}
