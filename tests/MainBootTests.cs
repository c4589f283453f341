using System;
using System.IO;
using System.Linq;
using KBEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J8 main boot, J9 connection lost, J10 kicked; a picked avatar file uploaded on boot.
public class MainBootTests : AppTest
{
    // A signed-in customer in good standing with no order.
    static NAME_CARD Me()
    {
        NAME_CARD card = Card();
        card.averageScore = 100f;
        card.timeLastSignIn = 1700000000;
        return card;
    }

    static int Scene
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    [Fact]
    public void BootLogsIntoNimAsksForTheNoticeAndKeepsHello()
    {
        LogInWith(Me());

        Assert.NotNull(Active("panelLing"));
        Assert.Equal("40000000001", NIM.ClientAPI.Account);
        Assert.NotNull(LastCall("GetPelveVexNotice"));
        Reply("OnGetPelveVexNotice", "今日公告");
        Assert.True(Shows("今日公告"));
        Assert.Equal(GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString()).Substring(0, 10), GlobalPrefs.GetNoticeTime("10001"));

        Run(4f);
        Assert.NotNull(LastCall("Hello"));
        Reply("OnHello");
        Run(5f);
        Assert.Equal(2, server.calls.Count(c => c.Key == "Hello"));
        Assert.Null(Active("imgNetworkError"));
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void AutoLoginLogsInAgainAndFetchesTheCard()
    {
        server.CreateAccount("13800138000", "pwd12345");
        GlobalPrefs.SetAutoLoginTelAndPwd("13800138000", "pwd12345");
        GlobalPrefs.SetAutoLogin(true);

        StartApp();
        Run(0.2f);

        Assert.Equal(1, Scene);
        Assert.Equal(new object[] { "13800138000", "pwd12345" }, LastCall("ReqNameCard"));
        Reply("OnReqNameCard", Me(), (uint)GlobalTools.GetUnixTimestamp10());
        Run(0.1f);
        Assert.NotNull(Active("panelLing"));
        Assert.Equal("40000000001", NIM.ClientAPI.Account);
    }

    [Fact]
    public void AutoLoginWithStalePasswordClearsItAndLogsOut()
    {
        server.CreateAccount("13800138000", "newpwd123");
        GlobalPrefs.SetAutoLoginTelAndPwd("13800138000", "pwd12345");
        GlobalPrefs.SetAutoLogin(true);

        StartApp();
        Run(0.2f);

        Assert.True(Shows("密码已失效，请重新登录"));
        Assert.Equal(string.Empty, GlobalPrefs.GetAutoLoginTelOrPwd(true));
        Click("btnOK");
        Run(0.2f);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void FirstSignInAndClockSkewShowTheirDialogs()
    {
        NAME_CARD card = Me();
        card.timeLastSignIn = 0;
        LogIn();
        Reply("OnReqNameCard", card, (uint)GlobalTools.GetUnixTimestamp10() + 40 * 86400);
        Run(0.2f);

        Assert.NotNull(Active("panelPopUpDlg"));
        Assert.True(Shows("温馨提示"));
        Assert.True(Shows("手机时间调整到" + GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString())));
    }

    [Fact]
    public void OrderInProgressReopensTheWaitPanel()
    {
        NAME_CARD card = Me();
        card.orderData.state = 1;
        card.orderData.dbIDClient = card.dbID;
        LogInWith(card);

        Assert.Equal(1, Scene);
        Assert.NotNull(Active("panelReShowWait"));
    }

    [Fact]
    public void OrderBeingChargedReopensTheChat()
    {
        NAME_CARD card = Me();
        card.orderData.state = 2;
        card.orderData.dbIDClient = card.dbID;
        LogInWith(card);

        Assert.Equal(3, Scene);
    }

