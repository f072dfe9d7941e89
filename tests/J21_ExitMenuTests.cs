/*
 * Checks the Escape-key exit prompt and its analytics events. Escape opens the prompt, and a
 * second Escape closes it after 0.8 s but not at 0.5 s. The yes and no buttons quit or close.
 */
using UnityEngine;
using Xunit;

public class J21_ExitMenuTests : Scene
{
    private static ExitMenu Menu()
    {
        ExitMenu m = Make<ExitMenu>(e => e.Exitpanel.SetActive(false));
        EngineLoop.Step();
        return m;
    }

    private static void Escape()
    {
        // The key is pressed, then one engine step lets the menu see it.
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.Step();
    }

    [Fact]
    public void J21_EscapeOpens_LaterEscapeCloses_QuitReachesApplication()
    {
        ExitMenu m = Menu();
        Escape();
        Assert.True(m.Exitpanel.activeSelf);
        EngineLoop.Run(0.8f);
        Escape();
        Assert.False(m.Exitpanel.activeSelf);
        m.QuitGame();
        Assert.True(EngineLoop.Quitting);
        Assert.Equal(new[] { "ExitGame:ExitCalled", "ExitGame:ExitCalledBack", "ExitGame:YesBtn" }, Events);
    }

    [Fact]
    public void J21_EscapeWithin07s_KeepsPromptOpen_NoButtonCloses()
    {
        ExitMenu m = Menu();
        Escape();
        // At 0.5 s the second Escape still logs ExitCalled but leaves the prompt open.
        EngineLoop.Run(0.5f);
        Escape();
        Assert.True(m.Exitpanel.activeSelf);
        m.ClosePanel();
        Assert.False(m.Exitpanel.activeSelf);
        Assert.Equal(new[] { "ExitGame:ExitCalled", "ExitGame:ExitCalled", "ExitGame:NoBtn" }, Events);
    }
}
