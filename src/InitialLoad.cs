/*
 * Runs the startup before login. Awake initialises GameAnalytics, then Start calls StartGame,
 * which shows a random tip and passes control to HandleStartGameState. That method writes launch
 * defaults into PlayerPrefsX, bumps the StartGame launch counter and schedules LoadGame after
 * LoadTime seconds. LoadGame logs an analytics design event and starts an async load of the
 * tutorial or main menu scene. Recovery and forgot-password buttons toggle their panels, guarded
 * by the shared recovering and loggedIn flags. DoAfterLoginSuccess pulls prefs from the server and
 * re-enters the same start path with _recovered set, so no starting balance is granted.
 */
using System.Collections;
using System.Collections.Generic;
using GameAnalyticsSDK;
using Network;
using Network.Model;
using Network.Request;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;
using Highway_Racer.Scripts;


//---------------------------------------------------------------------------------------
// INITIAL LOAD | SETTINGS | MANAGING SCENE LOADING AND UI THINGS PRE LOGIN
//---------------------------------------------------------------------------------------
public class InitialLoad : MonoBehaviour
{
    /// <summary>
    /// HandleTutorialTest reads these toggles in declaration order, and the first one set decides
    /// the tutorial progress it writes. If none is set, nothing is written.
    /// </summary>
    [Header("Tutrorial Manager")]
    public bool Tutorial_0;
    public bool Tutorial_1;
    public bool Tutorial_2;
    public bool Tutorial_3;
    public bool Tutorial_3_1;

    /// <summary>
    /// LoadScene fills this bar with raw async progress, so it stops near 0.9 while scene
    /// activation is held back.
    /// </summary>
    [Header("Scene Loading")]
    public Slider _progressBar;

    public GameObject kk;

    [Header("Authentication")]
    public GameObject LoginPanel;

    public GameObject InternetCheck;

    public GameObject RecoverPanel;
    public GameObject ForgotPassPanel;
    public InputField EmailField;
    public InputField PasswordField;
    public InputField ForgotPassEmailField;
    public Text TotalResponseText;
    public Text RecoveryResponseText;
    public Text ForgotPassResponseText;

    /// <summary>
    /// One entry is picked at random on each start. The array needs at least one string, because an
    /// empty array makes Tip[0] throw before the start callback runs.
    /// </summary>
    [Header("Tips")]
    public string[] Tip;
    public Text TipText;

    [Header("Errors")]
    public string RecoverySuccess;

    public string RecoveryLoading;

    public string InvalidCredentialsError;

    public string ForgotPassSuccess;

    public string InternetConnectionError;

    public string EmailNotEnteredError;

    public string PasswordNotEnteredError;

    public string PasswordNotEnglishError;

    /// <summary>
    /// Seconds that Invoke waits before HideStatusText clears the status message.
    /// </summary>
    [Header("time")]
    public int ErrorWaitTime;

    /// <summary>
    /// FirstCurrency and FirstDiamond are written only when the launch counter reaches 1 and the
    /// player was not recovered.
    /// </summary>
    public int FirstCurrency;

    public int FirstDiamond;

    /// <summary>
    /// Delay in seconds between HandleStartGameState and LoadGame.
    /// </summary>
    public float LoadTime;

    /// <summary>
    /// Set when a recovery attempt starts. It blocks the recover and forgot-password buttons until
    /// ShowRecoverPanel clears it.
    /// </summary>
    bool recovering = false;

    /// <summary>
    /// Set after server prefs arrive, so HandleStartGameState skips the first-launch balance grant.
    /// </summary>
    bool _recovered = false;

    bool _online = false;

    /// <summary>
    /// Checked first by every button handler so no panel action runs once logged in.
    /// </summary>
    bool loggedIn = false;

    private static string _responseId;

    private const string TestAppId = "alsoatsrtrotpqacegkehkaiieckldhrgsbspqtgqnbrrfccrtbdomgjtahflchkqtqosa";

    private const string mainKey = "gsngbqbktfraenrpejerfjsitklnraricmdesqoaamerbotopnigqcsebdlelnopjebfio";