    [Fact]
    public void ScoreUnder40ResetsTheAccountAndLogsOut()
    {
        NAME_CARD card = Me();
        card.averageScore = 30f;
        LogInWith(card);

        Assert.True(Shows("此帐号涉嫌违规，暂时无法登录！"));
        Click("btnLeft");
        Run(0.1f);
        Assert.True(Shows("这将使您的帐号恢复至初始状态"));
        Click("btnRight");
        Run(0.1f);
        Assert.NotNull(LastCall("ResetMyData"));
        Reply("OnResetMyData");
        Assert.True(Shows("您的帐号已重置成功！"));
        Click("btnOK");
        Run(0.2f);

        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(0, Scene);
    }

    // Runs frames until the network banner shows; its text.
    string Banner(float fMax)
    {
        for (float f = 0f; f < fMax && !Active("imgNetworkError"); f += StandIn.FrameTime)
        {
            StandIn.Frame();
        }
        return TextOf("imgNetworkError");
    }

    [Fact]
    public void NoHelloReplyShowsBannerLogsOutAndReconnects()
    {
        LogInWith(Me());
        Run(4f);
        Assert.NotNull(LastCall("Hello"));

        Assert.Equal("断线重连中...", Banner(3f));
        Run(0.2f);

        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(2, server.calls.Count(c => c.Key == "ReqNameCard"));
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void NetworkGoneShowsBannerAndItsReturnLogsOut()
    {
        LogInWith(Me());
        Application.internetReachability = NetworkReachability.NotReachable;

        Assert.Equal("网络连接已断开", Banner(1.5f));
        Run(2f);
        Assert.Equal(1, Scene);
        Assert.Equal("40000000001", NIM.ClientAPI.Account);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run(1.5f);
        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(2, server.calls.Count(c => c.Key == "ReqNameCard"));
    }

    [Fact]
    public void KickedByAnotherDeviceWarnsAndLogsOut()
    {
        LogInWith(Me());

        StandIn.Dispatch(() => server.Kick(9));
        Assert.True(Shows("您的帐号已在其它设备登录"));
        Click("btnOK");
        Run(0.2f);

        Assert.False(GlobalPrefs.IsAutoLogin());
        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void MaintenanceKickInTheApplySceneLogsOut()
    {
        LogInWith(Me());
        SceneManager.LoadScene(2);

        StandIn.Dispatch(() => server.Kick(11));
        Assert.True(Shows("与灵服务器正在维护，请稍后登录，谢谢支持！"));
        Click("btnOK");
        Run(0.2f);

        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void KickInTheChatSceneLogsOut()
    {
        NAME_CARD card = Me();
        card.orderData.state = 2;
        card.orderData.dbIDClient = card.dbID;
        LogInWith(card);
        Assert.Equal(3, Scene);

        StandIn.Dispatch(() => server.Kick(9));
        Assert.True(Shows("您的帐号已在其它设备登录"));
        Click("btnOK");
        Run(0.2f);

        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void PickedAvatarFileIsUploadedAndSentToTheServer()
    {
        string sFile = Path.Combine(Path.GetTempPath(), "ja-avatar.jpg");
        File.WriteAllBytes(sFile, new byte[] { 1, 2, 3 });
        GlobalData.avatarFilePath = sFile;

        LogInWith(Me());
        Assert.Equal("正在初始化", TextOf("imgNetworkError"));
        Run(2.2f);

        string sUrl = (string)LastCall("UpdateAvatar")[0];
        Assert.StartsWith(new Uri(NIM.Nos.NosAPI.StoreDir).AbsoluteUri, sUrl);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(new Uri(sUrl).LocalPath));
        Reply("OnUpdateAvatar", sUrl);
        Assert.Null(Active("imgNetworkError"));
        Assert.Equal(sUrl, GlobalData.nameCard.avatar);
    }

    [Fact]
    public void AvatarFromThePoolIsSentAtOnce()
    {
        GlobalData.avatarFilePath = "https://avatar.example/1.jpg";

        LogInWith(Me());

        Assert.Equal(new object[] { "https://avatar.example/1.jpg" }, LastCall("UpdateAvatar"));
    }
}
