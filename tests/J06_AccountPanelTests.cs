/*
 * Exercises AccountPanel in four areas: which name and email panels show for a stored title,
 * token, change-name flag and email; the order of input checks on the forms; panel switching; and
 * the lock after a valid recovery. Panel writes those four PlayerPrefs before building the
 * component and sets each error text to a short marker, so an assertion can tell which check
 * failed. Get and Tap reach fields and handlers by name through reflection. This lets one theory
 * cover the Submit, Change and Recovery forms, whose members follow the pattern form name plus
 * suffix.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J06_AccountPanelTests : Scene
{
    /// <summary>
    /// These are the four form panels. The switching tests expect exactly one of them active after
    /// its form button is tapped.
    /// </summary>
    private static readonly string[] Forms = { "RecoverPanel", "ForgetPassPanel", "SubmitPanel", "ChangePanel" };

    private static AccountPanel Panel(string title = "", string token = "t", string changeName = "", string email = "")
    {
        PlayerPrefs.SetString("user_title", title);
        PlayerPrefs.SetString("token", token);
        PlayerPrefs.SetString("changeName", changeName);
        PlayerPrefs.SetString("account_email", email);
        return Make<AccountPanel>(p =>
        {
            p.EmailNotEnteredError = "NoEmail"; p.PasswordNotEnteredError = "NoPass"; p.EmailNotEnglishError = "BadEmail";
            p.PasswordsNotMatchError = "NoMatch"; p.PasswordLengthError = "Short"; p.PasswordNotEnglishError = "BadPass";
            p.NoNameError = "NoName"; p.HideStatusTime = 2; p.Price = 300; p.SubmitName = "Enter";
        });
    }

    private static object Get(AccountPanel p, string field) => typeof(AccountPanel).GetField(field).GetValue(p);
    private static void Tap(AccountPanel p, string method) => typeof(AccountPanel).GetMethod(method).Invoke(p, null);

    [Fact]
    public void J06_RegisteredPlayer_SeesEmailAndNamePanels_AndOpensForms()
    {
        AccountPanel p = Panel("Ali", email: "me@x.com");
        // A stored email fills and shows the current-email block. A stored title with the default
        // token shows the change-name panel instead of the name request.
        Assert.Equal(("me@x.com", true, true), (p.CurrentEmailDataField.text, p.CurrentEmailContainer.activeSelf, p.SubmitDoneImage.activeSelf));
        Assert.Equal((true, false, "Ali"), (p.ChangeNamePanel.activeSelf, p.NameRequestPanel.activeSelf, p.MyNewName.text));
        // The Price of 300 appears as text, and Infotext takes SubmitName.
        Assert.Equal(("300", "Enter"), (p.ChangePrice.text, p.Infotext.text));
        // Opening the change form and then the recover form must leave only the recover form
        // active.
        p.OnChangeBtnClicked();
        p.OnRecoverBtnClicked();
        Assert.Equal((true, false), (p.RecoverPanel.activeSelf, p.ChangePanel.activeSelf));
        p.ChangeName();
        Assert.Equal((true, false), (p.NameRequestPanel.activeSelf, p.ChangeNamePanel.activeSelf));
    }

    [Theory]
    [InlineData("", "", "t", true, "")]
    [InlineData("Ali", "allowed", "t", true, "Ali")]
    [InlineData("Ali", "", "", false, "")]
    public void J06_NamePanels_FollowTitleAndChangeName(string title, string changeName, string token, bool request, string shown)
    {
        AccountPanel p = Panel(title, token, changeName);
        // In the rows, no title asks for a name. A title with the change-name flag set shows it in
        // MyName. A title with an empty token shows neither the request nor the name.
        Assert.Equal((request, false, shown), (p.NameRequestPanel.activeSelf, p.ChangeNamePanel.activeSelf, p.MyName.text));
        Assert.False(p.CurrentEmailContainer.activeSelf);
    }

    [Theory]
    [InlineData("Submit", "", "abcd", "abcd", "NoEmail")]
    [InlineData("Submit", "a@b", "", "", "NoPass")]
    [InlineData("Submit", "ab", "x", "y", "BadEmail")]
    [InlineData("Change", "ab", "x", "y", "NoMatch")]
    [InlineData("Change", "ab", "abcd", "abcd", "BadEmail")]
    [InlineData("Submit", "a@b", "abc", "abc", "Short")]
    [InlineData("Change", "a@b", "ab d", "ab d", "BadPass")]
    [InlineData("Recovery", "a", "\u00e91", "", "BadPass")]
    [InlineData("Submit", " a@b ", "Ab12", "Ab12", "")]
    public void J06_FormChecks_StopAtFirstFailureInOrder(string form, string email, string pass, string confirm, string error)
    {
        // Checks stop at the first failure: empty email, empty password, then a malformed email
        // such as "ab" (where "a@b" passes). Change compares the two passwords before the email,
        // while Submit checks the email first. After that come a password of three characters,
        // then a non-English password. Recovery rejects "é1" even though its email "a" is
        // malformed. The last row passes with spaces around the email, so an empty response is
        // expected.
        AccountPanel p = Panel();
        ((InputField)Get(p, form + "EmailField")).text = email;
        ((InputField)Get(p, form + "PassField")).text = pass;
        // The recovery form has no confirm field, so it is skipped.
        if (form != "Recovery") ((InputField)Get(p, form + "ConfirmField")).text = confirm;
        Tap(p, "OnDo" + form + "BtnClicked");
        Assert.Equal(error, ((Text)Get(p, form + "ServerResponse")).text);
    }

    [Theory]
    [InlineData("OnRecoverBtnClicked", "RecoverPanel")]
    [InlineData("OnForgotPassBtnClicked", "ForgetPassPanel")]
    [InlineData("OnSubmitBtnClicked", "SubmitPanel")]
    [InlineData("OnChangeBtnClicked", "ChangePanel")]
    public void J06_FormButton_ShowsOnlyItsForm_AndAcceptsTapsAgain(string button, string form)
    {
        AccountPanel p = Panel("Ali");
        Tap(p, button);
        // Exactly the tapped form is active. The Submit attempt that follows must still answer,
        // which shows taps are not blocked.
        foreach (string f in Forms) Assert.Equal(f == form, ((GameObject)Get(p, f)).activeSelf);
        p.OnDoSubmitBtnClicked();
        Assert.Equal("NoEmail", p.SubmitServerResponse.text);
    }

    [Fact]
    public void J06_SubmitWithoutName_ShowsNoNameError_ClearedAfterHideStatusTime()
    {
        AccountPanel p = Panel();
        // With no stored title, opening Submit puts NoName in the shared status and does not show
        // the form.
        p.OnSubmitBtnClicked();
        Assert.Equal(("NoName", false), (p.TotalServerResponseText.text, p.SubmitPanel.activeSelf));
        // HideStatusTime is 2: the text is still there at 1.9 s and cleared by 2.1 s. Other
        // buttons still work afterwards.
        EngineLoop.Run(1.9f);
        Assert.Equal("NoName", p.TotalServerResponseText.text);
        EngineLoop.Run(0.2f);
        Assert.Equal("", p.TotalServerResponseText.text);
        p.OnRecoverBtnClicked();
        Assert.True(p.RecoverPanel.activeSelf);
    }

    [Fact]
    public void J06_AfterValidRecovery_EveryButtonIsIgnored()
    {
        AccountPanel p = Panel();
        p.RecoveryEmailField.text = "a@b";
        p.RecoveryPassField.text = "abcd";
        // A valid recovery submit locks the panel. The recover panel is then hidden by hand so the
        // test can see whether any later tap reopens it.
        p.OnDoRecoveryBtnClicked();
        p.RecoverPanel.SetActive(false);
        foreach (string m in new[] { "OnRecoverBtnClicked", "OnForgotPassBtnClicked", "OnSubmitBtnClicked", "OnChangeBtnClicked",
            "OnDoSubmitBtnClicked", "OnDoChangeBtnClicked", "OnDoForgotPassBtnClicked" })
            Tap(p, m);
        // Only the hand-hidden recover panel is off and no response text is written, so none of
        // the seven handlers acted.
        foreach (string f in Forms) Assert.Equal(f != "RecoverPanel", ((GameObject)Get(p, f)).activeSelf);
        Assert.Equal(("", "", ""), (p.TotalServerResponseText.text, p.SubmitServerResponse.text, p.ChangeServerResponse.text));
    }
}
