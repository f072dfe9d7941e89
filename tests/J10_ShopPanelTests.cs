/*
 * Tests ShopPanel: the first-visit guide shown while TutorialShop is 0, tab switching, one-time
 * tasks that pay or are marked done after a delay, and the state restored on reopening. Shop
 * stores TutorialShop and adds Button and Image components to the tab and task buttons so their
 * state can be read. It also sets the guide lines, the tutorial diamond amount and the download
 * URL.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J10_ShopPanelTests : Scene
{
    private static ShopPanel Shop(int tutorialShop = 1)
    {
        PlayerPrefs.SetInt("TutorialShop", tutorialShop);
        return Make<ShopPanel>(s =>
        {
            foreach (GameObject b in s.Btns) { b.AddComponent<Button>(); b.AddComponent<Image>(); }
            s.CommentBTN.AddComponent<Button>();
            s.BtnLS.AddComponent<Button>();
            s.Talks = new[] { "t0", "t1", "t2" };
            s.TutBuyDiamond = 50;
            s.lightSpeedURL = "ls-url";
            s.SelectedColor = Color.white;
        });
    }

    [Fact]
    public void J10_FirstVisitGuide_Tabs_AndInstagramTask()
    {
        ShopPanel s = Shop(0);
        // After 4.1 s the guide is on its second line, with the arrow and the item to buy shown.
        EngineLoop.Run(4.1f);
        Assert.Equal(("t1", true, true), (s.ParisaText.text, s.HelpArrow.activeSelf, s.TutItem.activeSelf));
        // Buying the guide item pays the 50 set in TutBuyDiamond and marks the shop tutorial done.
        s.ParisaTut3Buy();
        Assert.Equal(("t2", 50, 1), (s.ParisaText.text, Pref("Diamond"), Pref("TutorialShop")));
        EngineLoop.Run(4.1f);
        Assert.False(s.ParisaPanel.activeSelf);
        s.SwitchPanels(2);
        // Only the chosen tab's panel is active, and its button is disabled and tinted
        // SelectedColor.
        Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(s.Panels, p => p.activeSelf));
        Assert.False(s.Btns[2].GetComponent<Button>().enabled);
        Assert.Equal(Color.white, s.Btns[2].GetComponent<Image>().color);
        s.InstagramBtn();
        // The task pays after a delay; 1.6 s is enough for 3000 currency and the done mark.
        EngineLoop.Run(1.6f);
        Assert.Equal((3000, 1, true), (Pref("Currency"), Pref("InstagramItem"), s.DoneInsta.activeSelf));
    }

    [Fact]
    public void GuideOnlyWhileTutorialShopIsZero()
    {
        ShopPanel s = Shop(1);
        EngineLoop.Run(4.1f);
        Assert.False(s.ParisaPanel.activeSelf || s.TutItem.activeSelf);
    }

    [Fact]
    public void InstagramPaysOnce_TappedAgainAfterDone()
    {
        ShopPanel s = Shop();
        s.InstagramBtn();
        EngineLoop.Run(1.6f);
        // A second tap after completion must not pay again, so currency stays at 3000.
        s.InstagramBtn();
        EngineLoop.Run(1.6f);
        Assert.Equal(3000, Pref("Currency"));
    }

    [Fact]
    public void LightSpeed_FirstTapDownloadsAndCompletes_LaterTapsOpenPage()
    {
        ShopPanel s = Shop();
        s.LightSpeedBtn();
        // The page opens at once, but LightSpeedItem is set only after the delay.
        Assert.Equal(("ls-url", 0), (Application.lastUrl, Pref("LightSpeedItem")));
        EngineLoop.Run(1.6f);
        Assert.Equal((1, true), (Pref("LightSpeedItem"), s.DoneLS.activeSelf));
        s.LightSpeedBtn();
        EngineLoop.Run(1.6f);
        // The first tap logs an open event and a download event; the later tap logs only an open.
        Assert.Equal(new[] { "LightSpeed:CafeBazaarOpened", "LightSpeed:ShopPanelDownloadBtn", "LightSpeed:CafeBazaarOpened" }, Events);
    }

    [Fact]
    public void Reopening_ShowsFirstTab_DoneTasks_AndHidesRemoveAds()
    {
        ShopPanel s = Shop();
        s.CommentBtn();
        EngineLoop.Run(1.6f);
        Assert.Equal((1, false), (Pref("CommentDone"), s.CommentBTN.GetComponent<Button>().enabled));
        s.SwitchPanels(3);
        // Setting RemoveAds before closing hides the remove-ads button when the shop reopens.
        PlayerPrefs.SetInt("RemoveAds", 1);
        s.ShopPanelOff();
        s.gameObject.SetActive(false);
        s.gameObject.SetActive(true);
        // Reopening returns to the first tab even though tab 3 was last shown. The finished
        // comment task stays marked done with its button disabled.
        Assert.Equal((true, false, false), (s.Panels[0].activeSelf, s.Panels[3].activeSelf, s.RemoveAdBTN.activeSelf));
        Assert.Equal((false, true, false), (s.BeforeComment.activeSelf, s.DoneComment.activeSelf, s.CommentBTN.GetComponent<Button>().enabled));
    }
}
