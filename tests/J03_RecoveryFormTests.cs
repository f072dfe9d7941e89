/*
 * Drives the loading screen's recovery and forgot-password forms through their button handlers,
 * then checks which panel is shown and what status text appears. Form creates the two controllers
 * the screen uses and sets its texts and timing. It fills the email and password fields, steps the
 * engine once and opens the recovery panel, so every test starts with the recovery form visible.
 * Panels returns the pair (recovery panel active, forgot panel active) that the assertions
 * compare.
 */
using UnityEngine;
using Utils;
using Xunit;

public class J03_RecoveryFormTests : Scene
{
    private static InitialLoad Form(string email = "a@b.c", string password = "abc123")
    {
        new GameObject("PlayerPrefsObj").AddComponent<PlayerPrefsController>();
        new GameObject("SessionsObj").AddComponent<SessionController>();
        InitialLoad load = Make<InitialLoad>(l =>
        {
            l.Tip = new[] { "a" }; l.LoadTime = 100f; l.ErrorWaitTime = 2; l.RecoveryLoading = "wait";
            l.EmailNotEnteredError = "no email"; l.PasswordNotEnteredError = "no pass"; l.PasswordNotEnglishError = "not english";
        });
        (load.EmailField.text, load.PasswordField.text) = (email, password);
        // The engine is stepped once before the click, so the screen has run its first update
        // before the form is opened.
        EngineLoop.Step();
        load.OnRecoverBtnClicked();
        return load;
    }

    private static (bool, bool) Panels(InitialLoad l) => (l.RecoverPanel.activeSelf, l.ForgotPassPanel.activeSelf);

    [Fact]
    public void J03_ValidRecovery_ShowsLoading_HidesPanel_BlocksButtons()
    {
        InitialLoad load = Form();
        Assert.Equal((true, false), Panels(load));
        load.OnDoRecoveryBtnClicked();
        // A valid submit puts RecoveryLoading into the shared status text and hides both panels.
        Assert.Equal(("wait", (false, false)), (load.TotalResponseText.text, Panels(load)));
        // These two clicks would normally open a panel, but after a valid submit they are expected
        // to have no effect.
        load.OnRecoverBtnClicked();
        load.OnForgotPassBtnClickedd();
        Assert.Equal((false, false), Panels(load));
        // 2.1 seconds passes the ErrorWaitTime of 2 set in Form, and by then the status text must
        // be cleared.
        EngineLoop.Run(2.1f);
        Assert.Equal("", load.TotalResponseText.text);
    }

    [Theory]
    [InlineData("", "", "no email")]
    [InlineData("a@b.c", "", "no pass")]
    [InlineData("a@b.c", "abc 12", "not english")]
    public void InvalidInput_ShowsFirstFailingCheck_AndKeepsButtonsFree(string email, string password, string error)
    {
        InitialLoad load = Form(email, password);
        load.OnDoRecoveryBtnClicked();
        // Each row fails one check, in order: empty email, then empty password, then a password
        // with a space. The error goes to the form's own text and the shared status stays empty.
        Assert.Equal((error, "", (true, false)), (load.RecoveryResponseText.text, load.TotalResponseText.text, Panels(load)));
        load.OnForgotPassBtnClickedd();
        Assert.Equal((false, true), Panels(load));
    }

    [Fact]
    public void RepeatedRecovery_RestartsStatusWait()
    {
        InitialLoad load = Form();
        load.OnDoRecoveryBtnClicked();
        // A second submit at 1.5 s restarts the wait. One second later (2.5 s after the first
        // submit) the text is still there, and it clears only 2.1 s after the second submit.
        EngineLoop.Run(1.5f);
        load.OnDoRecoveryBtnClicked();
        EngineLoop.Run(1f);
        Assert.Equal("wait", load.TotalResponseText.text);
        EngineLoop.Run(1.1f);
        Assert.Equal("", load.TotalResponseText.text);
    }

    [Fact]
    public void ForgotPassForm_ReplacesRecoverForm_AndDoHidesIt()
    {
        InitialLoad load = Form();
        load.OnForgotPassBtnClickedd();
        Assert.Equal((false, true), Panels(load));
        load.OnRecoverBtnClicked();
        Assert.Equal((true, false), Panels(load));
        load.OnForgotPassBtnClickedd();
        // Submitting the forgot form hides it too, which leaves both panels off.
        load.OnDoForgotPassBtnClicked();
        Assert.Equal((false, false), Panels(load));
    }
}
