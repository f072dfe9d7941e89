/*
 * Checks the menu tutorials chosen by TutorialLevel. Level 1 runs the nine-step upgrade
 * walk-through and loads HighwaySunny. Levels 2 and 3 activate the wheel tutorial, which at level
 * 2 ends by raising the level to 3. Steps are inactive objects in Level, and the tests read which
 * indices become active and which hint text shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J26_MenuTutorialTests : Scene
{
    /// <summary>
    /// Builds n inactive objects, so any step the tutorial shows can be read as active.
    /// </summary>
    private static GameObject[] Off(int n) => Enumerable.Range(0, n).Select(i => { GameObject g = new GameObject("L" + i); g.SetActive(false); return g; }).ToArray();
    private static string[] Lines => Enumerable.Range(0, 8).Select(i => "p" + i).ToArray();
    /// <summary>
    /// Returns the comma-separated indices of active steps, or an empty string when none is shown.
    /// </summary>
    private static string Shown(GameObject[] level) => string.Join(",", Enumerable.Range(0, level.Length).Where(i => level[i].activeSelf));

    [Fact]
    public void J26_Level1_MenuTutorialStepsInOrder_LastLoadsRace()
    {
        PlayerPrefs.SetInt("TutorialLevel", 1);
        MenuTutorial01 m = Make<MenuTutorial01>(t => { t.Level = Off(9); t.ParisaTuts = Lines; });
        TutorialManagerMenu menu = Make<TutorialManagerMenu>(g => g.Tutorial01 = m.gameObject);
        EngineLoop.Run(0.3f);
        Assert.True(m.gameObject.activeSelf && !menu.Tutorial02_03.activeSelf);
        Assert.Equal(("p0", "0"), (m.text.text, Shown(m.Level)));
        // Claiming and closing the daily reward hides the talk. About 3 s later, step 2 shows with
        // line p2.
        m.A1ClaimReward();
        m.A2CloseReward();
        Assert.False(m.ParisaTalk.activeSelf);
        EngineLoop.Run(3.1f);
        Assert.Equal(("p2", "2"), (m.text.text, Shown(m.Level)));
        // The five upgrade actions each move one step on, from step 2 to step 7.
        m.A3UpgradeCar();
        m.A4UpgradeEngine();
        m.A5UpgradeHandle();
        m.A6UpgradeBrake();
        m.A7NosOn();
        Assert.Equal(("p7", "7"), (m.text.text, Shown(m.Level)));
        m.A8GoRace();
        Assert.Equal("8", Shown(m.Level));
        m.A9GoRace();
        EngineLoop.Step();
        Assert.Equal("HighwaySunny", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Levels 2 and 3 activate the wheel tutorial object; level 4 activates neither.
    /// </summary>
    [Theory]
    [InlineData(2, false, true)]
    [InlineData(3, false, true)]
    [InlineData(4, false, false)]
    public void J26_TutorialChosenByLevel(int level, bool first, bool wheel)
    {
        PlayerPrefs.SetInt("TutorialLevel", level);
        TutorialManagerMenu menu = Make<TutorialManagerMenu>();
        EngineLoop.Step();
        Assert.Equal((first, wheel), (menu.Tutorial01.activeSelf, menu.Tutorial02_03.activeSelf));
    }

    [Fact]
    public void J26_NoDailyReward_SkipsToCarSelection()
    {
        // With the daily canvas hidden, nothing shows at first, and step 2 appears by 3.3 s.
        MenuTutorial01 m = Make<MenuTutorial01>(t => { t.Level = Off(9); t.ParisaTuts = Lines; t.DailyCanvas.SetActive(false); });
        EngineLoop.Run(0.3f);
        Assert.Equal("", Shown(m.Level));
        Assert.False(m.ParisaTalk.activeSelf);
        EngineLoop.Run(3f);
        Assert.Equal(("p2", "2"), (m.text.text, Shown(m.Level)));
    }

    private static MenuTutorial02_03 Wheel(int level)
    {
        PlayerPrefs.SetInt("TutorialLevel", level);
        MenuTutorial02_03 m = Make<MenuTutorial02_03>(t =>
        {
            t.Level = Off(8);
            // Step 2 carries the wheel reward system with its own inactive reward panel, which
            // level 2 opens at start.
            t.Level[2].AddComponent<ChanceRewardSystem>().Rewardpanel = Off(1)[0];
            t.ButtonWheel.AddComponent<Button>();
            t.ParisaTuts = Lines;
        });
        EngineLoop.Step();
        return m;
    }

    [Fact]
    public void J26_WheelTutorial_OpensWheel_EndsAtLevel3()
    {
        MenuTutorial02_03 m = Wheel(2);
        Assert.True(m.Level[2].GetComponent<ChanceRewardSystem>().Rewardpanel.activeSelf);
        Assert.Equal(("p0", "0"), (m.text1.text, Shown(m.Level)));
        Assert.True(m.ParisaTalk.activeSelf && !m.WheelYellowArrow.activeSelf);
        // Spin shows the yellow arrow and hides step 0. Closing the reward then shows p1 and
        // disables the wheel button while the level stays 2.
        m.A1SpinBtn();
        Assert.True(m.WheelYellowArrow.activeSelf && !m.Level[0].activeSelf);
        m.A2CloseReward();
        Button wheel = m.ButtonWheel.GetComponent<Button>();
        Assert.Equal(("p1", false, 2), (m.text2.text, wheel.enabled, Pref("TutorialLevel")));
        // After 4.1 s the button is enabled again, the level is 3, and every step and the talk are
        // hidden.
        EngineLoop.Run(4.1f);
        Assert.Equal((true, 3), (wheel.enabled, Pref("TutorialLevel")));
        Assert.Equal("", Shown(m.Level));
        Assert.False(m.ParisaTalk.activeSelf);
    }

    [Fact]
    public void J26_WheelTutorial_NotStartedAtLevel3()
    {
        // At level 3 the wheel tutorial starts nothing and sends no events.
        MenuTutorial02_03 m = Wheel(3);
        Assert.False(m.Level[2].GetComponent<ChanceRewardSystem>().Rewardpanel.activeSelf);
        Assert.False(m.ParisaTalk.activeSelf || m.Level[0].activeSelf);
        Assert.Empty(Events);
    }
}
