/*
 * Drives the app from login into the main scene and through its connection-loss and kick handling,
 * with one scenario per test on the shared AppTest helpers. Each test logs in directly or by
 * auto-login from saved prefs, answers the calls the app makes with the matching On… replies, and
 * lets time run. It then checks the active panels, the IM account, the scene index and the saved
 * prefs. Logging out lands in scene 0, a logged-in boot stays in scene 1, and scene 2 is loaded
 * directly for one kick. The avatar tests set GlobalData.avatarFilePath before login so the boot
 * finds it.
 */
using System;
using System.IO;
using KBEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J8 main boot, J9 connection lost, J10 kicked; a picked avatar file uploaded on boot.
public class MainBootTests : AppTest
{
    [Fact]
    public void BootLogsIntoNimAsksForTheNoticeAndKeepsHello()
    {
        LogInWith(Me());

        Assert.NotNull(Active("panelLing"));
        Assert.Equal("40000000001", NIM.ClientAPI.Account);
        Assert.NotNull(LastCall("GetPelveVexNotice"));
        Reply("OnGetPelveVexNotice", "今日公告");
        Assert.True(Shows("今日公告"));
        // Once the notice is shown, the prefs for user 10001 hold the first 10 characters of the
        // formatted server time.
        Assert.Equal(GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString()).Substring(0, 10), GlobalPrefs.GetNoticeTime("10001"));

