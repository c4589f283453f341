using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using KBEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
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
        // Main-thread work that the last test's transfers left queued.
        ((List<Action>)typeof(Loom).GetField("listQueued", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        sms = Host.Setup(0);
    }

    public void Dispose()
    {
        // A script's exception during the job fails it, as it would break the screen on the phone.
        string sErrors = string.Join("\n", StandIn.Errors);
        StandIn.Reset();
        sms.Stop();
        Assert.True(sErrors.Length == 0, sErrors);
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

    // A card in good standing that signed in on another day: scene 1 opens with no dialog. Level 0 is a customer.
    protected static NAME_CARD Me(byte iSpriteLevel = 0, float fCoin = 0f)
    {
        NAME_CARD card = Card();
        card.bSprite = (byte)(iSpriteLevel > 0 ? 1 : 0);
        card.spriteLevel = iSpriteLevel;
        card.averageScore = 100f;
        card.timeLastSignIn = 1u;
        card.coin = fCoin;
        return card;
    }

    // The sprite 灵0 (dbID 100, level 2) with its serve fees.
    protected static NAME_CARD Sprite()
    {
        NAME_CARD card = Me(2);
        card.dbID = 100;
        card.userID = "20001";
        card.nickname = "灵0";
        card.feeText = 10f;
        card.feeVoice = 20f;
        card.feeRTVoice = 30f;
        card.feeRTVideo = 40f;
        return card;
    }

    // Logs in a customer (0) or a sprite in good standing, with fill's changes to the card, and opens the Wu tab.
    protected void OpenWu(byte iSpriteLevel = 0, string sTel = "13800138000", Action<NAME_CARD> fill = null)
    {
        NAME_CARD card = Me(iSpriteLevel);
        card.area = "北京-北京";
        fill?.Invoke(card);
        LogInWith(card, sTel);
        Click("btnWu");
        Run(0.1f);
    }

    // In scene 1, the sprite list's only item opens the sprite's home page, answered with these.
    protected void OpenHomePage(NAME_CARD sprite, STEP_ITEM_LIST steps = null, ALBUM_ITEM_LIST album = null, SPRITE_COMMENT_LIST comments = null)
    {
        SPRITE_LIST list = new SPRITE_LIST();
        list.Add(new SPRITE_ITEM { dbID = sprite.dbID, nickname = sprite.nickname, birthday = "2000.1.1", spriteLevel = 2, spriteState = 1, averageScore = 90f });
        Reply("OnReqSpriteList", 1, list);
        Run(0.1f);
        Click("btnViewHomePage");
        Reply("OnReqSpriteHomePage", sprite, steps ?? new STEP_ITEM_LIST(), album ?? new ALBUM_ITEM_LIST(), comments ?? new SPRITE_COMMENT_LIST());
        Run(0.1f);
    }

    // Me (dbID 1) in an order of that type with dbID 2, started iAgo seconds before; a customer unless bSprite.
    protected static NAME_CARD InOrder(byte iType, bool bSprite = false, byte iState = 2, float fCoin = 10f, uint iAgo = 0)
    {
        NAME_CARD card = Me((byte)(bSprite ? 1 : 0), fCoin);
        ORDER_DATA order = card.orderData;
        order.state = iState;
        order.type = iType;
        order.price = 1f;
        order.dbIDClient = bSprite ? 2u : 1u;
        order.dbIDServer = bSprite ? 1u : 2u;
        order.NIMActClient = (ushort)order.dbIDClient;
        order.NIMActServer = (ushort)order.dbIDServer;
        order.nicknameClient = "客户2";
        order.nicknameServer = "灵儿";
        order.timeStartCharge = (uint)GlobalTools.GetUnixTimestamp10() - iAgo;
        order.timeStopCharge = iState == 3 ? order.timeStartCharge + 600 : 0;
        return card;
    }

    // Logs in with that card; the main scene finds the order and loads the chat scene.
    protected void EnterChat(NAME_CARD card)
    {
        LogInWith(card);
        Assert.Equal(3, Scene);
    }

    // The first object of that name, active or not.
    protected static GameObject Only(string sName)
    {
        return StandIn.Objects().Where(go => go.name == sName).First();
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
        return TextOf(go);
    }

    static string TextOf(GameObject go)
    {
        InputField input = go.GetComponentsInChildren<InputField>().FirstOrDefault();
        return input != null ? input.text : go.GetComponentsInChildren<Text>().First().text;
    }

    // The object of that name below the panel, an active one first (the same names recur in list items and panels).
    protected static GameObject In(string sPanel, string sName)
    {
        GameObject goPanel = Host.Active(sPanel, true);
        Assert.True(goPanel != null, "no " + sPanel);
        GameObject[] found = goPanel.GetComponentsInChildren<Transform>().Select(t => t.gameObject).Where(go => go.name == sName).ToArray();
        return found.FirstOrDefault(go => go.activeInHierarchy) ?? found.FirstOrDefault();
    }

    protected static void ClickIn(string sPanel, string sName)
    {
        Assert.True(StandIn.Click(In(sPanel, sName)), "no active button " + sName + " in " + sPanel);
    }

    protected static string TextIn(string sPanel, string sName)
    {
        GameObject go = In(sPanel, sName);
        Assert.True(go != null, "nothing named " + sName + " in " + sPanel);
        return TextOf(go);
    }

    // The text of the last error tip shown (a tip may sit at the top of the scene).
    protected static string Tip()
    {
        GameObject go = StandIn.Objects().LastOrDefault(g => g.name == "Img_ErrorTips(Clone)" && g.activeInHierarchy);
        return go == null ? null : go.GetComponentsInChildren<Text>().First().text;
    }

    // The text of the last message dialog shown.
    protected static string Dialog()
    {
        GameObject go = StandIn.Objects().LastOrDefault(g => g.name.StartsWith("Prefab_MdlDlg") && g.activeInHierarchy);
        return go == null ? null : go.GetComponentsInChildren<Text>().First(t => t.name == "txtContent").text;
    }

    protected const string BTM_DLG = "Prefab_BtmDlg(Clone)";

    // Taps a button of the bottom dialog once it has slid in.
    protected void ChooseInBtmDlg(string sButton)
    {
        Run(0.5f);
        ClickIn(BTM_DLG, sButton);
        Run(0.5f);
    }

    // Runs that long, answering the app's Hello heartbeat as a live server does.
    protected void Live(float fSeconds)
    {
        for (; fSeconds > 0f; fSeconds -= 1f)
        {
            Run(fSeconds < 1f ? fSeconds : 1f);
            Reply("OnHello");
        }
    }

    // The server kicks the client with that code; the dialog that says so is confirmed.
    protected void Kick(ushort iCode, string sMessage)
    {
        StandIn.Dispatch(() => server.Kick(iCode));
        Assert.True(Shows(sMessage));
        Click("btnOK");
        Run(0.2f);
    }

    // Runs frames until the network banner shows; its text.
    protected static string Banner(float fMax)
    {
        for (float f = 0f; f < fMax && !Active("imgNetworkError"); f += StandIn.FrameTime)
        {
            StandIn.Frame();
        }
        return TextOf("imgNetworkError");
    }

    // Frames with a little real time until bDone holds (an answer that arrives on a background thread).
    protected static bool WaitFor(Func<bool> bDone)
    {
        for (int i = 0; i < 150 && !bDone(); i++)
        {
            StandIn.Frame();
            Thread.Sleep(20);
        }
        return bDone();
    }

    protected static int Scene
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    protected int Count(string sMethod)
    {
        return server.calls.Count(c => c.Key == sMethod);
    }

    // A file of iSize zero bytes in the app's data folder.
    protected static string NewFile(string sName, int iSize = 3)
    {
        string sFile = Path.Combine(Application.persistentDataPath, sName);
        File.WriteAllBytes(sFile, new byte[iSize]);
        return sFile;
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
