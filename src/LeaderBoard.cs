/*
 * Runs a leaderboard panel. Each time it is enabled it resets to the weekly tab, shows a
 * connecting status, starts registration when no token is stored, and may play a timed three-step
 * guide. WeeklyOn and TotalOn switch tabs. Each one clears both row containers, toggles the reward
 * widgets and normalises the score list stored in PlayerPrefsX. It then starts a coroutine that
 * builds one row per user from _cachedWeekly or _cachedTotal, and calls GetMe to show either the
 * name request panel or the player's own entry. For each row, the builders write that user's
 * values into the shared playerName, PlayerRank, playerRecord and styling objects, then
 * instantiate PlayerData. The guide steps chain through Invoke by method name, and the
 * "TutorialLeaderboard" flag in PlayerPrefsX stops the guide from repeating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Highway_Racer.Scripts;
using Network.Model;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LeaderBoard : MonoBehaviour
{
    public Text ConnectionStatus;
    public GameObject CurrencyImage;
    GameObject[] Data;
    public GameObject DiamondImage;

    public GameObject LeaderBoardTotal;
    public GameObject LeaderBoardTotalContent;

    public GameObject LeaderBoardWeekly;
    public GameObject LeaderBoardWeeklyContent;
    public Text MyName;
    public Text MyNameRequest;
    public Text MyRank;
    public Text MyRecord;
    public Text MyRewardC;
    public Text MyRewardD;
    /// <summary>
    /// The player's own rank, one-based, read by SetMyReward. Its default of 0 falls into the
    /// no-reward case.
    /// </summary>
    int MyRankNumber;
    public GameObject MyRewardpanel;
    public GameObject NameRequestPanel;
    public Text NumberC;
    public Text NumberD;
    public GameObject YourRankData;

    [Header("Header BTNs")] public GameObject WeeklyBtn;
    public GameObject TotalBtn;
    public Color DefaultColor;
    public Color SelectedColor;

    [Header("Players Data")] public GameObject PlayerData;
    public Text playerName;
    public Text PlayerRank;
    public Text playerRecord;
    public Color Top1Player;
    public Color Top2Player;
    public Color Top3Player;
    public Color DefaultPlayer;
    public GameObject PlayerRankBack;
    public GameObject Top1PlayerRankBack;
    public GameObject Top2PlayerRankBack;
    public GameObject Top3PlayerRankBack;
    public GameObject background;

    [Header("parisa")] public GameObject ParisaPanel;
    public GameObject ParisaBacktext;
    public GameObject HelpArrow;
    public Text ParisaText;
    public string[] Talks;
    /// <summary>
    /// The index into Talks for the guide line currently shown. OnEnable resets it and each guide
    /// step advances it.
    /// </summary>
    int _talkIndex = 0;

    [Header("Connectin info")] public string Connecting;

    public string NoConnection;

    [Header("Name Errors")] public Text Infotext;

    public string SubmitName;
    public string ErrorNameExists;
    public string ErrorInvalidKeys;

    [Header("Reward Time Elements")] public Text RewardTimeValue;

    [Header("ScrollViews")] public GameObject WeeklyContentBackground;
    public GameObject TotalContentBackground;

    private System.Timers.Timer _rewardTimer;
    private TimeSpan _timeSpan;
    /// <summary>
    /// WeeklyOn sets this to 1 and TotalOn sets it to 0.
    /// </summary>
    private int _weekTotal = 1; //week - total

    /// <summary>
    /// The users the row builders render, in rank order. While a list is empty, the content is only
    /// the 300-unit base height and has no rows.
    /// </summary>
    private List<User> _cachedWeekly = new List<User>();
    private List<User> _cachedTotal = new List<User>();

    private void OnEnable()
    {
        // Puts the name prompt back on every enable, replacing any error text left over from an
        // earlier attempt.
        Infotext.text = SubmitName;
        LeaderBoardWeekly.SetActive(true);
        LeaderBoardTotal.SetActive(false);
        WeeklyBtn.GetComponent<Image>().color = SelectedColor;
        ConnectionStatus.gameObject.SetActive(true);
        ConnectionStatus.text = Connecting;

        // An empty stored token starts device registration through TryRegister.
        if (PlayerPrefsX.GetString("token") == "") TryRegister();

        // The leaderboard guide plays on opening until ParisaTut14 marks it seen; a board closed
        // mid-guide starts it again from its first line.
        if (PlayerPrefsX.GetInt("TutorialLeaderboard") == 0)
        {
            // Cancelling still-pending guide steps keeps an earlier chain from advancing
            // _talkIndex alongside this one.
            _talkIndex = 0;
            CancelInvoke("ParisaTut12");
            CancelInvoke("ParisaTut13");
            CancelInvoke("ParisaTut14");
            ParisaPanel.SetActive(true);
            ParisaText.text = Talks[_talkIndex];
            // The steps run 4 seconds apart: Talks[0] at enable, Talks[1] at 4 s, Talks[2] with
            // the arrow at 8 s, and the guide hides at 12 s.
            Invoke("ParisaTut12", 4);
        }

        // Called last, so the board opens on the weekly tab with its rows and the player's entry.
        WeeklyOn();
    }

    private void TryRegister()
    {
        Identity.GetAndroidInfo();
    }

    /// <summary>
    /// Talks is stepped through by _talkIndex, so ParisaTut12 and ParisaTut13 together need at
    /// least _talkIndex + 3 entries or the array index throws.
    /// </summary>
    void ParisaTut12()
    {
        _talkIndex++;
        ParisaBacktext.SetActive(false);
        ParisaText.text = Talks[_talkIndex];
        ParisaBacktext.SetActive(true);
        // Hands off to the third step 4 seconds later.
        Invoke("ParisaTut13", 4);
    }

    void ParisaTut13()
    {
        _talkIndex++;
        ParisaBacktext.SetActive(false);
        ParisaText.text = Talks[_talkIndex];
        ParisaBacktext.SetActive(true);
        // The help arrow appears only with the third guide line and is hidden again by
        // ParisaTut14.
        HelpArrow.SetActive(true);
        Invoke("ParisaTut14", 4);
    }

    void ParisaTut14()
    {
        ParisaBacktext.SetActive(false);
        ParisaPanel.SetActive(false);
        HelpArrow.SetActive(false);
        // The flag is written only once. From then on OnEnable skips the whole guide.
        if (PlayerPrefsX.GetInt("TutorialLeaderboard") == 0) PlayerPrefsX.SetInt("TutorialLeaderboard", 1);
    }

    /// <summary>
    /// Subtracts one second from _timeSpan and shows it as "days , h : m : s" without padding, so 1
    /// day 2 h 3 min 4 s reads "1 , 2 : 3 : 4".
    /// </summary>
    private void MoveTimer()
    {
        _timeSpan = _timeSpan.Add(new TimeSpan(0, 0, -1));
        // When the countdown reaches exactly zero, the repeating call is cancelled and the weekly
        // board is reloaded.
        if (_timeSpan.Days == 0 && _timeSpan.Hours == 0 && _timeSpan.Minutes == 0 && _timeSpan.Seconds == 0)
        {
            RewardTimeValue.text = _timeSpan.Days + " , " + _timeSpan.Hours + " : " + _timeSpan.Minutes + " : " +
                                   _timeSpan.Seconds;
            CancelInvoke("MoveTimer");
            WeeklyOn();
        }
        else
        {
            RewardTimeValue.text = _timeSpan.Days + " , " + _timeSpan.Hours + " : " + _timeSpan.Minutes + " : " +
                                   _timeSpan.Seconds;
        }
    }

    /// <summary>
    /// Switches to the weekly tab. The active tab's button is disabled so it cannot be pressed
    /// again while it is selected.
    /// </summary>
    public void WeeklyOn()
    {
        _weekTotal = 1;
        MyRewardpanel.SetActive(true);
        TotalBtn.GetComponent<Button>().enabled = true;
        WeeklyBtn.GetComponent<Button>().enabled = false;
        WeeklyBtn.GetComponent<Image>().color = SelectedColor;
        TotalBtn.GetComponent<Image>().color = DefaultColor;

        // Both containers are emptied. Destroy takes effect at the end of the frame, while the
        // coroutine below adds its first row in this same frame.
        foreach (Transform child in LeaderBoardWeeklyContent.transform) Destroy(child.gameObject);

        foreach (Transform child in LeaderBoardTotalContent.transform) Destroy(child.gameObject);

        CurrencyImage.SetActive(true);
        DiamondImage.SetActive(true);
        NumberC.gameObject.SetActive(true);
        NumberD.gameObject.SetActive(true);
        LeaderBoardWeekly.SetActive(true);
        LeaderBoardTotal.SetActive(false);

        // An empty store is seeded with "[]" so that deserialising yields an empty list.
        if (PlayerPrefsX.GetString("mySores") == "") PlayerPrefsX.SetString("mySores", "[]");

        var storedScores = PlayerPrefsX.GetString("mySores");
        var list = JsonConvert.DeserializeObject<List<int>>(storedScores);
        // Writing the list back stores it in compact form, so "[ 5, 3 ]" becomes "[5,3]".
        var json = JsonConvert.SerializeObject(list);
        PlayerPrefsX.SetString("mySores", json);

        // Duplicates are dropped, keeping first-seen order: [500, 300, 500] gives Score values 500
        // and 300.
        var distinctScores = list.Distinct().ToList();
        var scores = new List<Score>();
        foreach (var value in distinctScores)
            scores.Add(new Score
            {
                Value = value,
            });

        GetWeeklyBoard();
    }

    /// <summary>
    /// Switches to the total tab. This stops the reward countdown and hides the reward panel and
    /// the currency and diamond widgets, which this tab does not show.
    /// </summary>
    public void TotalOn()
    {
        CancelInvoke("MoveTimer");
        _weekTotal = 0;
        MyRewardpanel.SetActive(false);
        WeeklyBtn.GetComponent<Image>().color = DefaultColor;
        TotalBtn.GetComponent<Image>().color = SelectedColor;
        TotalBtn.GetComponent<Button>().enabled = false;
        WeeklyBtn.GetComponent<Button>().enabled = true;

        foreach (Transform child in LeaderBoardWeeklyContent.transform) Destroy(child.gameObject);

        foreach (Transform child in LeaderBoardTotalContent.transform) Destroy(child.gameObject);

        CurrencyImage.SetActive(false);
        DiamondImage.SetActive(false);

        NumberC.gameObject.SetActive(false);
        NumberD.gameObject.SetActive(false);

        LeaderBoardWeekly.SetActive(false);
        LeaderBoardTotal.SetActive(true);
        if (PlayerPrefsX.GetString("mySores") == "")
            PlayerPrefsX.SetString("mySores", "[]");

        // Same normalisation of the stored score list as in WeeklyOn.
        var storedScores = PlayerPrefsX.GetString("mySores");
        var list = JsonConvert.DeserializeObject<List<int>>(storedScores);
        var json = JsonConvert.SerializeObject(list);
        PlayerPrefsX.SetString("mySores", json);

        var distinctScores = list.Distinct().ToList();
        var scores = new List<Score>();
        foreach (var value in distinctScores)
            scores.Add(new Score
            {
                Value = value,
            });

        GetTotalBoard();
    }

    private void GetWeeklyBoard()
    {
        // The coroutine runs up to its first yield right away, so the first row exists before
        // GetMe runs.
        StartCoroutine(initWeeklyBoardView(_cachedWeekly));
        GetMe();
    }

    private void GetTotalBoard()
    {
        StartCoroutine(initTotalBoardView(_cachedTotal));
        GetMe();
    }

    /// <summary>
    /// Builds the weekly rows one per frame. It also saves the first user's name as "TopPlayer".
    /// </summary>
    private IEnumerator initWeeklyBoardView(List<User> users)
    {
        //update content size
        var contentHeight = 70 * users.Count + 300;
        // Sets the height to 70 per row plus 300, so 25 users give 70 × 25 + 300 = 2,050.
        WeeklyContentBackground.GetComponent<RectTransform>()
            .SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contentHeight);
        var rowIndex = 0;
        foreach (var user in users)
        {
            //set defaults
            Top1PlayerRankBack.SetActive(false);
            Top2PlayerRankBack.SetActive(false);
            Top3PlayerRankBack.SetActive(false);
            PlayerRankBack.SetActive(true);
            background.GetComponent<Image>().color = DefaultPlayer;
            playerName.text = user.Name;
            // The stored score is shown divided by 100, so 12,500 appears as 125.
            playerRecord.text = (user.Score.Value / 100).ToString();
            // The rank shown is one-based. The top three clear it because their badge object
            // stands in for the number.
            PlayerRank.text = (rowIndex + 1).ToString();

            // rowIndex is the zero-based rank. Ranks 1 to 3 get medal styling, ranks 4 to 10
            // (rowIndex 3 to 9) get 5,000 and 500, and every rank after that gets 0.
            switch (rowIndex)
            {
                case 0:
                    //leader Color
                    PlayerPrefsX.SetString("TopPlayer", user.Name);
                    PlayerRankBack.SetActive(false);
                    Top1PlayerRankBack.SetActive(true);
                    PlayerRank.text = "";
                    background.GetComponent<Image>().color = Top1Player;
                    // NumberC and NumberD are single shared Text fields. After the loop they hold
                    // the values for the last user: with 12 users that is rowIndex 11, so both
                    // read "0".
                    NumberC.text = "30,000";
                    NumberD.text = "3,000";
                    break;
                case 1:
                    PlayerRankBack.SetActive(false);
                    Top2PlayerRankBack.SetActive(true);
                    PlayerRank.text = "";
                    background.GetComponent<Image>().color = Top2Player;
                    NumberC.text = "20,000";
                    NumberD.text = "2,000";
                    break;
                case 2:
                    PlayerRankBack.SetActive(false);
                    Top3PlayerRankBack.SetActive(true);
                    PlayerRank.text = "";
                    background.GetComponent<Image>().color = Top3Player;
                    NumberC.text = "10,000";
                    NumberD.text = "1,000";
                    break;
                default:
                    if (rowIndex >= 3 && rowIndex < 10)
                    {
                        NumberC.text = "5,000";
                        NumberD.text = "500";
                    }
                    else
                    {
                        NumberC.text = "0";
                        NumberD.text = "0";
                    }

                    break;
            }

            // Each row sits 70 units below the one before it, matching the height step: rowIndex 4
            // is placed 280 units under the container's position.
            Instantiate(PlayerData,
                new Vector2(LeaderBoardWeeklyContent.transform.position.x,
                    LeaderBoardWeeklyContent.transform.position.y - rowIndex * 70),
                Quaternion.identity, LeaderBoardWeeklyContent.transform);
            rowIndex++;
            // Yields once per row, so 50 users take 50 frames to appear.
            yield return null;
        }
    }

    /// <summary>
    /// The same row building as initWeeklyBoardView, for the total list, but without writing
    /// "TopPlayer".
    /// </summary>
    private IEnumerator initTotalBoardView(List<User> users)
    {
        //update content size
        var contentHeight = 70 * users.Count + 300;
        TotalContentBackground.GetComponent<RectTransform>()
            .SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contentHeight);
        var rowIndex = 0;
        foreach (var user in users)
        {
            //set defaults
            Top1PlayerRankBack.SetActive(false);
            Top2PlayerRankBack.SetActive(false);
            Top3PlayerRankBack.SetActive(false);
            PlayerRankBack.SetActive(true);
            background.GetComponent<Image>().color = DefaultPlayer;
            playerName.text = user.Name;
            playerRecord.text = (user.Score.Value / 100).ToString();
            PlayerRank.text = (rowIndex + 1).ToString();

            // Uses the same reward tiers as the weekly tab, although TotalOn hides the widgets
            // that show them.
            switch (rowIndex)
            {
                case 0:
                    //leader Color
                    PlayerRankBack.SetActive(false);
                    Top1PlayerRankBack.SetActive(true);
                    PlayerRank.text = "";
                    background.GetComponent<Image>().color = Top1Player;
                    NumberC.text = "30,000";
                    NumberD.text = "3,000";
                    break;
                case 1:
                    PlayerRankBack.SetActive(false);
                    Top2PlayerRankBack.SetActive(true);
                    PlayerRank.text = "";
                    background.GetComponent<Image>().color = Top2Player;
                    NumberC.text = "20,000";
                    NumberD.text = "2,000";
                    break;
                case 2:
                    PlayerRankBack.SetActive(false);
                    Top3PlayerRankBack.SetActive(true);
                    PlayerRank.text = "";
                    background.GetComponent<Image>().color = Top3Player;
                    NumberC.text = "10,000";
                    NumberD.text = "1,000";
                    break;
                default:
                    if (rowIndex >= 3 && rowIndex < 10)
                    {
                        NumberC.text = "5,000";
                        NumberD.text = "500";
                    }
                    else
                    {
                        NumberC.text = "0";
                        NumberD.text = "0";
                    }

                    break;
            }

            Instantiate(PlayerData,
                new Vector2(LeaderBoardTotalContent.transform.position.x,
                    LeaderBoardTotalContent.transform.position.y - rowIndex * 70),
                Quaternion.identity, LeaderBoardTotalContent.transform);
            rowIndex++;
            yield return null;
        }
    }

    /// <summary>
    /// An empty "user_title" means the player has no name yet, so the name request panel replaces
    /// the rank summary. Otherwise the stored title is shown as MyName.
    /// </summary>
    private void GetMe()
    {
        var getTitle = PlayerPrefsX.GetString("user_title");
        if (getTitle.Equals(""))
        {
            NameRequestPanel.SetActive(true);
            YourRankData.SetActive(false);
        }
        else
        {
            NameRequestPanel.SetActive(false);
            YourRankData.SetActive(true);
            MyName.text = getTitle;
        }
    }

    /// <summary>
    /// MyRankNumber is one-based here, unlike rowIndex in the row builders; 0 or anything above 10
    /// gets no reward.
    /// </summary>
    private void SetMyReward()
    {
        {
            switch (MyRankNumber)
            {
                case 1:
                    //leader Color
                    MyRewardC.text = "30,000";
                    MyRewardD.text = "3,000";
                    break;
                case 2:
                    MyRewardC.text = "20,000";
                    MyRewardD.text = "2,000";
                    break;
                case 3:
                    MyRewardC.text = "10,000";
                    MyRewardD.text = "1,000";
                    break;
                default:
                    // Rank 7 gives 5,000 and 500, while rank 11 or a negative rank gives 0 and 0.
                    if (MyRankNumber >= 4 && MyRankNumber <= 10)
                    {
                        MyRewardC.text = "5,000";
                        MyRewardD.text = "500";
                    }
                    else
                    {
                        MyRewardC.text = "0";
                        MyRewardD.text = "0";
                    }

                    break;
            }
        }
    }

    public void UpdateMe()
    {
    }

    /// <summary>
    /// Clears the rows before deactivating, so the next enable goes through OnEnable and starts
    /// from an empty board.
    /// </summary>
    public void LeaderBoardOff()
    {
        foreach (Transform child in LeaderBoardWeeklyContent.transform) Destroy(child.gameObject);

        foreach (Transform child in LeaderBoardTotalContent.transform) Destroy(child.gameObject);

        gameObject.SetActive(false);
    }
}
