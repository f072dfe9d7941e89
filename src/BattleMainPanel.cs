/*
 * Runs a battle menu that switches between current and finished match lists, shows a win counter,
 * requires a stored diamond balance before starting a new match, and opens or closes side panels.
 * CheckCurrentMatches schedules itself again through Invoke 30 seconds later, so after the first
 * call it keeps repeating. CancelMatchMaking cancels only the MatchMakingResult invoke, not this
 * loop. Several methods reach a shared loading overlay by looking up an object named Loading and
 * toggling its first child.
 */
using UnityEngine;
using UnityEngine.UI;
using Highway_Racer.Scripts;

public class BattleMainPanel : MonoBehaviour
{
    [Header("test")]
    public int serverCurrentMatch;

    [Header("Prefabs")]
    public GameObject MatchTilePrefab;
    public GameObject NewMatchPlusPrefab;
    GameObject createdPlusBtn;
    public GameObject FinishedMatchTilePrefab;

    [Header("Main Panels")]
    public GameObject CurrentMatchesPanel;
    public GameObject CurrentMatchesBtn;
    public Transform CurrentMatchesListPanel;
    public GameObject FinishedMatchesPanel;
    public GameObject FinishedMatchesBtn;
    public Transform FinishedMatchesListPanel;
    public GameObject NoBattleInfo;
    public GameObject TutorialPanel;
    public GameObject MatchDetailedInfoPanel;
    public GameObject NewMatchdefaultBtn;

    [Header("Match Making Panels")]
    public GameObject NoDimondPanel;
    public GameObject MatchMakingPanel;
    public GameObject MatchMakingResultPanel;
    public Text YourName;
    public Text oppName;

    [Header("Win Numbers")]
    public GameObject WinNumbers;
    public Text WinNumbersCounterText;

    private string _pendingUuid;
    int IndexUser, IndexOpp;
    bool winflag;

    /// <summary>
    /// Hiding the finished list on every enable means the next CheckCurrentMatches call restores
    /// the current-list layout.
    /// </summary>
    void OnEnable()
    {
        FinishedMatchesPanel.SetActive(false);
    }

    #region Current Matches

    public void CheckCurrentMatches()
    {
        Identity.GetAndroidInfo();
        // With winnumber fixed at 3, the counter is shown and reads 3.
        int winnumber = 3;
        if (winnumber > 0)
        {
            WinNumbers.SetActive(true);
            WinNumbersCounterText.text = winnumber.ToString();
        }
        else
        {
            WinNumbers.SetActive(false);
        }
        // activeInHierarchy is also false when a parent is inactive, so the layout is reset in
        // that case too.
        if (!FinishedMatchesPanel.activeInHierarchy)
        {
            CurrentMatchesPanel.SetActive(true);
            CurrentMatchesBtn.SetActive(false);
            FinishedMatchesPanel.SetActive(false);
            FinishedMatchesBtn.SetActive(true);
        }
        // Each call schedules one more pending invoke, so calling this from the buttons as well as
        // from the timer adds extra 30 second timers rather than replacing the existing one.
        RecheckCurrentMatches();
    }

    void CheckFinishedMatches()
    {
        // GameObject.Find returns only active objects, so this throws if no active Loading object
        // exists or if it has no children.
        GameObject.Find("Loading").transform.GetChild(0).gameObject.SetActive(true);
        
    }

    void RecheckCurrentMatches()
    {
        Invoke("CheckCurrentMatches", 30f);
    }

    public void FinishedMatchesPanelBtn()
    {
        CheckFinishedMatches();
    }

    #endregion

    #region Finished Matches

    public void CurrentMatchesPanelBtn()
    {
        FinishedMatchesPanel.SetActive(false);
        CheckCurrentMatches();
    }

    #endregion

    #region Start New Match

    public void StartNewMatchBtn()
    {
        // A balance of 299 opens NoDimondPanel and returns without showing the loading overlay;
        // 300 or more continues.
        if (PlayerPrefsX.GetInt("Diamond") < 300)
        {
            NoDimondPanel.SetActive(true);
            return;
        }
        GameObject.Find("Loading").transform.GetChild(0).gameObject.SetActive(true);
    }

    void MatchMakingResult()
    {
        
    }

    public void CancelMatchMaking()
    {
        // The name is matched against invokes pending on this component only.
        CancelInvoke("MatchMakingResult");
        MatchMakingPanel.SetActive(false);
        FinishedMatchesPanel.SetActive(false);
        // Hides the overlay that StartNewMatchBtn showed before the match list is refreshed.
        GameObject.Find("Loading").transform.GetChild(0).gameObject.SetActive(false);
        CheckCurrentMatches();
    }

    void SetOffMatchMakindIntro()
    {
        MatchMakingResultPanel.SetActive(false);
    }

    #endregion

    #region Base Function

    public void CloseMainPanel()
    {
        this.gameObject.SetActive(false);
    }

    public void OpenTutorialPanel()
    {
        TutorialPanel.SetActive(true);
    }
    #endregion
}
