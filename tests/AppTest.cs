using System;
using System.Linq;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the app as a fresh process would: statics back to their first values, the
// host's scene list and table, a new game-server stand-in and an SMS server on a free port.
public abstract class AppTest : IDisposable
{
    protected readonly PRELOGIN.PreLoginServer sms;

    protected GameServer server
    {
        get { return GameServer.instance; }
    }

    protected AppTest()
    {
        GlobalData.bHasCreatedClientApp = false;
        GlobalData.bHasCreatedAppMgr = false;
        GlobalData.bLoadStartSceneByModifyPwd = false;
        GlobalData.nameCard = new NAME_CARD();
        GlobalData.spriteData = new CSprite();
        GlobalData.avatarFilePath = string.Empty;
        AreaPicker.iCurSelProvince = 0;
        AreaPicker.iCurSelCity = 0;
        sms = Host.Setup(0);
    }

    public virtual void Dispose()
    {
        StandIn.Reset();
        sms.Stop();
    }

    // Scene 0 with the login panel, as the app opens.
    protected void StartApp()
    {
        Host.Start();
    }

    // Logs tel/pwd in through the login panel (the account is made first) and runs the frames that
    // bring the server's answer; the server has then received ReqNameCard.
    protected void LogIn(string sTel = "13800138000", string sPwd = "pwd12345")
    {
        server.CreateAccount(sTel, sPwd);
        StartApp();
        Type("inputFieldTel", sTel);
        Type("inputFieldPwd", sPwd);
        Click("btnLogin");
        Run(0.2f);
    }

    // Logs in and answers ReqNameCard with this card, which loads scene 1 (main) when it has a userID.
    protected void LogInWith(NAME_CARD card, string sTel = "13800138000", string sPwd = "pwd12345")
    {
        LogIn(sTel, sPwd);
        Reply("OnReqNameCard", card, (uint)GlobalTools.GetUnixTimestamp10());
        Run(0.2f);
    }

    protected static NAME_CARD Card(string sUserID = "10001", string sNickname = "小灵")
    {
        NAME_CARD card = new NAME_CARD();
        card.dbID = 1;
        card.userID = sUserID;
        card.nickname = sNickname;
        card.NIMAct = 1;
        card.birthday = "2000.1.1";
        return card;
    }

    protected void Click(string sName)
    {
        Assert.True(Host.Click(sName), "no active button " + sName);
    }

    protected void Type(string sName, string sText)
    {
        Assert.True(Host.Type(sName, sText), "no active input field " + sName);
    }

    protected void Run(float fSeconds)
    {
        StandIn.Run(fSeconds);
    }

    // The server stand-in calls a client method of the logged-in Account.
    protected void Reply(string sMethod, params object[] args)
    {
        StandIn.Dispatch(() => server.CallClient(sMethod, args));
    }

    protected static GameObject Active(string sName)
    {
        return Host.Active(sName);
    }

    protected static string TextOf(string sName)
    {
        GameObject go = Host.Active(sName);
        Assert.True(go != null, "nothing active named " + sName);
        InputField input = go.GetComponentsInChildren<InputField>().FirstOrDefault();
        return input != null ? input.text : go.GetComponentsInChildren<Text>().First().text;
    }

    protected static bool Shows(string sText)
    {
        return Host.Show().Any(s => s.Contains(sText));
    }

    protected object[] LastCall(string sMethod)
    {
        object[] args = server.LastCall(sMethod);
        Assert.True(args != null, sMethod + " did not reach the server");
        return args;
    }
}
