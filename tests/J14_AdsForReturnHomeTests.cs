/*
 * Checks the home screen launch logic. For the listed StartGame values, and only after a prior
 * visit, it opens the review prompt. It sets ShowVideoAd (5 up to launch 9 here, 3 from launch
 * 10), counts each visit, and marks the review done shortly after the tap.
 */
using UnityEngine;
using Xunit;

public class J14_AdsForReturnHomeTests : Scene
{
    private static AdsForReturnHome Home(int startGame, int visits)
    {
        PlayerPrefs.SetInt("StartGame", startGame);
        PlayerPrefs.SetInt("HomeVisitCounter", visits);
        return Make<AdsForReturnHome>(h => h.CommentPanel.SetActive(false));
    }

    [Fact]
    public void J14_ListedLaunch_AsksReview_MarkedDoneAfterTap()
    {
        // With RepeatCounter 4, launch 3 and one earlier visit, the prompt opens and CommentAsk
        // becomes 1. Visits go to 2, RepeatCounter drops to 0 and ShowVideoAd is 5.
        PlayerPrefs.SetInt("RepeatCounter", 4);
        AdsForReturnHome home = Home(3, 1);
        EngineLoop.Step(0.02f);
        Assert.Equal((5, true, 1, 2, 0), (home.ShowVideoAd, home.CommentPanel.activeSelf, Pref("CommentAsk"), Pref("HomeVisitCounter"), Pref("RepeatCounter")));
        home.CommentBtn();
        // CommentDone is still 0 after 1.4 s and set by 1.6 s, so the mark lands between the two.
        EngineLoop.Run(1.4f);
        Assert.Equal(0, Pref("CommentDone"));
        EngineLoop.Run(0.2f);
        Assert.Equal((1, false), (Pref("CommentDone"), home.CommentPanel.activeSelf));
    }

    [Theory]
    [InlineData(3, 0, null, false, 5)]
    [InlineData(5, 1, "CommentAsk", false, 5)]
    [InlineData(8, 1, "CommentDone", false, 5)]
    [InlineData(9, 1, null, false, 5)]
    [InlineData(10, 1, null, false, 3)]
    [InlineData(11, 1, null, true, 3)]
    public void J14_PromptOnlyOnListedLaunch_NotFirstVisitOrTwice(int startGame, int visits, string doneKey, bool asked, int video)
    {
        if (doneKey != null) PlayerPrefs.SetInt(doneKey, 1);
        AdsForReturnHome home = Home(startGame, visits);
        EngineLoop.Step(0.02f);
        Assert.Equal((asked, video, visits + 1), (home.CommentPanel.activeSelf, home.ShowVideoAd, Pref("HomeVisitCounter")));
    }
}
