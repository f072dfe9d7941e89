/*
 * Checks how InitialLoad starts the game. A first launch stores the starting balances and opens
 * the tutorial. A later launch keeps the saved balances, clears the per-session counters and opens
 * the main menu. In both cases the scene switch waits for LoadTime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;
using Xunit;

public class J01_LoadingTests : Scene
{
    /// <summary>
    /// In the tests below, a tutorialLevel of 0 leads to HighwayTutorial and 1 leads to MainMenu,
    /// and a first launch must store the 500 and the 7 as Currency and Diamond.
    /// </summary>
    private static InitialLoad Loader(int tutorialLevel = 0)
    {
        PlayerPrefs.SetInt("TutorialLevel", tutorialLevel);
        new GameObject("PlayerPrefsObj").AddComponent<PlayerPrefsController>();
        new GameObject("SessionsObj").AddComponent<SessionController>();
        return Make<InitialLoad>(l => { l.Tip = new[] { "a", "b" }; l.FirstCurrency = 500; l.FirstDiamond = 7; l.LoadTime = 1f; });
    }

    [Fact]
    public void J01_FirstLaunch_GrantsStartState_AndLoadsTutorial()
    {
        InitialLoad load = Loader();
        EngineLoop.Run(2f);
        Assert.Contains(load.TipText.text, new[] { "a", "b" });
        Assert.Equal((1, 500, 7, 6), (Pref("StartGame"), Pref("Currency"), Pref("Diamond"), Pref("SelectedPlayerCarIndex")));
        // On a first launch the StartGame event carries its count, while a later launch sends
        // plain StartGame.
        Assert.Equal(new[] { "StartGame:1" }, Events);
        Assert.Equal("HighwayTutorial", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LaterLaunch_KeepsBalances_ResetsSessionCounters_AndLoadsMenu()
    {
        foreach ((string key, int value) in new[] { ("StartGame", 4), ("Currency", 123), ("Diamond", 9), ("XP", 50), ("SelectedPlayerCarIndex", 2),
            ("RepeatCounter", 3), ("HomeVisitCounter", 2), ("CommentAsk", 1), ("ChanceReward", 1) })
            PlayerPrefs.SetInt(key, value);
        Loader(1);
        EngineLoop.Run(2f);
        Assert.Equal((5, 123, 9, 50, 2), (Pref("StartGame"), Pref("Currency"), Pref("Diamond"), Pref("XP"), Pref("SelectedPlayerCarIndex")));
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { Pref("RepeatCounter"), Pref("HomeVisitCounter"), Pref("CommentAsk"), Pref("ChanceReward") });
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Pref("Divo(Clone)NOS"), Pref("Divo(Clone)Turbo"), Pref("Lamborghini(Clone)NOS"), Pref("Lamborghini(Clone)Turbo") });
        Assert.Equal(new[] { "StartGame" }, Events);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadWaitsLoadTime_ThenFillsBar_BeforeSwitching()
    {
        // Names the scene beforehand, so that an unchanged name proves no switch has happened yet.
        SceneManager.SetActiveScene("RalmevanLoad");
        InitialLoad load = Loader();
        // At 0.9 s the run is still inside the 1 s LoadTime, so nothing may have started: the same
        // scene, an empty bar and no event.
        EngineLoop.Run(0.9f);
        Assert.Equal(("RalmevanLoad", 0f), (SceneManager.GetActiveScene().name, load._progressBar.value));
        Assert.Empty(Events);
        // Another 0.2 s brings the total to 1.1 s, past LoadTime, which gives the asynchronous
        // load enough frames to move the bar and finish.
        EngineLoop.Run(0.2f);
        Assert.InRange(load._progressBar.value, 0.5f, 0.9f);
        Assert.Equal("HighwayTutorial", SceneManager.GetActiveScene().name);
    }
}
