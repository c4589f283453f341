/*
 * Tests start-up and login. StartApp, LogIn and the login panel's fields drive the app against
 * GameServer, whose accounts and recorded calls the tests inspect. A successful login sends
 * ReqNameCard with the phone and password, and the OnReqNameCard reply moves to scene 1. A card
 * with an empty userID leads instead to SetNameCard for free registration, or to the name card
 * panel for the user's own phone. Setting GameServer.instance to null leaves login with no answer.
 */
using KBEngine;
using UnityEngine;
using Xunit;

// J1 start, J2 log in, J3 free-registration login.
public class LoginTests : AppTest
{
    [Fact]
    public void StartCreatesAppOnceAndPrefillsSavedCredentials()
    {
        GlobalPrefs.SetAutoLoginTelAndPwd("13800138000", "pwd12345");
        // Auto login is off, so start stops at the login panel with the saved phone and password
        // filled in.
        GlobalPrefs.SetAutoLogin(false);

        StartApp();
        // Starting twice still leaves one ClientApp and one AppMgr clone.
        StartApp();

        Assert.Single(StandIn.Objects(), go => go.name == "ClientApp(Clone)");
        Assert.Single(StandIn.Objects(), go => go.name == "AppMgr(Clone)");
        Assert.Equal("13800138000", TextOf("inputFieldTel"));
        Assert.Equal("pwd12345", TextOf("inputFieldPwd"));
    }

    [Fact]
    public void StartAfterPasswordChangeOpensResetPanel()
    {
        // The flag sends start to the password reset panel instead of login.
        GlobalData.bLoadStartSceneByModifyPwd = true;

        StartApp();

        Assert.NotNull(Active("panelForgetPwd"));
        Assert.Null(Active("panelLogin"));
    }

    [Fact]
    public void LoginSendsReqNameCardAndCardLoadsMainScene()
    {
        LogIn("13800138000", "pwd12345");

        Assert.Equal(new object[] { "13800138000", "pwd12345" }, LastCall("ReqNameCard"));
        // Card plus a timestamp; after it the phone is saved for auto login.
        Reply("OnReqNameCard", Card("10001"), 1700000000u);
        Run(0.1f);

        Assert.Equal(1, Scene);
        Assert.Equal("10001", GlobalData.nameCard.userID);
        Assert.Equal("13800138000", GlobalPrefs.GetAutoLoginTelOrPwd(true));
    }

    [Theory]
    [InlineData("1380013", "pwd12345", "请输入有效的手机号码")]
    [InlineData("13800138000", "short", "密码长度不符合要求(8~20位字符)")]
    [InlineData("13800138000", "密码密码密码密码", "密码格式错误(不允许有中文符号)")]
    [InlineData("13800138000", "wrongpwd1", "密码错误哦~")]
    [InlineData("13900139000", "pwd12345", "此手机号码尚未注册")]
    public void LoginMistakesShowTheirMessage(string sTel, string sPwd, string sMessage)
    {
        // The one account that every row is checked against.
        server.CreateAccount("13800138000", "pwd12345");
        StartApp();
        Type("inputFieldTel", sTel);
        Type("inputFieldPwd", sPwd);
        Click("btnLogin");
        Run(0.2f);

        Assert.Equal(sMessage, TextOf("goError"));
        Assert.Null(server.LastCall("ReqNameCard"));
    }

    [Fact]
    public void LoginWithNoServerReportsNetworkAfterFiveSeconds()
    {
        GameServer.instance = null;
        StartApp();
        Type("inputFieldTel", "13800138000");
        Type("inputFieldPwd", "pwd12345");
        Click("btnLogin");

        // No error at 4.5 s and the network error by 5.5 s: the login waits about five seconds for
        // the server.
        Run(4.5f);
        Assert.Null(Active("goError"));
        Run(1f);

        Assert.Equal("无法连接服务器，请检查您的网络连接", TextOf("goError"));
    }

    [Fact]
    public void ScriptVersionMismatchOffersTheWebsite()
    {
        server.CreateAccount("13800138000", "pwd12345");
        // Login meets a version mismatch, answered by a dialog whose OK opens the app website.
        server.ScriptVersionMismatch();
        StartApp();
        Type("inputFieldTel", "13800138000");
        Type("inputFieldPwd", "pwd12345");
        Click("btnLogin");
        Run(0.2f);

        Assert.True(Shows("新版本来了"));
        Click("btnOK");
        Assert.Contains(GlobalData.sAppWebsite, Application.OpenedURLs);
    }

    [Fact]
    public void FreeRegistrationCreatesAccountLogsInAndFillsTheCard()
    {
        StartApp();

        Click("btnFreeRegLogin");
        Run(0.3f);
        object[] args = LastCall("ReqNameCard");
        string sTel = (string)args[0];
        // Free registration makes up an 11-digit phone starting with 4, registers it with the
        // server and logs in with the stored password.
        Assert.StartsWith("4", sTel);
        Assert.Equal(11, sTel.Length);
        Assert.Equal(server.accounts[sTel], (string)args[1]);

        Reply("OnReqNameCard", Card(string.Empty), 1700000000u);
        object[] card = LastCall("SetNameCard");
        // An empty userID leads to SetNameCard with the nickname 客户 followed by the phone's last
        // four digits, Substring(7) of the 11.
        Assert.Equal("客户" + sTel.Substring(7), card[0]);
        Reply("OnSetNameCard", Card("10002"), 1700000000u);
        Run(0.1f);

        Assert.Equal(1, Scene);
        // The made-up phone is saved, so the next free registration reuses it.
        Assert.Equal(sTel, GlobalPrefs.GetFreeRegLoginTelOrPwd(true));
    }

    [Fact]
    public void FreeRegistrationReusesSavedCredentials()
    {
        server.CreateAccount("41234567890", "abcdefgh");
        GlobalPrefs.SetFreeRegLoginTelAndPwd("41234567890", "abcdefgh");
        StartApp();

        Click("btnFreeRegLogin");
        Run(0.3f);

        Assert.Equal(new object[] { "41234567890", "abcdefgh" }, LastCall("ReqNameCard"));
        // The saved credentials were reused, so the one existing account is still the only one.
        Assert.Single(server.accounts);
    }

    // A free registration the server never answered, then the user's own phone: its own messages and card panel.
    [Fact]
    public void OwnLoginAfterAnUnansweredFreeRegistrationIsNotTakenForIt()
    {
        GameServer gs = server;
        GameServer.instance = null;
        StartApp();
        Click("btnFreeRegLogin");
        // The free registration waits 2 s with no server and is never answered; the server then
        // returns for the user's own login.
        Run(2f);
        GameServer.instance = gs;
        Type("inputFieldTel", "13900139000");
        Type("inputFieldPwd", "pwd12345");
        Click("btnLogin");
        Run(0.2f);
        Assert.Equal("此手机号码尚未注册", TextOf("goError"));
        // The unanswered free registration created no account.
        Assert.Empty(gs.accounts);

        gs.CreateAccount("13900139000", "pwd12345");
        Click("btnLogin");
        Run(0.2f);
        Reply("OnReqNameCard", Card(string.Empty), 1700000000u);
        Run(0.1f);
        Assert.NotNull(Active("panelNamecard"));
        // The user's own phone with an empty card opens the name card panel and sends no
        // SetNameCard, unlike free registration.
        Assert.Null(gs.LastCall("SetNameCard"));
    }
}
