using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;
using Xunit;

public class J01_LoadingTests : Scene
{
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
        Assert.Equal(new[] { "StartGame:1" }, Events);
        Assert.Equal("HighwayTutorial", SceneManager.GetActiveScene().name);
    }
}
