/*
 * Runs the shop screen. It switches tabs between Panels and their matching header Btns, runs a
 * first-visit tutorial dialogue, and manages three one-time items whose claimed flags persist in
 * PlayerPrefsX. OnEnable rebuilds the whole view from those flags on every showing and resets to
 * tab 0. Each item button opens an Android intent and schedules a Done method 1.5 s later, which
 * saves the flag and swaps the Before visuals for the Done ones. The tutorial shows its first line
 * at Start, the second after 4 s, the third on the buy step, and hides 4 s after that.
 */
using System;
using Highway_Racer.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour

{
    public GameObject Shop;

    [Header("Main Panels")] public GameObject[] Panels;
    /// <summary>
    /// Index of the tab on show. It is reset to 0 by Start and OnEnable and updated by
    /// SwitchPanels.
    /// </summary>
    public int start;

    [Header("Header Buttons")] public GameObject[] Btns;
    public GameObject RemoveAdBTN;

    [Header("Colors")] public Color DefaultColor;
    public Color SelectedColor;

    [Header("Instagram Item")] public GameObject BeforeInsta;
    public GameObject DoneInsta;
    public GameObject BtnInsta;
    public GameObject ParticleInsta;

    [Header("LightSpeed Item")] public GameObject BeforeLS;
    public GameObject DoneLS;
    public GameObject BtnLS;
    public GameObject ParticleLS;
    public string lightSpeedURL;

    [Header("Comment Item")] public GameObject BeforeComment;
    public GameObject DoneComment;
    public GameObject CommentBTN;

    [Header("parisa")] public GameObject ParisaPanel;
    public GameObject ParisaBacktext;
    public GameObject HelpArrow;
    public Text ParisaText;
    /// <summary>
    /// Tutorial lines by step: index 0 at start, 1 after 4 s, 2 on the buy step, so at least three
    /// entries are needed.
    /// </summary>
    public string[] Talks;
    public GameObject TutItem;
    public GameObject BuyParticle;
    /// <summary>
    /// Diamonds added each time the tutorial buy step runs.
    /// </summary>
    public int TutBuyDiamond;

    private void Start()
    {
        HelpArrow.SetActive(false);
        ParisaPanel.SetActive(false);
        ParisaBacktext.SetActive(false);
        TutItem.SetActive(false);
        BuyParticle.SetActive(false);
        if (PlayerPrefsX.GetInt("TutorialShop") == 0)
        {
            ParisaPanel.SetActive(true);
            ParisaBacktext.SetActive(true);
            ParisaText.text = Talks[0];
            // The second step follows on a 4 s timer, not on player input.
            Invoke(nameof(ParisaTut2), 4f);
        }

        start = 0;
    }

    void OnEnable()
    {
        // Hides the remove-ads button when RemoveAds is 1. Nothing here shows it again.
        if (PlayerPrefsX.GetInt("RemoveAds") == 1)
        {
            RemoveAdBTN.SetActive(false);
        }

        start = 0;
        // Panels and Btns pair by index, so Btns must be at least as long as Panels. Every tab is
        // first reset to unselected. Tab 0 is then shown, and its button is disabled so it can't
        // be reselected and colored SelectedColor.
        for (var i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(false);
            Btns[i].GetComponent<Button>().enabled = true;
            Btns[i].GetComponent<Image>().color = DefaultColor;
        }

        Panels[start].SetActive(true);
        Btns[start].GetComponent<Button>().enabled = false;
        Btns[start].GetComponent<Image>().color = SelectedColor;
        ParticleInsta.SetActive(false);
        //Instagram Item
        if (PlayerPrefsX.GetInt("InstagramItem") == 1)
        {
            // A saved claim shows DoneInsta, otherwise BeforeInsta, so the view matches the flag
            // every time the shop opens.
            BeforeInsta.SetActive(false);
            DoneInsta.SetActive(true);
        }
        else
        {
            BeforeInsta.SetActive(true);
            DoneInsta.SetActive(false);
        }

        ParticleInsta.SetActive(false);

        //Comment Item
        if (PlayerPrefsX.GetInt("CommentDone") == 1)
        {
            // A claimed comment item also disables its button, so CommentBtn can't fire again from
            // this view.
            BeforeComment.SetActive(false);
            DoneComment.SetActive(true);
            CommentBTN.GetComponent<Button>().enabled = false;
        }
        else
        {
            BeforeComment.SetActive(true);
            DoneComment.SetActive(false);
            CommentBTN.GetComponent<Button>().enabled = true;
        }


        // This item's button stays enabled in both states. Once claimed, LightSpeedBtn opens the
        // details page instead of the download page.
        if (PlayerPrefsX.GetInt("LightSpeedItem") == 1)
        {
            BeforeLS.SetActive(false);
            DoneLS.SetActive(true);
            BtnLS.GetComponent<Button>().enabled = true;
        }
        else
        {
            BeforeLS.SetActive(true);
            DoneLS.SetActive(false);
            BtnLS.GetComponent<Button>().enabled = true;
        }

        ParticleLS.SetActive(false);
    }

    /// <summary>
    /// Applies the same reset as OnEnable, then selects the given tab. selectedPanel must be a
    /// valid index into both arrays. For example, SwitchPanels(2) shows Panels[2], disables and
    /// highlights Btns[2], and sets start to 2. A playing Instagram particle is hidden first.
    /// </summary>
    public void SwitchPanels(int selectedPanel)
    {
        if (ParticleInsta.activeInHierarchy)
        {
            ParticleInsta.SetActive(false);
        }

        for (var i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(false);
            Btns[i].GetComponent<Button>().enabled = true;
            Btns[i].GetComponent<Image>().color = DefaultColor;
        }

        Panels[selectedPanel].SetActive(true);
        Btns[selectedPanel].GetComponent<Button>().enabled = false;
        Btns[selectedPanel].GetComponent<Image>().color = SelectedColor;
        start = selectedPanel;
    }

    void ParisaTut2()
    {
        // Turning the backing text off and on around the change fires its OnDisable and OnEnable
        // again with the new line.
        ParisaBacktext.SetActive(false);
        ParisaText.text = Talks[1];
        ParisaBacktext.SetActive(true);
        HelpArrow.SetActive(true);
        TutItem.SetActive(true);
    }

    public void ParisaTut3Buy()
    {
        ParisaBacktext.SetActive(false);
        ParisaText.text = Talks[2];
        ParisaBacktext.SetActive(true);
        HelpArrow.SetActive(false);
        TutItem.SetActive(false);
        BuyParticle.SetActive(true);
        // Adds TutBuyDiamond on every call. The TutorialShop flag set next only keeps later Start
        // calls from showing the tutorial.
        PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") + TutBuyDiamond);
        if (PlayerPrefsX.GetInt("TutorialShop") == 0)
        {
            PlayerPrefsX.SetInt("TutorialShop", 1);
        }

        Invoke(nameof(ParisaTut4), 4f);
    }

    void ParisaTut4()
    {
        ParisaPanel.SetActive(false);
    }

    //Instagram button
    public void InstagramBtn()
    {
        // Only an unclaimed item schedules the payout. CancelInvoke first means several taps
        // within 1.5 s still produce a single InstagramDone.
        if (PlayerPrefsX.GetInt("InstagramItem") != 1)
        {
            CancelInvoke(nameof(InstagramDone));
            Invoke(nameof(InstagramDone), 1.5f);
        }
    }

    void InstagramDone()
    {
        // Adds 3000 currency, then marks the item claimed so later taps and OnEnable see it done.
        PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 3000);
        PlayerPrefsX.SetInt("InstagramItem", 1);
        BeforeInsta.SetActive(false);
        DoneInsta.SetActive(true);
        ParticleInsta.SetActive(true);
    }

    public void LightSpeedBtn()
    {
        // Unclaimed: open the download page and save the claim 1.5 s later. Claimed: open the
        // details page.
        if (PlayerPrefsX.GetInt("LightSpeedItem") != 1)
        {
            LightSpeedDL();
            Invoke(nameof(LightSpeedDone), 1.5f);
        }
        else if (PlayerPrefsX.GetInt("LightSpeedItem") == 1)
        {
            // Builds an ACTION_VIEW intent with a store URI and starts it from Unity's current
            // Android activity. Any exception falls back to opening lightSpeedURL and logging a
            // design event.
            try
            {
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
                intentObject.Call<AndroidJavaObject>("setData",
                    uriClass.CallStatic<AndroidJavaObject>("parse",
                        "bazaar://details?id=com.Ralmevan.LightSpeed"));
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);
            }
            catch (Exception e)
            {
                Application.OpenURL(lightSpeedURL);
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LightSpeed:CafeBazaarOpened");
            }
        }
    }

    public void LightSpeedDL()
    {
        try
        {
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
            intentObject.Call<AndroidJavaObject>("setData",
                uriClass.CallStatic<AndroidJavaObject>("parse",
                    "bazaar://download/com.Ralmevan.LightSpeed"));
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        catch (Exception e)
        {
            Application.OpenURL(lightSpeedURL);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LightSpeed:CafeBazaarOpened");
        }
    }


    /// <summary>
    /// Saves the claim so OnEnable shows DoneLS from now on, then plays the particle and records an
    /// analytics design event.
    /// </summary>
    void LightSpeedDone()
    {
        PlayerPrefsX.SetInt("LightSpeedItem", 1);
        BeforeLS.SetActive(false);
        DoneLS.SetActive(true);
        ParticleLS.SetActive(true);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LightSpeed:ShopPanelDownloadBtn");
    }

    public void CommentBtn()
    {
        if (PlayerPrefsX.GetInt("CommentDone") != 1)
        {
            // Uses ACTION_EDIT, and setPackage targets one store app directly. If starting it
            // throws, the error is swallowed.
            try
            {
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));
                intentObject.Call<AndroidJavaObject>(
                    "setData",
                    uriClass.CallStatic<AndroidJavaObject>(
                        "parse",
                        "bazaar://details?id=com.Ralmevan.RaceAndChase"
                    )
                );
                intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);
            }
            catch (Exception e)
            {
            }

            // Runs after either outcome of the try, so the claim is saved 1.5 s later even if no
            // activity opened.
            Invoke(nameof(CommentDone), 1.5f);
        }
    }

    /// <summary>
    /// Saves the claim and disables CommentBTN, matching what OnEnable shows for a claimed comment
    /// item.
    /// </summary>
    void CommentDone()
    {
        PlayerPrefsX.SetInt("CommentDone", 1);
        BeforeComment.SetActive(false);
        DoneComment.SetActive(true);
        CommentBTN.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// Only deactivates the Shop object; the saved flags stay as they are.
    /// </summary>
    public void ShopPanelOff()
    {
        Shop.SetActive(false);
    }
}
