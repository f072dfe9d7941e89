/*
 * Checks the profile panel. It opens first on tab 3, disables the open tab's button and colours it
 * SelectedColor. It reopens on the last chosen tab and shows the guide talk only once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J18_ProfilePanelTests : Scene
{
    private static ProfilePanel Profile() => Make<ProfilePanel>(p =>
    {
        p.Talks = new[] { "hello" };
        p.SelectedColor = Color.black;
        foreach (GameObject b in p.Btns) { b.AddComponent<Button>(); b.AddComponent<Image>(); }
    });

    /// <summary>
    /// Returns the index of the first active panel, or -1 when none is active.
    /// </summary>
    private static int Open(ProfilePanel p) => System.Array.FindIndex(p.Panels, g => g.activeSelf);

    [Fact]
    public void J18_Tabs_ReopenOnLastTab_GuideShownOnce()
    {
        ProfilePanel p = Profile();
        EngineLoop.Step(0.02f);
        Assert.Equal((3, false, true, "hello"), (Open(p), p.Btns[3].GetComponent<Button>().enabled, p.ParisaPanel.activeSelf, p.ParisaText.text));
        // After 4.1 s the guide closes and TutorialProfile becomes 1, the value the second test
        // presets.
        EngineLoop.Run(4.1f);
        Assert.Equal((false, 1), (p.ParisaPanel.activeSelf, Pref("TutorialProfile")));
        p.SwitchPanels(1);
        Assert.Equal((1, false, true, Color.black), (Open(p), p.Btns[1].GetComponent<Button>().enabled, p.Btns[3].GetComponent<Button>().enabled, p.Btns[1].GetComponent<Image>().color));
        // Off hides the panel together with its submit and recover sub-panels.
        p.Off();
        Assert.Equal((false, false, false), (p.gameObject.activeSelf, p.SubmitPanel.activeSelf, p.RecoverPanel.activeSelf));
        p.gameObject.SetActive(true);
        Assert.Equal((1, false, true), (Open(p), p.Btns[1].GetComponent<Button>().enabled, p.Btns[3].GetComponent<Button>().enabled));
    }

    [Fact]
    public void J18_GuideSeen_NotShownAgain()
    {
        PlayerPrefs.SetInt("TutorialProfile", 1);
        ProfilePanel p = Profile();
        EngineLoop.Step(0.02f);
        Assert.False(p.ParisaPanel.activeSelf);
    }
}
