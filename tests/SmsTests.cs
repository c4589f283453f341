/*
 * Runs the register, reset-password and bind-phone screens against the test's SMS server and
 * account server, checking both the UI and the stored state. Each flow types a phone number and
 * asks for a code through GetCode. GetCode waits until the SMS server holds a code for that number
 * and the button shows a countdown, then types either the real code or a wrong one. Logged-out
 * flows begin with StartApp, while bind flows log in and go through the settings panel. Failures
 * are checked by the error object that appears and by the server's account table staying as it
 * was.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J4 register, J5 reset password, J28 bind phone: the SMS code goes through the pre-login server.
public class SmsTests : AppTest
{
    /// <summary>
    /// Every flow uses this one number, so sms.LastCode(TEL) and server.accounts[TEL] refer to the
    /// same account across the steps of a test.
    /// </summary>
    const string TEL = "13800138000";

    // Asks for a code on the open panel and types the one the SMS server texted.
    void GetCode(string sTel, bool bRight = true)
    {
        Type("inputFieldTel", sTel);
        Click("btnGetVerifyCode");
        // The countdown suffix on the button is awaited as well as the code, so typing only starts
        // once the panel itself has reacted to the send.
        Assert.True(WaitFor(() => sms.LastCode(sTel) != null && TextOf("btnGetVerifyCode").EndsWith("s")), "no code sent");
        // The wrong code is six zeros; tests that pass false later retype the real code from
        // sms.LastCode.
        Type("inputFieldVerifyCode", bRight ? sms.LastCode(sTel) : "000000");
    }

    [Fact]
    public void RegisterChecksTheCodeCreatesTheAccountAndFillsLogin()
    {
        StartApp();
        Click("btnRegister");
        GetCode(TEL);
        Type("inputFieldPwd", "pwd12345");
        // This first tap is made before the agreement toggle is set, so it must show the protocol
        // error; only the tap after toggling registers.
        Click("btnRegister");
        Assert.NotNull(Active("goAgreeProtocolError"));
        Click("toggleAgreeProtocol");
        Click("btnRegister");

        Assert.True(WaitFor(() => Active("panelRegisterSuccess") != null));
        Assert.Equal("pwd12345", server.accounts[TEL]);
        Click("btnOk");
        Assert.Equal(TEL, TextOf("inputFieldTel"));
        Assert.Equal("pwd12345", TextOf("inputFieldPwd"));
    }

    [Fact]
    public void RegisterWithWrongCodeOrTakenPhoneShowsTheError()
    {
        server.CreateAccount(TEL, "old12345");
        StartApp();
        Click("btnRegister");
        GetCode(TEL, false);
        Type("inputFieldPwd", "pwd12345");
        Click("toggleAgreeProtocol");
        Click("btnRegister");
        Assert.True(WaitFor(() => Active("goVerifyCodeError") != null));
        // The button is back on its idle label, which shows the panel left its busy state after
        // the failed code check.
        Assert.Equal("注册", TextOf("btnRegister"));

        // Retyping the real code gets past the code check, so the error that follows comes from
        // the account check alone.
        Type("inputFieldVerifyCode", sms.LastCode(TEL));
        Click("btnRegister");

        Assert.True(WaitFor(() => Active("goTelError") != null));
        Assert.Equal("此手机号码已被注册！", TextOf("goTelError"));
        Assert.Equal("old12345", server.accounts[TEL]);
        Assert.Null(Active("panelRegisterSuccess"));
    }

    // The SMS server is down: the get-code button of each panel can be tapped again.
    [Theory]
    [InlineData("btnRegister")]
    [InlineData("btnForgetPwd")]
    [InlineData("btnBindTel")]
    public void CodeThatCannotBeSentLeavesGetCodeTappable(string sOpen)
    {
        sms.Stop();
        // Bind-phone is reached from the settings of a logged-in user, while register and
        // forget-password start from the login screen.
        if (sOpen == "btnBindTel")
        {
            OpenWu(0, "41234567890");
            Click("btnSetting");
        }
        else
        {
            StartApp();
        }
        Click(sOpen);
        Type("inputFieldTel", TEL);
        Click("btnGetVerifyCode");

        // With the SMS server stopped no code can arrive, so the test waits only for the button to
        // be enabled again.
        Assert.True(WaitFor(() => Active("btnGetVerifyCode").GetComponent<Button>().enabled));
    }

    [Fact]
    public void ResetPasswordSetsTheNewOneThatThenLogsIn()
    {
        server.CreateAccount(TEL, "old12345");
        StartApp();
        Click("btnForgetPwd");
        GetCode(TEL);
        Type("inputFieldPwd", "new12345");
        Click("btnOk");

        Assert.True(WaitFor(() => Shows("设置成功")));
        Assert.Equal("new12345", server.accounts[TEL]);
        Click("btnOK");
        Assert.NotNull(Active("panelLogin"));
        Type("inputFieldTel", TEL);
        Type("inputFieldPwd", "new12345");
        Click("btnLogin");
        Run(0.2f);
        // The login request carries the new password, so the reset really replaced the stored
        // credentials.
        Assert.Equal(new object[] { TEL, "new12345" }, LastCall("ReqNameCard"));
    }

    // The SMS server goes down as the login probe answers: the reset fails and OK can be tapped again.
    [Fact]
    public void ResetThatFailsGivesOkBack()
    {
        server.CreateAccount(TEL, "old12345");
        // The handler stops the SMS server as soon as the engine reports a login failure. It is
        // removed before any assertion runs, so it cannot reach later tests even when the wait
        // times out.
        OnEngineErrorHanlder down = iCode => sms.Stop();
        EngineEvents.OnLoginFailed += down;
        StartApp();
        Click("btnForgetPwd");
        GetCode(TEL);
        Type("inputFieldPwd", "new12345");
        Click("btnOk");

        bool bBack = WaitFor(() => Active("btnOk").GetComponent<Button>().enabled);
        EngineEvents.OnLoginFailed -= down;
        Assert.True(bBack);
        Assert.Equal("确定", TextOf("btnOk"));
        Assert.Equal("old12345", server.accounts[TEL]);
    }

    [Fact]
    public void ResetPasswordOfUnknownPhoneOrWrongCodeShowsTheError()
    {
        StartApp();
        Click("btnForgetPwd");
        GetCode(TEL, false);
        Type("inputFieldPwd", "new12345");
        Click("btnOk");
        Assert.True(WaitFor(() => Active("goVerifyCodeError") != null));

        Type("inputFieldVerifyCode", sms.LastCode(TEL));
        Click("btnOk");

        Assert.True(WaitFor(() => Active("goTelError") != null));
        Assert.Equal("此手机号码尚未注册", TextOf("goTelError"));
        // A reset of an unknown number must not leave an account behind.
        Assert.Empty(server.accounts);
    }

    // The free-registered customer binds a phone from the settings panel.
    void OpenBindTel()
    {
        LogInWith(Me(), "41234567890", "abcdefgh");
        Click("btnWu");
        Click("btnSetting");
        Assert.Equal("未绑定", TextOf("txtCurBindTel"));
        Click("btnBindTel");
        Assert.NotNull(Active("panelBindTel"));
        GetCode(TEL);
        Type("inputFieldPwd", "pwd12345");
        Click("btnBind");
        // Waiting for the server to record BindTel makes sure the OnBindTel reply each caller
        // sends answers a request that has really gone out.
        Assert.True(WaitFor(() => server.LastCall("BindTel") != null));
        Assert.Equal(new object[] { TEL, "pwd12345" }, LastCall("BindTel"));
    }

    [Fact]
    public void BindTelSendsThePhoneAndSavesTheCredentials()
    {
        GlobalPrefs.SetFreeRegLoginTelAndPwd("41234567890", "abcdefgh");
        OpenBindTel();
        // A reply byte of 1 is the success case; the failure test sends 0.
        Reply("OnBindTel", (byte)1);

        Assert.True(Shows("绑定成功"));
        Assert.Equal(TEL, GlobalPrefs.GetAutoLoginTelOrPwd(true));
        Assert.Equal("pwd12345", GlobalPrefs.GetAutoLoginTelOrPwd(false));
        // After a bind, the free-registration pair is cleared and the bound phone and password
        // become the auto-login pair.
        Assert.Equal(string.Empty, GlobalPrefs.GetFreeRegLoginTelOrPwd(true));
        Click("btnOK");
        Assert.Null(Active("panelBindTel"));
        Assert.Equal(TEL, TextOf("txtCurBindTel"));
        Click("btnBindTel");
        Assert.True(Shows("您已绑定手机号码"));
    }

    [Fact]
    public void BindTelOfAPhoneAlreadyBoundShowsTheError()
    {
        OpenBindTel();
        Reply("OnBindTel", (byte)0);

        Assert.Equal("此手机号码已被绑定", TextOf("goTelError"));
        // On failure the auto-login phone stays the number the user logged in with.
        Assert.Equal("41234567890", GlobalPrefs.GetAutoLoginTelOrPwd(true));
    }
}
