/*
 * Checks what the new-user button of InitialLoad writes when the saved progress is at level 2 with
 * every tutorial step done. The first true flag among Tutorial_0, Tutorial_1, Tutorial_3 and
 * Tutorial_3_1 decides the new TutorialLevel and whether the done keys are cleared. When no flag
 * is set, the progress stays as it was.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;
using Xunit;

public class J02_TutorialTestStartTests : Scene
{
    /// <summary>
    /// Presses the button halfway through the 1 s LoadTime, then runs 2 s more so that the scene
    /// switch completes.
    /// </summary>
    private static void Click(bool t0 = false, bool t1 = false, bool t2 = false, bool t3 = false, bool t31 = false)
    {
        foreach (string key in new[] { "TutorialProfile", "TutorialShop", "TutorialLeaderboard" }) PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.SetInt("TutorialLevel", 2);
        new GameObject("PlayerPrefsObj").AddComponent<PlayerPrefsController>();
        new GameObject("SessionsObj").AddComponent<SessionController>();
        InitialLoad load = Make<InitialLoad>(l =>
        {
            l.Tip = new[] { "a" }; l.FirstCurrency = 500; l.LoadTime = 1f;
            (l.Tutorial_0, l.Tutorial_1, l.Tutorial_2, l.Tutorial_3, l.Tutorial_3_1) = (t0, t1, t2, t3, t31);
        });
        EngineLoop.Run(0.5f);
        load.OnNewUserBtnClicked();
        EngineLoop.Run(2f);
    }

    [Fact]
    public void J02_TutorialFlag_WritesTutorialKeys_ThenStartsGame()
    {
        Click(t0: true);
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { Pref("TutorialLevel"), Pref("TutorialProfile"), Pref("TutorialShop"), Pref("TutorialLeaderboard") });
        Assert.Equal((500, 6, 0), (Pref("Currency"), Pref("SelectedPlayerCarIndex"), Pref("RepeatCounter")));
        Assert.Equal("HighwayTutorial", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(false, true, false, false, true, 1, 0)]
    [InlineData(false, false, false, true, true, 3, 0)]
    [InlineData(false, false, false, false, true, 3, 1)]
    [InlineData(false, false, false, false, false, 2, 1)]
    public void FirstTrueFlagWins_NoneKeepsProgress(bool t0, bool t1, bool t2, bool t3, bool t31, int level, int done)
    {
        // Rows: t1 beats t31 (level 1, keys cleared); t3 beats t31 (level 3, keys cleared); t31
        // alone gives level 3 but keeps the keys; no flag keeps level 2 and the keys.
        Click(t0, t1, t2, t3, t31);
        Assert.Equal(new[] { level, done, done, done }, new[] { Pref("TutorialLevel"), Pref("TutorialProfile"), Pref("TutorialShop"), Pref("TutorialLeaderboard") });
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
