/*
 * Escape opens an exit panel, and a later Escape closes it. The closing branch only works after
 * ChangeState, run 0.7 seconds later, marks the panel as open. ClosePanel and QuitGame each log an
 * analytics event.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class ExitMenu : MonoBehaviour {
    public GameObject Exitpanel;
    private bool ExitPanelOn = false;
    private void Awake()
    {
        GameAnalyticsSDK.GameAnalytics.Initialize();
    }
    // Use this for initialization
    void Start () {
        ExitPanelOn = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape) && !ExitPanelOn)
        {
            Exitpanel.SetActive(true);

            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ExitGame:ExitCalled");

            Invoke("ChangeState", 0.7f);
        }

        if (Input.GetKeyDown(KeyCode.Escape) && ExitPanelOn)
        {
            Exitpanel.SetActive(false);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ExitGame:ExitCalledBack");
            ExitPanelOn = false;
        }

    }

    public void ClosePanel()
    {
        // Cancelling matters: a pending flip would otherwise mark a closed panel as open, and the
        // next Escape would take the closing branch.
        CancelInvoke("ChangeState");
        Exitpanel.SetActive(false);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ExitGame:NoBtn");
        ExitPanelOn = false;
    }

    public void QuitGame()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ExitGame:YesBtn");

        Application.Quit();

    }

    void ChangeState()
    {
        ExitPanelOn = true;
    }
}
