/*
 * Tests LeaderBoard: the weekly tab on open, tab switching shown through button enabled state and
 * colour, the player's own row or a name request, removal of rows on close, and a three-line guide
 * shown while TutorialLeaderboard is 0. Board stores that flag first and gives both tab buttons an
 * Image and a Button so their state can be read. It starts the guide panel and arrow hidden, so
 * any later showing comes from the component. Tabs returns both tabs' enabled flags and colours in
 * one tuple.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J07_LeaderBoardTests : Scene
{
    /// <summary>
    /// Two clearly different colours, so a selected tab cannot be mistaken for a default one.
    /// </summary>
    private static readonly Color Selected = new Color(1f, 0f, 0f), Default = new Color(0f, 0f, 1f);

    private static LeaderBoard Board(int guideSeen = 1)
    {
        PlayerPrefs.SetInt("TutorialLeaderboard", guideSeen);
        return Make<LeaderBoard>(l =>
        {
            foreach (GameObject b in new[] { l.WeeklyBtn, l.TotalBtn }) { b.AddComponent<Image>(); b.AddComponent<Button>(); }
            l.SelectedColor = Selected; l.DefaultColor = Default;
            l.Talks = new[] { "t0", "t1", "t2" }; l.Connecting = "..."; l.SubmitName = "Enter";
            l.ParisaPanel.SetActive(false); l.HelpArrow.SetActive(false);
        });
    }

    private static (bool, bool, Color, Color) Tabs(LeaderBoard l) => (l.WeeklyBtn.GetComponent<Button>().enabled,
        l.TotalBtn.GetComponent<Button>().enabled, l.WeeklyBtn.GetComponent<Image>().color, l.TotalBtn.GetComponent<Image>().color);

    [Fact]
    public void J07_Open_ShowsWeeklyAndOwnRow_SwitchesTabs_CloseDestroysRows()
    {
        PlayerPrefs.SetString("user_title", "Ali");
        // The stored scores contain spaces; opening the board must rewrite them compactly as
        // "[3,1,3]".
        PlayerPrefs.SetString("mySores", " [ 3, 1 ,3 ]");
        LeaderBoard l = Board();
        Assert.Equal((true, false, true, "..."), (l.LeaderBoardWeekly.activeSelf, l.LeaderBoardTotal.activeSelf, l.MyRewardpanel.activeSelf, l.ConnectionStatus.text));
        // The open weekly tab is disabled and coloured Selected, while the total tab stays
        // clickable with Default.
        Assert.Equal((false, true, Selected, Default), Tabs(l));
        Assert.Equal(("[3,1,3]", true, false, "Ali"), (PlayerPrefs.GetString("mySores"), l.YourRankData.activeSelf, l.NameRequestPanel.activeSelf, l.MyName.text));
        l.TotalOn();
        Assert.Equal((false, true, false, false), (l.LeaderBoardWeekly.activeSelf, l.LeaderBoardTotal.activeSelf, l.MyRewardpanel.activeSelf, l.CurrencyImage.activeSelf));
        Assert.Equal((true, false, Default, Selected), Tabs(l));
        // One row under each list's content checks that closing removes entries from both lists.
        GameObject row1 = new GameObject("row"), row2 = new GameObject("row");
        row1.transform.SetParent(l.LeaderBoardWeeklyContent.transform);
        row2.transform.SetParent(l.LeaderBoardTotalContent.transform);
        l.LeaderBoardOff();
        // Unity destroys objects after the current frame, so a step is needed; a destroyed
        // GameObject then converts to false.
        EngineLoop.Step();
        Assert.Equal((false, false, false), (l.gameObject.activeSelf, (bool)row1, (bool)row2));
    }

    [Fact]
    public void J07_NoName_ShowsNameRequest_AndStoresEmptyScores()
    {
        LeaderBoard l = Board();
        Assert.Equal((true, false), (l.NameRequestPanel.activeSelf, l.YourRankData.activeSelf));
        // With no title, the name request shows and the scores key is stored as an empty list.
        Assert.Equal("[]", PlayerPrefs.GetString("mySores"));
    }

    [Fact]
    public void J07_Guide_PlaysThreeLinesOnce_ThenIsMarkedSeen()
    {
        LeaderBoard l = Board(0);
        Assert.Equal((true, "t0"), (l.ParisaPanel.activeSelf, l.ParisaText.text));
        // Lines change every 4 s. At 4.1 s the text is t1 with the arrow hidden; at 8.1 s it is t2
        // with the arrow shown. The seen flag is written only after the last line ends, by 12.1 s.
        EngineLoop.Run(4.1f);
        Assert.Equal(("t1", false), (l.ParisaText.text, l.HelpArrow.activeSelf));
        EngineLoop.Run(4f);
        Assert.Equal(("t2", true), (l.ParisaText.text, l.HelpArrow.activeSelf));
        Assert.Equal(0, Pref("TutorialLeaderboard"));
        EngineLoop.Run(4f);
        Assert.Equal((false, false, 1), (l.ParisaPanel.activeSelf, l.HelpArrow.activeSelf, Pref("TutorialLeaderboard")));
        l.LeaderBoardOff();
        l.gameObject.SetActive(true);
        // Reopening once the flag is 1 must not replay the guide, so the text keeps its last line.
        EngineLoop.Run(5f);
        Assert.Equal((false, "t2"), (l.ParisaPanel.activeSelf, l.ParisaText.text));
    }

    [Fact]
    public void Guide_ClosedMidway_RestartsFromFirstLine()
    {
        LeaderBoard l = Board(0);
        // Closing at 6 s, during the second line, and reopening restarts the guide at t0. A full
        // 12.1 s run then marks it seen.
        EngineLoop.Run(6f);
        l.LeaderBoardOff();
        l.gameObject.SetActive(true);
        Assert.Equal("t0", l.ParisaText.text);
        EngineLoop.Run(12.1f);
        Assert.Equal(1, Pref("TutorialLeaderboard"));
    }
}