        // After four seconds a Hello has gone out. Once it is answered, the next five seconds
        // bring one more, for two in all, with no network-error image and the scene still 1.
        Run(4f);
        Assert.NotNull(LastCall("Hello"));
        Reply("OnHello");
        Run(5f);
        Assert.Equal(2, Count("Hello"));
        Assert.Null(Active("imgNetworkError"));
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void AutoLoginLogsInAgainAndFetchesTheCard()
    {
        server.CreateAccount("13800138000", "pwd12345");
        // With auto-login on and the pair saved, StartApp alone reaches scene 1 and requests the
        // card with that same phone and password.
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
        // The saved password differs from the server's, so auto-login fails, the saved password is
        // cleared before the user even confirms, and OK returns to scene 0.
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
        // The server time in the reply is 40 × 86400 seconds (40 days) ahead of the device clock,
        // which brings up the dialog asking to set the phone to the server time.
        Reply("OnReqNameCard", card, (uint)GlobalTools.GetUnixTimestamp10() + 40 * 86400);
        Run(0.2f);

        Assert.NotNull(Active("panelPopUpDlg"));
        Assert.True(Shows("温馨提示"));
        Assert.True(Shows("手机时间调整到" + GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString())));
    }

    [Fact]
    public void ScoreUnder40ResetsTheAccountAndLogsOut()
    {
        NAME_CARD card = Me();
        // An average score of 30 is under 40, so login shows the violation dialog. Going on
        // through the reset confirmation sends ResetMyData, and after its reply and OK the IM
        // account is cleared and scene 0 loads.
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

    [Fact]
    public void NoHelloReplyShowsBannerLogsOutAndReconnects()
    {
        LogInWith(Me());
        // The first Hello is left unanswered, so the reconnecting banner shows, the IM account is
        // dropped and a second ReqNameCard logs in again without leaving scene 1.
        Run(4f);
        Assert.NotNull(LastCall("Hello"));

        Assert.Equal("断线重连中...", Banner(3f));
        Run(0.2f);

        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(2, Count("ReqNameCard"));
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void NetworkGoneShowsBannerAndItsReturnLogsOut()
    {
        LogInWith(Me());
        // Losing reachability shows the disconnected banner but keeps the session and the account.
        // Restoring it logs out and requests the card a second time.
        Application.internetReachability = NetworkReachability.NotReachable;

        Assert.Equal("网络连接已断开", Banner(1.5f));
        Run(2f);
        Assert.Equal(1, Scene);
        Assert.Equal("40000000001", NIM.ClientAPI.Account);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run(1.5f);
        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(2, Count("ReqNameCard"));
    }

    [Fact]
    public void KickedByAnotherDeviceWarnsAndLogsOut()
    {
        LogInWith(Me());

        // Kick reason 9 also turns auto-login off, besides clearing the account and returning to
        // scene 0.
        Kick(9, "您的帐号已在其它设备登录");

        Assert.False(GlobalPrefs.IsAutoLogin());
        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void MaintenanceKickInTheApplySceneLogsOut()
    {
        LogInWith(Me());
        // Scene 2 is loaded directly, so kick reason 11 is handled outside the main scene.
        SceneManager.LoadScene(2);

        Kick(11, "与灵服务器正在维护，请稍后登录，谢谢支持！");

        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void KickInTheChatSceneLogsOut()
    {
        // The chat scene is reached through EnterChat before the same reason-9 kick as above.
        EnterChat(InOrder(2));

        Kick(9, "您的帐号已在其它设备登录");

        Assert.Null(NIM.ClientAPI.Account);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void PickedAvatarFileIsUploadedAndSentToTheServer()
    {
        // The picked file holds three zero bytes, and the uploaded copy under NosAPI.StoreDir must
        // hold the same bytes; its address is what UpdateAvatar sends.
        GlobalData.avatarFilePath = NewFile("ja-avatar.jpg");

        LogInWith(Me());
        // While the upload runs, the error image shows the initializing text; 2.2 seconds later
        // UpdateAvatar has gone out.
        Assert.Equal("正在初始化", TextOf("imgNetworkError"));
        Run(2.2f);

        string sUrl = (string)LastCall("UpdateAvatar")[0];
        Assert.StartsWith(new Uri(NIM.Nos.NosAPI.StoreDir).AbsoluteUri, sUrl);
        Assert.Equal(new byte[3], File.ReadAllBytes(new Uri(sUrl).LocalPath));
        Reply("OnUpdateAvatar", sUrl);
        Assert.Null(Active("imgNetworkError"));
        Assert.Equal(sUrl, GlobalData.nameCard.avatar);
    }

    [Fact]
    public void AvatarFileThatCannotBeUploadedIsNotTriedAgainAndTheBannerGoes()
    {
        // The picked path has no file during the 2.2 seconds the boot spends on it. Creating it
        // afterwards brings no retry, no UpdateAvatar and no saved avatar copy, since the old
        // 10001Avatar.png was deleted first.
        GlobalData.avatarFilePath = Path.Combine(Application.persistentDataPath, "ja-gone.jpg");
        File.Delete(Application.persistentDataPath + "/10001Avatar.png");

        LogInWith(Me());
        Run(2.2f);
        NewFile("ja-gone.jpg");
        Run(0.2f);

        Assert.Null(server.LastCall("UpdateAvatar"));
        Assert.Null(Active("imgNetworkError"));
        Assert.False(File.Exists(GlobalTools.GetMyAvatarFilePath()));
    }

    [Fact]
    public void AnAvatarAddressThatCannotBeReachedIsNotSavedAsMine()
    {
        // A local avatar with bytes 1, 2, 3 survives a card avatar address that cannot be fetched.
        // After it is deleted, opening btnWu still writes no new one.
        string sMine = Application.persistentDataPath + "/10001Avatar.png";
        File.WriteAllBytes(sMine, new byte[] { 1, 2, 3 });
        NAME_CARD card = Me();
        card.avatar = "https://avatars.example/me.png";

        LogInWith(card);
        Run(0.2f);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(sMine));

        File.Delete(sMine);
        Click("btnWu");
        Run(0.2f);
        Assert.False(File.Exists(sMine));
    }

    [Fact]
    public void AvatarFromThePoolIsSentAtOnce()
    {
        // An address rather than a file path is sent in UpdateAvatar right at login, with no
        // upload and no wait.
        GlobalData.avatarFilePath = "https://avatar.example/1.jpg";

        LogInWith(Me());

        Assert.Equal(new object[] { "https://avatar.example/1.jpg" }, LastCall("UpdateAvatar"));
    }
}
