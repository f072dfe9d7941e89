/*
 * Checks the highway tutorial by TutorialLevel. Stage 1 removes the first helicopter, starts the
 * police at 200 and shows the start hints for about 6 s. On game over it moves to stage 2 and
 * shows the final hints c and d. Later stages show no hints and keep the level unchanged.
 */
using UnityEngine;
using Xunit;

public class J25_TutorialManagerHighwayTests : Scene
{
    private static TutorialManagerHighway Manager(int level)
    {
        PlayerPrefs.SetInt("TutorialLevel", level);
        TutorialManagerHighway m = Make<TutorialManagerHighway>(t =>
        {
            t.Tuts = new[] { "a", "b", "c", "d" };
            // The panel starts inactive. The tests activate it and step to bring on the game-over
            // handling.
            t.GameOverPanel.SetActive(false);
            t.PoliceCar.SetActive(false);
            t.PoliceCar.AddComponent<RCC_PoliceCarAI>();
        });
        EngineLoop.Step();
        return m;
    }

    [Fact]
    public void J25_Stage1_HintsHelicopterRemoved_GameOverMovesToStage2()
    {
        TutorialManagerHighway m = Manager(1);
        Assert.False(m.heli1.activeSelf);
        Assert.Equal(200f, m.PoliceCar.GetComponent<RCC_PoliceCarAI>().DistanceToStartFirst);
        Assert.True(m.ParisaStartTutorial.activeSelf);
        Assert.Equal(("a", "b"), (m.text1.text, m.text2.text));
        EngineLoop.Run(6.1f);
        Assert.False(m.ParisaStartTutorial.activeSelf);
        m.GameOverPanel.SetActive(true);
        EngineLoop.Step();
        Assert.Equal(2, Pref("TutorialLevel"));
        Assert.True(m.ParisaFinalTutorial.activeSelf && m.ParisaFinalTutorialBack.activeSelf);
        Assert.Equal(("c", "d"), (m.textFinal1.text, m.textFinal2.text));
    }

    [Fact]
    public void J25_AfterStage1_NoHints_GameOverLeavesLevel()
    {
        TutorialManagerHighway m = Manager(2);
        m.GameOverPanel.SetActive(true);
        EngineLoop.Step();
        Assert.True(m.heli1.activeSelf);
        // At stage 2 the police start distance stays 0 and the helicopter stays active.
        Assert.Equal(0f, m.PoliceCar.GetComponent<RCC_PoliceCarAI>().DistanceToStartFirst);
        Assert.False(m.ParisaStartTutorial.activeSelf || m.ParisaFinalTutorial.activeSelf);
        Assert.Equal(2, Pref("TutorialLevel"));
    }

    /// <summary>
    /// ExitMenu moves level 1 to 2 and leaves level 0 as it is.
    /// </summary>
    [Theory]
    [InlineData(1, 2)]
    [InlineData(0, 0)]
    public void J25_ExitMenu_FinishesOnlyStage1(int level, int after)
    {
        TutorialManagerHighway m = Manager(level);
        m.ExitMenu();
        Assert.Equal(after, Pref("TutorialLevel"));
    }
}
