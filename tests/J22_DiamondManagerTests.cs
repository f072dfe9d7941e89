/*
 * Checks the diamond display. With ResetDiamond set, the balances are replaced by the defaults;
 * otherwise they are kept. The label follows the Diamond value, with group separators, on each
 * frame.
 */
using UnityEngine;
using Xunit;

public class J22_DiamondManagerTests : Scene
{
    [Fact]
    public void J22_ResetSwitch_RestoresDefaults_AndShowsThemWithSeparators()
    {
        PlayerPrefs.SetInt("Diamond", 5);
        PlayerPrefs.SetInt("Currency", 6);
        DiamondManager d = Make<DiamondManager>(m => { m.ResetDiamond = true; m.DefaultDiamond = 12345; m.DefaultCurrency = 700; m.DefaultXp = 30; });
        EngineLoop.Step();
        Assert.Equal((12345, 700, 30), (Pref("Diamond"), Pref("Currency"), Pref("XP")));
        Assert.Equal("12,345", d.Diamond.text);
    }

    [Fact]
    public void J22_WithoutReset_KeepsBalance_AndFollowsItEachFrame()
    {
        PlayerPrefs.SetInt("Diamond", 1234567);
        PlayerPrefs.SetInt("Currency", 9);
        // Without the reset flag, DefaultDiamond 50 is ignored.
        DiamondManager d = Make<DiamondManager>(m => m.DefaultDiamond = 50);
        EngineLoop.Step();
        Assert.Equal("1,234,567", d.Diamond.text);
        Assert.Equal(9, Pref("Currency"));
        // Setting 0 after the first step shows that the label is read again on each frame.
        PlayerPrefs.SetInt("Diamond", 0);
        EngineLoop.Step();
        Assert.Equal("0", d.Diamond.text);
    }
}
