/*
 * Drives an account screen. Button handlers close every sub-panel and then open one through
 * HandleInvokes. The Do handlers check the typed email and password fields and write the first
 * failing rule's error string into that panel's response text. The busy field is shared by all
 * eight public On handlers: while it is true, each returns at its first line, and only
 * freeBusyFlag clears it. On enable, stored PlayerPrefsX keys decide whether the saved email is
 * shown, whether TryRegister or GetMe runs, and which name panel is visible.
 */
using GameAnalyticsSDK;
using Highway_Racer.Scripts;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class AccountPanel : MonoBehaviour
{
    public GameObject ChangeNamePanel;

    public Text MyName;
    public Text MyNewName;

    public GameObject NameRequestPanel;

    [Header("Name Errors")]
    public Text Infotext;
    public string SubmitName;
    public string ErrorNameExists;
    public string ErrorInvalidKeys;

    [Header("Name Change")]
    public Text ChangePrice;
    public int Price;

    [Header("Account")]
    public GameObject RecoverPanel;
    public GameObject ForgetPassPanel;
    public GameObject SubmitPanel;
    public GameObject ChangePanel;
    [Header("Account Details")]
    public GameObject SubmitDoneImage;

    [Header("Account Fields")]
    public InputField RecoveryEmailField;
    public InputField RecoveryPassField;
    public InputField SubmitEmailField;
    public InputField SubmitPassField;
    public InputField SubmitConfirmField;
    public InputField ChangeEmailField;
    public InputField ChangeOldPassword;
    public InputField ChangePassField;
    public InputField ChangeConfirmField;
    public InputField ForgotPassEmailField;

    public GameObject CurrentEmailContainer;
    public Text CurrentEmailDataField;

    [Header("Account Server Responses")]
    public Text RecoveryServerResponse;
    public Text SubmitServerResponse;
    public Text ChangeServerResponse;
    public Text ForgotPassServerResponse;
    public Text TotalServerResponseText;

    [Header("Error And Success Texts")]
    public string RecoverySuccess;
    public string RecoveryLoading;
    public string InvalidCredentialsError;
    public string SubmitSuccess;
    public string SubmitLoading;
    public string SubmitFailure;
    public string ChangeSuccess;
    public string ChangeLoading;
    public string ChangeFailure;
    public string ForgotPassSuccess;
    public string NoNameError;
    public string InternetConnectionError;
    public string EmailNotEnteredError;
    public string PasswordNotEnteredError;
    public string PasswordNotEnglishError;
    public string EmailNotEnglishError;
    public string EmailInUseError;
    public string OldPasswordNotCorrectError;
    public string PasswordsNotMatchError;
    public string PasswordLengthError;

    public int HideStatusTime;


    /// <summary>
    /// When true, OnSubmitBtnClicked ignores the click even if no account email is stored.
    /// </summary>
    private bool _accountSubmitCommited;
    /// <summary>
    /// Shared click guard: each public On handler returns immediately while it is true, so only one
    /// panel change or validated request is handled at a time.
    /// </summary>
    private bool busy;
    private readonly Regex _validEmailRegex = new Regex(@"^\s*?(.+)@(.+?)\s*$");

    public void OnRecoverBtnClicked()
    {
        if (busy)
        {
            return;
        }

        RecoverPanel.SetActive(false);
        ForgetPassPanel.SetActive(false);
        SubmitPanel.SetActive(false);
        ChangePanel.SetActive(false);
        busy = true;
        // HandleInvokes runs the lambda synchronously, so the panel opens and busy is cleared
        // before this method returns; the guard only blocks re-entry during the call.
        HandleInvokes(() => { ShowRecoveryPanel(); freeBusyFlag(); });
    }

    private void freeBusyFlag()
    {
        busy = false;
    }

    public void OnForgotPassBtnClicked()
    {
        if (busy)
        {
            return;
        }

        RecoverPanel.SetActive(false);
        ForgetPassPanel.SetActive(false);
        SubmitPanel.SetActive(false);
        ChangePanel.SetActive(false);
        busy = true;
        HandleInvokes(() => { ShowForgotPassPanel(); freeBusyFlag(); });
    }

    public void OnSubmitBtnClicked()
    {
        if (busy)
        {
            return;
        }
        // Submission is offered only while no email is stored (an empty string means none) and no
        // submit has been committed; otherwise the click does nothing and shows no feedback.
        if (!_accountSubmitCommited && PlayerPrefsX.GetString("account_email") == "")
        {
            // A stored user title is required first: with one, the submit panel opens; without
            // one, every panel stays closed and NoNameError sits in the shared status text until
            // HideStatusText clears it after HideStatusTime seconds.
            if (PlayerPrefsX.GetString("user_title") != "")
            {
                RecoverPanel.SetActive(false);
                ForgetPassPanel.SetActive(false);
                SubmitPanel.SetActive(false);
                ChangePanel.SetActive(false);
                busy = true;
                HandleInvokes(() => { ShowSubmitPanel(); freeBusyFlag(); });
                return;
            }
            RecoverPanel.SetActive(false);
            ForgetPassPanel.SetActive(false);
            SubmitPanel.SetActive(false);
            ChangePanel.SetActive(false);
            TotalServerResponseText.text = NoNameError;
            Invoke("HideStatusText", HideStatusTime);
        }
    }

    public void OnChangeBtnClicked()
    {
        if (busy)
        {
            return;
        }

        RecoverPanel.SetActive(false);
        ForgetPassPanel.SetActive(false);
        SubmitPanel.SetActive(false);
        ChangePanel.SetActive(false);
        busy = true;
        HandleInvokes(() => { ShowChangePanel(); freeBusyFlag(); });
    }

    public void OnDoRecoveryBtnClicked()
    {
        if (busy)
        {
            return;
        }

        string email = RecoveryEmailField.text;
        string password = RecoveryPassField.text;

        if (email.Length == 0 || password.Length == 0)
        {
            // Email is tested first, so when both fields are empty the email error is the one
            // shown.
            RecoveryServerResponse.text = (email.Length == 0 ? EmailNotEnteredError : PasswordNotEnteredError);
            return;
        }

        // Each password character is looked up in ENGLISH_CHARS, which holds only the 62 ASCII
        // letters and digits, and the loop stops at the first miss; "pass 1" fails at the space
        // and "Pass12" passes.
        bool isEnglish = true;
        foreach (char e in password)
        {
            if (!ENGLISH_CHARS.Contains(e.ToString()))
            {
                isEnglish = false;
                break;
            }
        }

        if (!isEnglish)
        {
            RecoveryServerResponse.text = PasswordNotEnglishError;
            return;
        }


        // Reaching here means both fields passed validation; setting busy makes every later click
        // on the guarded handlers return early.
        busy = true;
    }

    public void OnDoForgotPassBtnClicked()
    {
        if (busy)
        {
            return;
        }


        ForgetPassPanel.SetActive(false);


        busy = true;
    }

    public void OnDoSubmitBtnClicked()
    {
        if (busy)
        {
            return;
        }

        string email = SubmitEmailField.text;
        string password = SubmitPassField.text;
        string confirm = SubmitConfirmField.text;

        // Checks run in a fixed order: non-empty, email format, confirmation match, length of at
        // least 4, then character set. The first failure writes SubmitServerResponse and returns,
        // so only one error shows at a time.
        if(email.Length == 0 || password.Length == 0)
        {
            SubmitServerResponse.text = (email.Length == 0 ? EmailNotEnteredError : PasswordNotEnteredError);
            return;
        }

        // A format failure reuses the EmailNotEnglishError string.
        if(!_validEmailRegex.IsMatch(email))
        {
            SubmitServerResponse.text = EmailNotEnglishError;
            return;
        }

        if (password != confirm)
        {
            SubmitServerResponse.text = PasswordsNotMatchError;
            return;
        }

        // Minimum length is 4: "abc" is rejected here, while "abcd" goes on to the character
        // check.
        if(password.Length < 4)
        {
            SubmitServerResponse.text = PasswordLengthError;
            return;
        }

        bool isEnglish = true;
        foreach (char e in password)
        {
            if (!ENGLISH_CHARS.Contains(e.ToString()))
            {
                isEnglish = false;
                break;
            }
        }

        if (!isEnglish)
        {
            SubmitServerResponse.text = PasswordNotEnglishError;
            return;
        }


        busy = true;
    }

    public void OnDoChangeBtnClicked()
    {
        if (busy)
        {
            return;
        }

        string email = ChangeEmailField.text;
        string old = ChangeOldPassword.text;
        string password = ChangePassField.text;
        string confirm = ChangeConfirmField.text;

        if (email.Length == 0 || password.Length == 0)
        {
            ChangeServerResponse.text = (email.Length == 0 ? EmailNotEnteredError : PasswordNotEnteredError);
            return;
        }

        // Unlike the submit flow, confirmation is compared before the email format, so a malformed
        // email with mismatched passwords reports PasswordsNotMatchError.
        if (password != confirm)
        {
            ChangeServerResponse.text = PasswordsNotMatchError;
            return;
        }

        if (!_validEmailRegex.IsMatch(email))
        {
            ChangeServerResponse.text = EmailNotEnglishError;
            return;
        }


        if (password.Length < 4)
        {
            ChangeServerResponse.text = PasswordLengthError;
            return;
        }

        bool isEnglish = true;
        foreach (char e in password)
        {
            if (!ENGLISH_CHARS.Contains(e.ToString()))
            {
                isEnglish = false;
                break;
            }
        }

        if (!isEnglish)
        {
            ChangeServerResponse.text = PasswordNotEnglishError;
            return;
        }


        busy = true;
    }

    private void HideStatusText()
    {
        TotalServerResponseText.text = "";
    }
    private void ShowRecoveryPanel()
    {
        RecoverPanel.SetActive(true);
    }
    private void ShowForgotPassPanel()
    {
        ForgetPassPanel.SetActive(true);
    }
    private void ShowSubmitPanel()
    {
        SubmitPanel.SetActive(true);
    }
    private void ShowChangePanel()
    {
        ChangePanel.SetActive(true);
    }

    /// <summary>
    /// Wraps every panel-opening action. It cancels pending named Invoke calls, runs the action at
    /// once, and then schedules HideStatusText anew.
    /// </summary>
    private void HandleInvokes(Action action)
    {
        // Cancelling first means calls to these four methods left pending by an earlier click
        // cannot fire after this one; afterwards only the fresh HideStatusText timer remains.
        CancelInvoke("HideStatusText");
        CancelInvoke("ShowRecoveryPanel");
        CancelInvoke("ShowSubmitPanel");
        CancelInvoke("ShowChangePanel");
        action.Invoke();
        Invoke("HideStatusText", HideStatusTime);
    }

    private void Awake()
    {
        // Awake runs before OnEnable and Start, so analytics is initialised before the account
        // prefs are read.
        GameAnalytics.Initialize();
    }

    private const string ENGLISH_CHARS = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

    private void Start()
    {
    }

    private void OnEnable()
    {
        NameRequestPanel.SetActive(false);
        ChangeNamePanel.SetActive(false);

        // A non-empty stored email is displayed and SubmitDoneImage is turned on to show the
        // account was already submitted.
        if (PlayerPrefsX.GetString("account_email") != "")
        {
            CurrentEmailDataField.text = PlayerPrefsX.GetString("account_email");
            CurrentEmailContainer.SetActive(true);
            SubmitDoneImage.SetActive(true);
        }
        else
        {
            CurrentEmailContainer.SetActive(false);
        }

        // With no stored token, TryRegister asks Identity for device info; otherwise GetMe picks
        // the name panel from stored prefs.
        if (PlayerPrefsX.GetString("token") == "")
        {
            TryRegister();
        }
        else
        { 
            GetMe();
        }

        // Price is shown as a plain integer, without group separators.
        ChangePrice.text = Price.ToString();

        Infotext.text = SubmitName;
    }


    void TryRegister()
    {
        Identity.GetAndroidInfo();
    }

    void GetMe()
    {
        // Both panels are hidden first, and each branch below turns exactly one back on.
        NameRequestPanel.SetActive(false);
        ChangeNamePanel.SetActive(false);

        string title = PlayerPrefsX.GetString("user_title");
        // With a stored title, the changeName pref decides the view: exactly "allowed" shows
        // NameRequestPanel with the title in MyName, and any other value shows ChangeNamePanel
        // with it in MyNewName. With no title, the request panel opens with an empty name.
        if (title != "")
        {
            if (PlayerPrefsX.GetString("changeName") == "allowed")
            {
                NameRequestPanel.SetActive(true);
                MyName.text = title;
            }
            else
            {
                ChangeNamePanel.SetActive(true);
                MyNewName.text = title;
            }
        }
        else
        {
            NameRequestPanel.SetActive(true);
            MyName.text = "";
        }
    }

    public void SignMe()
    {

    }

    public void ChangeMyName()
    {
    }


    public void ChangeName()
    {
        // Swaps from the change-name view back to the name-request view.
        NameRequestPanel.SetActive(true);
        ChangeNamePanel.SetActive(false);

    }
}
