using System;
using System.Threading;
using KBEngine;
using UnityEngine;
using Xunit;

// J4 register, J5 reset password, J28 bind phone: the SMS code goes through the pre-login server.
public class SmsTests : AppTest
{
    const string TEL = "13800138000";

    // Frames with a little real time until bDone holds (the SMS answer arrives on a background thread).
    static bool WaitFor(Func<bool> bDone)
    {
        for (int i = 0; i < 150 && !bDone(); i++)
        {
            StandIn.Frame();
            Thread.Sleep(20);
        }
        return bDone();
    }

    // Asks for a code on the open panel and types the one the SMS server texted.
    void GetCode(string sTel, bool bRight = true)
    {
        Type("inputFieldTel", sTel);
        Click("btnGetVerifyCode");
        Assert.True(WaitFor(() => TextOf("btnGetVerifyCode") == "59s"), "no code sent");
        Type("inputFieldVerifyCode", bRight ? sms.LastCode(sTel) : "000000");
    }

    [Fact]
    public void RegisterChecksTheCodeCreatesTheAccountAndFillsLogin()
    {
        StartApp();
        Click("btnRegister");
        GetCode(TEL);
        Type("inputFieldPwd", "pwd12345");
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
        Assert.Equal("注册", TextOf("btnRegister"));

        Type("inputFieldVerifyCode", sms.LastCode(TEL));
        Click("btnRegister");

        Assert.True(WaitFor(() => Active("goTelError") != null));
        Assert.Equal("此手机号码已被注册！", TextOf("goTelError"));
        Assert.Equal("old12345", server.accounts[TEL]);
        Assert.Null(Active("panelRegisterSuccess"));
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
        Assert.Equal(new object[] { TEL, "new12345" }, LastCall("ReqNameCard"));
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
        Assert.Empty(server.accounts);
    }
}
