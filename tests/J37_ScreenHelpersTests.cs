/*
 * Tests for small screen helpers. They print the selected car name and show a random talk line.
 * They also cover a panel back button, a link opener, a spinner, Escape pausing, an ad billboard
 * opened by touch, and a reset that clears prefs and loads a scene.
 */
using System;
using System.IO;
using Highway_Racer.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J37_ScreenHelpersTests : Scene
{
    [Fact]
    public void J37_Helpers_PrintCar_Talk_ClosePanel_OpenLink_Spin_Pause_Reset()
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured so the printed car name can be checked. It is restored before
        // the asserts so later output is not swallowed.
        Console.SetOut(log);
        // Index 1 selects "Peykan" from the two names.
        PlayerPrefsX.SetInt("SelectedPlayerCarIndex", 1);
        CarNames names = Make<CarNames>(c => c.carNames = new[] { "Pride", "Peykan" });
        ParisaRandomTalks talk = Make<ParisaRandomTalks>(p => p.Talks = new[] { "Hi", "Go" });
        PanelBackBtn back = Make<PanelBackBtn>(b => b.Panel.SetActive(false));
        rotate spin = Make<rotate>();
        Make<PauseGame>();
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.Run(0.2f);
        Console.SetOut(console);
        Assert.Equal(1, names.i);
        Assert.Contains("Peykan", log.ToString());
        Assert.Contains(talk.parisaText.text, new[] { "Hi", "Go" });
        // After 0.2 s the spinner has turned 10 degrees about z.
        Assert.Equal(10f, spin.transform.eulerAngles.z, 2);
        // A single Escape press pauses the game with time scale 0.
        Assert.Equal(0f, Time.timeScale);
        // OpenPanel shows the panel; ClosePanel then hides the button's own object and leaves the
        // panel shown.
        back.OpenPanel();
        back.ClosePanel();
        Assert.Equal((true, false), (back.Panel.activeSelf, back.gameObject.activeSelf));
        Make<OpenUrl>(o => o.insta = "https://instagram.com/x").OpenInsta();
        Assert.Equal("https://instagram.com/x", Application.lastUrl);
        Make<ResetGameBribeza>().reset();
        EngineLoop.Step();
        // Pref returns 0 for a missing key, so HasKey confirms the reset deleted the index. The
        // new scene is only active after a step.
        Assert.Equal((0, false, "RalmevanLoad"), (Pref("SelectedPlayerCarIndex"), PlayerPrefs.HasKey("SelectedPlayerCarIndex"), SceneManager.GetActiveScene().name));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void J37_Billboard_OpensPanelOnlyWhenTouchable(bool touchable)
    {
        ADBillboard board = Make<ADBillboard>(b => { b._touch = touchable; b.UIPanel.SetActive(false); });
        // MouseDown opens the billboard's panel only when _touch is set.
        Make<touchMenu>(t => t.BillBoard = board.gameObject).MouseDown();
        Assert.Equal(touchable, board.UIPanel.activeSelf);
    }

    [Fact]
    public void J37_SecondEscape_ResumesGame()
    {
        Make<PauseGame>();
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.Step();
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.Step();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J37_Talk_PicksEveryLineAcrossEnables()
    {
        ParisaRandomTalks talk = Make<ParisaRandomTalks>(p => p.Talks = new[] { "A", "B", "C" });
        string seen = "";
        for (int n = 0; n < 60; n++)
        {
            talk.gameObject.SetActive(false);
            talk.gameObject.SetActive(true);
            if (!seen.Contains(talk.parisaText.text)) seen += talk.parisaText.text;
        }
        Assert.Equal(3, seen.Length);
    }
}