    //---------------------------------------------------------------------------------------
    // AwakeFunctions
    //---------------------------------------------------------------------------------------
    void Awake()
    {
        // Awake runs before any Start, so analytics is initialised before LoadGame sends design
        // events.
        GameAnalytics.Initialize();
    }

    //---------------------------------------------------------------------------------------
    // START FUNCTION | INITIAL FUNCTION
    //---------------------------------------------------------------------------------------
    void Start()
    {
        StartGame();
    }

    //---------------------------------------------------------------------------------------
    // Check internet is in 1 seconds revoke
    //---------------------------------------------------------------------------------------
    void CheckNetRevoke()
    {
        // Invoke looks the method up by name, so renaming CheckNet breaks this only at runtime,
        // never at compile time.
        Invoke("CheckNet", 1.0f);
    }
    //---------------------------------------------------------------------------------------
    // Check internet connection, if not display error and check in 1 second revoke
    //---------------------------------------------------------------------------------------
    void CheckNet()
    {
        // Rechecks once per second while there is no connection, showing InternetCheck each time.
        // Once reachable it runs StartGame, but InternetCheck stays active here.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            InternetCheck.SetActive(true);
            CheckNetRevoke();
        }
        else
            StartGame();
    }
    //---------------------------------------------------------------------------------------
    // if internet is available start the game basically doing i
    //---------------------------------------------------------------------------------------
    void StartGame()
    {
        // The lambda runs only after a tip has been chosen and shown.
        HandleStartUpThings(() =>
        {
            HandleStartGameState();
        });
    }

    //---------------------------------------------------------------------------------------
    // STORE CURRENT BUNDLE AND SDK VERSION
    //---------------------------------------------------------------------------------------
    void CheckPlayerPrefsForUpdate()
    {
        // Stores the current bundle version code and the Android SDK version in prefs.
        AndroidInfo androidInfo = Identity.GetAndroidInfo();

        PlayerPrefsX.SetInt(
                   "bundle",
                   GameEnviroment.RalvatoProperties._bundleVersionCode
                   );

        PlayerPrefs.SetInt("sdk_version", androidInfo.SdkVersion);
    }

    //---------------------------------------------------------------------------------------
    // JUST FOR TESTING | START A NEW GAME 
    //---------------------------------------------------------------------------------------
    public void OnNewUserBtnClicked()
    {
        // INCASE USER CLICKED NEW ACCOUNT BUTTON BEFORE RECOVER DONE
        if (loggedIn) return;

        // Tutorial values must be written before LoadGame, which runs LoadTime seconds later and
        // reads TutorialLevel to pick the scene.
        HandleTutorialTest();
        HandleStartGameState();

    }

    //---------------------------------------------------------------------------------------
    // RECOVER BUTTON ON CLICKED, hides recover and forgot password panels, then shows recover
    //---------------------------------------------------------------------------------------
    public void OnRecoverBtnClicked()
    {
        // INCASE USER CLICKED RECOVER BUTTON BEFORE RECOVER DONE
        if (loggedIn) return;
        // Ignored while a recovery attempt is pending, so the panel is not reopened mid-request.
        if (recovering) return;

        // Hiding both panels before showing one keeps at most one of them visible.
        RecoverPanel.SetActive(false);
        ForgotPassPanel.SetActive(false);
        ShowRecoverPanel();
    }

    //---------------------------------------------------------------------------------------
    // FORGOT PASSWORD BUTTON ON CLICKED, hides recover panel, then shows forgot password
    //---------------------------------------------------------------------------------------
    public void OnForgotPassBtnClickedd()
    {
        // INCASE USER CLICKED forget pass account BUTTON BEFORE RECOVER DONE
        if (loggedIn) return;

        // ShowForgetPassPanel does not clear recovering, unlike ShowRecoverPanel.
        if (recovering) return;

        ForgotPassPanel.SetActive(false);
        RecoverPanel.SetActive(false);
        ShowForgetPassPanel();
    }


    //---------------------------------------------------------------------------------------
    // DO RECOVERY BUTTON ON CLICKED, does recover method and calls responses
    //---------------------------------------------------------------------------------------
    public void OnDoRecoveryBtnClicked()
    {
        // INCASE USER CLICKED RealLogin BUTTON BEFORE RECOVER DONE
        if (loggedIn) return;


        // Email is checked for emptiness only, not format. Email is checked before password, so
        // only the first failing message is shown.
        string email = EmailField.text;
        string password = PasswordField.text;

        // CHECK IF EMAIL IS ENTERED
        if (email.Length == 0)
        {
            RecoveryResponseText.text = EmailNotEnteredError;
            return;
        }

        // CHECK IF PASSWORD IS ENTERED
        if (password.Length == 0)
        {
            RecoveryResponseText.text = PasswordNotEnteredError;
            return;
        }

        // CHECK IF PASSWORD IS IN ENGLISH
        var isEnglish = true;
        // Each character must be an ASCII letter or digit, and the loop stops at the first
        // failure. For example, "Pass123" passes, while "pass word" fails at the space.
        foreach (var c in password)
            if (!("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".Contains(
                    c.ToString()
                    )))
            {
                isEnglish = false;
                break;
            }

        if (!isEnglish)
        {
            RecoveryResponseText.text = PasswordNotEnglishError;
            return;
        }

        // Builds the user and device models from the input fields, Unity SystemInfo and the
        // Android info.
        User requestModel = new User();
        requestModel.Email = email;
        requestModel.Password = password;
        var androidInfo = Identity.GetAndroidInfo();

        Device requestDevice = new Device();
        requestDevice.Name = SystemInfo.deviceModel;
        requestDevice.Uuid = androidInfo.Uuid;
        requestDevice.Imei = SystemInfo.deviceUniqueIdentifier;
        requestDevice.Mac = NetworkController.GetMacAddress();
        requestDevice.SdkVersion = androidInfo.SdkVersion;
        requestDevice.BundleVersion = GameEnviroment.RalvatoProperties._bundleVersionCode;

        // Cancelling first stops an earlier scheduled hide from wiping the new loading message
        // early. A fresh hide then fires ErrorWaitTime seconds from now.
        CancelInvoke("HideStatusText");
        TotalResponseText.text = RecoveryLoading;
        Invoke("HideStatusText", ErrorWaitTime);
        // Marking recovering makes the recover and forgot buttons do nothing until
        // ShowRecoverPanel runs.
        RecoverPanel.SetActive(false);
        recovering = true;
    }

    //---------------------------------------------------------------------------------------
    // DO FORGOT PASSWORD BUTTON ON CLICKED, hides forgot password panel
    //---------------------------------------------------------------------------------------
    public void OnDoForgotPassBtnClicked()
    {
        // INCASE USER CLICKED DoForgotPass BUTTON BEFORE RECOVER DONE
        if (loggedIn) return;

        // Unlike the other panel handlers, this one does not check recovering.
        ForgotPassPanel.SetActive(false);
    }

    //---------------------------------------------------------------------------------------
    // HIDE ERROR TEXT
    //---------------------------------------------------------------------------------------
    void HideStatusText()
    {
        // Reached only through Invoke by name, from OnDoRecoveryBtnClicked.
        TotalResponseText.text = "";
    }

    //---------------------------------------------------------------------------------------
    // LOGIN BUTTON ON CLICKED, Hides Login panel to see real login if by any chance user
    // got to Recover Panel
    //---------------------------------------------------------------------------------------
    void HideLoginPanel()
    {
        LoginPanel.SetActive(false);
    }

    //---------------------------------------------------------------------------------------
    // WHEN USER HAS SUCCESSFULY LOGIN DO STUFF
    //---------------------------------------------------------------------------------------
    void DoAfterLoginSuccess()
    {
        // GameObject.Find searches active objects by exact name. An inactive or renamed
        // PlayerPrefsObj, or one missing PlayerPrefsController, throws here.
        GameObject.Find("PlayerPrefsObj").GetComponent<PlayerPrefsController>()
            .GetAllPlayerPrefsFromServer(() =>
            {
                // _recovered must be set before HandleStartGameState, so the first-launch grant is
                // skipped even if the counter reaches 1.
                _recovered = true;
                HandleTutorialTest();
                HandleStartGameState();
                return;
            });
    }

    //---------------------------------------------------------------------------------------
    // SHOW RECOVERY SERVICE
    //---------------------------------------------------------------------------------------
    void ShowRecoverPanel()
    {
        RecoverPanel.SetActive(true);
        // Clearing the flag re-enables the recover and forgot-password buttons.
        recovering = false;
    }

    //---------------------------------------------------------------------------------------
    // SHOW FORGOT PASSWORD SERVICE
    //---------------------------------------------------------------------------------------
    void ShowForgetPassPanel()
    {
        ForgotPassPanel.SetActive(true);
    }

    //---------------------------------------------------------------------------------------
    // HANDLE STARTUP THINGS LIKE TIPS, TWIN ACCESS AND ...
    //---------------------------------------------------------------------------------------
    void HandleStartUpThings(System.Action action)
    {
        // The int overload excludes the maximum, so with 5 tips the index is 0 to 4.
        var randomIndex = UnityEngine.Random.Range(0 , Tip.Length);
        TipText.text = Tip[randomIndex];


        // The callback runs synchronously, right after the tip text is set.
        action();
    }


    //---------------------------------------------------------------------------------------
    // IN TUTORIAL TEST MODE ONLY
    //---------------------------------------------------------------------------------------
    void HandleTutorialTest()
    {
        // This is an else-if chain, so if Tutorial_1 and Tutorial_3 are both set, TutorialLevel
        // becomes 1.
        if (Tutorial_0)
        {
            PlayerPrefsX.SetInt("TutorialLevel", 0);
            PlayerPrefsX.SetInt("TutorialProfile", 0);
            PlayerPrefsX.SetInt("TutorialShop", 0);
            PlayerPrefsX.SetInt("TutorialLeaderboard", 0);
        }
        else if (Tutorial_1)
        {
            PlayerPrefsX.SetInt("TutorialLevel", 1);
            PlayerPrefsX.SetInt("TutorialProfile", 0);
            PlayerPrefsX.SetInt("TutorialShop", 0);
            PlayerPrefsX.SetInt("TutorialLeaderboard", 0);
        }
        else if (Tutorial_2)
        {
            PlayerPrefsX.SetInt("TutorialLevel", 2);
            PlayerPrefsX.SetInt("TutorialProfile", 0);
            PlayerPrefsX.SetInt("TutorialShop", 0);
            PlayerPrefsX.SetInt("TutorialLeaderboard", 0);
        }
        else if (Tutorial_3)
        {
            PlayerPrefsX.SetInt("TutorialLevel", 3);
            PlayerPrefsX.SetInt("TutorialProfile", 0);
            PlayerPrefsX.SetInt("TutorialShop", 0);
            PlayerPrefsX.SetInt("TutorialLeaderboard", 0);
        }
        else if (Tutorial_3_1)
        {
            // Uses the same level 3 as Tutorial_3 but marks profile, shop and leaderboard as 1
            // instead of 0.
            PlayerPrefsX.SetInt("TutorialLevel", 3);
            PlayerPrefsX.SetInt("TutorialProfile", 1);
            PlayerPrefsX.SetInt("TutorialShop", 1);
            PlayerPrefsX.SetInt("TutorialLeaderboard", 1);
        }
    }

    //---------------------------------------------------------------------------------------
    // AFTER RECOVERY
    //---------------------------------------------------------------------------------------
    void HandleStartGameState()
    {
        // ADD PLAYER AND ENEMY NOS & TURBO TO ALL PLAYERS
        PlayerPrefsX.SetBool("Divo(Clone)NOS", true);
        // Written on every call, so these flags are forced back to true each launch.
        PlayerPrefsX.SetBool("Divo(Clone)Turbo", true);
        PlayerPrefsX.SetBool("Lamborghini(Clone)NOS", true);
        PlayerPrefsX.SetBool("Lamborghini(Clone)Turbo", true);

        // Each call adds one, including calls from the new-user and post-login paths.
        PlayerPrefsX.SetInt("StartGame", PlayerPrefsX.GetInt("StartGame") + 1);
        // Needs an active object named SessionsObj with a SessionController, or this throws.
        GameObject.Find("SessionsObj").GetComponent<SessionController>().StartController();

        // On a fresh install the counter goes to 1 and the starting balances are granted. Later
        // launches (2, 3, ...) and recovered players get no grant.
        if (PlayerPrefsX.GetInt("StartGame") == 1 && !_recovered)
        {
            PlayerPrefsX.SetInt("Currency", FirstCurrency);
            PlayerPrefsX.SetInt("Diamond", FirstDiamond);
            PlayerPrefsX.SetInt("XP", 0);
        }

        // These counters restart from zero on every launch.
        PlayerPrefsX.SetInt("RepeatCounter", 0);
        PlayerPrefsX.SetInt("HomeVisitCounter", 0);
        PlayerPrefsX.SetInt("CommentAsk", 0);
        PlayerPrefsX.SetInt("ChanceReward", 0);

        // Each call schedules its own LoadGame, so two calls mean two scene loads are started.
        Invoke("LoadGame", LoadTime);
    }

    //---------------------------------------------------------------------------------------
    // LOAD GAME, STARTS LOADING THE GAME
    //---------------------------------------------------------------------------------------
    void LoadGame()
    {
        // Read after the LoadTime delay, so it includes every increment made before then.
        var launchCount = PlayerPrefsX.GetInt("StartGame");

        // Launch counts that get their own numbered analytics event.
        List<int> milestones = new List<int>();
        milestones.Add(1);
        milestones.Add(2);
        milestones.Add(3);
        milestones.Add(4);
        milestones.Add(6);
        milestones.Add(8);
        milestones.Add(10);
        milestones.Add(15);
        milestones.Add(20);
        milestones.Add(25);
        milestones.Add(30);
        milestones.Add(40);
        milestones.Add(50);
        milestones.Add(75);
        milestones.Add(100);
        milestones.Add(150);
        milestones.Add(200);
        milestones.Add(300);
        milestones.Add(400);
        milestones.Add(500);
        milestones.Add(750);
        milestones.Add(1000);
        milestones.Add(2000);
        milestones.Add(5000);
        milestones.Add(10000);

        // For example, launch 6 sends "StartGame:6", launch 7 sends plain "StartGame", and
        // anything above 10000 is always plain.
        if (milestones.Contains(launchCount))
        {
            GameAnalytics.NewDesignEvent("StartGame:" + launchCount.ToString());
        }
        else
        {
            GameAnalytics.NewDesignEvent("StartGame");
        }

        // TUTRORIAL SKIP TEMPLATE
        if (PlayerPrefsX.GetInt("TutorialLevel") == 0)
        {
            // FIRST LEVEL TUTORIAL
            PlayerPrefsX.SetInt("SelectedPlayerCarIndex", 6);
            // The car index is written before loading, so the tutorial scene starts with car 6
            // selected.
            StartCoroutine(LoadScene("HighwayTutorial"));
        }
        else
        {

            // Any TutorialLevel other than 0 goes to the main menu.
            StartCoroutine(LoadScene("MainMenu"));
        }
    }

    //---------------------------------------------------------------------------------------
    // LOAD SCENE
    //---------------------------------------------------------------------------------------
    IEnumerator LoadScene(string sceneName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        // While activation is disallowed, Unity halts progress at 0.9, so the loop below ends once
        // progress passes 0.89.
        async.allowSceneActivation = false;
        while (async.progress <= .89f)
        {
            // Yielding each frame lets the bar redraw between progress reads.
            _progressBar.value = async.progress;
            yield return null;
        }
        // Activation completes the load, and Single mode replaces the currently loaded scenes,
        // including this one.
        async.allowSceneActivation = true;
    }
}
