/*
 * Tests the bet challenge in RepeatCounter: when a bet is offered based on launch count and
 * tutorial level, the stakes shown for the current currency, and how game over settles an accepted
 * bet. Bet stores currency, RepeatCounter and TutorialLevel, and adds a car tagged Player whose
 * distance, high-speed total and near misses all equal result. It then hides the game-over marker
 * and result panels, sets every bet target to 100, and runs 0.1 s so the offer logic has run. A
 * test triggers settlement by activating CheckGameOver and running the loop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J08_BetChallengeTests : Scene
{
    private static RepeatCounter Bet(int currency, float result = 1000f, int repeat = 0, int tutorial = 0)
    {
        PlayerPrefs.SetInt("Currency", currency);
        PlayerPrefs.SetInt("RepeatCounter", repeat);
        PlayerPrefs.SetInt("TutorialLevel", tutorial);
        GameObject car = new GameObject("Car") { tag = "Player" };
        HR_PlayerHandler run = car.AddComponent<HR_PlayerHandler>();
        run.distance = run.highSpeedTotal = result;
        run.nearMisses = (int)result;
        RepeatCounter r = Make<RepeatCounter>(r =>
        {
            r.HrOptions.AddComponent<HR_OptionsHandler>();
            r.HrCamera.AddComponent<HR_CarCamera>();
            foreach (GameObject g in new[] { r.CheckGameOver, r.betAskPanel, r.ResultWin, r.ResultLose }) g.SetActive(false);
            // With all three targets at 100, a result of 100 meets a target and 99 meets none; the
            // settlement theory relies on this.
            r.DistanceBets = new[] { 100f }; r.HighSpeedBets = new[] { 100f }; r.NearMissBets = new[] { 100 };
            r.ParisaBetSpeach = r.ParisaResultSpeechWin = r.ParisaResultSpeechLose = new[] { "p" };
        });
        EngineLoop.Run(0.1f);
        return r;
    }

    [Fact]
    public void J08_AcceptedBet_WonAtGameOver_AddsDiamondsOnce()
    {
        RepeatCounter r = Bet(7600);
        // With 7600 currency, the offer stakes 3000 currency against a 60 diamond win, and the
        // stored counter rises to 1.
        Assert.Equal((true, false, "3000", "60"), (r.betAskPanel.activeSelf, r.betAskCallButton.activeSelf, r.BetLoseValueText.text, r.BetWinValueText.text));
        Assert.Equal(new[] { "BetPanel:BetAutoAppear", "RepeatCounter:1" }, Events);
        r.BetAccepted();
        Assert.Equal((1, true, false), (Pref("BetAccepted"), r.betInGamePanel.activeSelf, r.betAskPanel.activeSelf));
        r.CheckGameOver.SetActive(true);
        EngineLoop.Run(0.5f);
        // A win pays 60 diamonds, leaves currency unchanged and sets BetWon. The win-type event
        // must be logged only once.
        Assert.Equal((60, 7600, 1), (Pref("Diamond"), Pref("Currency"), Pref("BetWon")));
        Assert.Equal((true, false, "60"), (r.ResultWin.activeSelf, r.betInGamePanel.activeSelf, r.ResultWinDiamondText.text));
        Assert.Equal(new[] { "BetPanel:BetAccepted:1", "CameraMode:TPS" }, Events.Skip(2).Take(2));
        Assert.Single(Events, e => e.StartsWith("BetPanel:BetWinType"));
    }

    [Theory]
    [InlineData(499, "0", "5", false)]
    [InlineData(1249, "200", "5", true)]
    [InlineData(1250, "500", "10", true)]
    [InlineData(2500, "1000", "20", true)]
    [InlineData(70000, "20000", "500", true)]
    public void J08_Stakes_FollowCurrencyBands_AndClamps(int currency, string lose, string win, bool offered)
    {
        RepeatCounter r = Bet(currency);
        Assert.Equal((lose, win, offered), (r.BetLoseValueText.text, r.BetWinValueText.text, r.betAskPanel.activeSelf));
    }

    [Theory]
    [InlineData(4, 0, false, true)]
    [InlineData(3, 0, true, false)]
    [InlineData(3, 1, false, false)]
    public void J08_Offer_ByRepeatCountAndTutorial(int repeat, int tutorial, bool panel, bool button)
    {
        RepeatCounter r = Bet(7600, repeat: repeat, tutorial: tutorial);
        Assert.Equal((panel, button, repeat + 1), (r.betAskPanel.activeSelf, r.betAskCallButton.activeSelf, Pref("RepeatCounter")));
        // Tapping the call button then opens the panel in every row and sets BetCallBtn.
        r.betCallBTN();
        Assert.Equal((true, false, 1), (r.betAskPanel.activeSelf, r.betAskCallButton.activeSelf, Pref("BetCallBtn")));
        Assert.Equal("BetPanel:BetCallBtn:1", Events.Last());
    }

    [Theory]
    [InlineData(100f, true, 7600, 60)]
    [InlineData(99f, true, 4600, 0)]
    [InlineData(99f, false, 7600, 0)]
    public void J08_GameOver_SettlesOnlyAnAcceptedBet(float result, bool accept, int currency, int diamond)
    {
        RepeatCounter r = Bet(7600, result);
        if (accept) r.BetAccepted();
        else r.BetDenied();
        r.CheckGameOver.SetActive(true);
        EngineLoop.Run(1f);
        Assert.Equal((currency, diamond, accept && diamond == 0), (Pref("Currency"), Pref("Diamond"), r.ResultLose.activeSelf));
        Assert.Equal(accept ? 0 : 1, Pref("BetDenied"));
    }
}
