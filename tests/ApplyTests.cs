/*
 * Walks the apply-for-sprite flow in scene 2: the pact, the test questions, the character page and
 * then the level page. It checks the requests each step sends and how the flow reacts to replies.
 * ReachSelectLevel builds on OpenApplyScene, and Answer ticks one toggle per question. The last
 * tests check that scene 2 handles kicks, a lost network and an unanswered heartbeat.
 */
using KBEngine;
using UnityEngine;
using Xunit;

// J36 apply to be a sprite (scene 2): UIPact, UITest, UICharacter, UISelectLevel, UIApplySuccess; CApplyMgr.
public class ApplyTests : AppTest
{
    /// <summary>
    /// Fee table in the server's order: Lv1's entry is 0 and Lv2's is 30, which the level page
    /// shows as a free application and a ￥30 price.
    /// </summary>
    static readonly APPLY_FEE_LIST fees = new APPLY_FEE_LIST { 0f, 30f, 60f, 90f, 0f, 0f, 0f, 10f, 20f, 30f, 40f, 0f, 0f, 0f };

    // Logged in as a customer, the Wu tab's apply button loads scene 2 with the pact panel.
    void OpenApplyScene()
    {
        OpenWu();
        Click("btnApplyForSprite");
        Run(0.1f);
        Assert.Equal(2, Scene);
        Assert.NotNull(Active("panelPact"));
    }

    // Ticks one answer (A to D) per question on the toggles the scene holds under each group (toggle1A..toggle7D).
    void Answer(string sAnswers)
    {
        // Character i of the string answers question i+1, so "DACDCAB" ticks toggle1D through
        // toggle7B.
        for (int i = 0; i < sAnswers.Length; i++)
        {
            Click("toggle" + (i + 1) + sAnswers[i]);
        }
    }

    // Pact, test and character pages up to the level page with the server's fees.
    void ReachSelectLevel()
    {
        OpenApplyScene();
        Click("btnNextStep");
        Answer("DACDCAB");
        Click("btnNextStep");
        Run(0.1f);
        Click("btnNextStep");
        Assert.Equal(new object[] { (byte)0 }, LastCall("GetApplyFee"));
        Reply("OnGetApplyFee", fees);
        Assert.NotNull(Active("panelSelectLevel"));
        Assert.Null(Active("panelCharacter"));
    }

    [Fact]
    public void ApplyForFreeLevelShowsSuccessAndLogsInAgain()
    {
        OpenApplyScene();
        Click("btnNextStep");
        Answer("DAADCAB");
        Click("btnNextStep");
        // Only the third answer differs from the passing set, and the message names that question.
        Assert.True(Shows("第3题回答错误哦~"));
        Answer("DACDCAB");
        Click("btnNextStep");
        Assert.NotNull(Active("panelCharacter"));
        Run(0.1f);
        Click("btnNextStep");
        Reply("OnGetApplyFee", fees);
        Click("toggleLv1");
        Assert.Equal("限时免费申请 ！！", TextOf("btnNextStep"));
        Assert.Equal("原价￥50", TextOf("txtDiscount"));
        Type("inputFieldAlipayAct", "zs@example.com");
        Click("btnNextStep");
        // A missing real name blocks the free application before any request is sent.
        Assert.True(Shows("不写真实姓名没办法提现的哟~"));
        Assert.Null(server.LastCall("ApplyForSpriteFree"));
        Type("inputFieldRealName", "张三");
        Click("btnNextStep");

        // The request carries an empty first string, the real name, the account, the level as a
        // byte and a byte 1.
        Assert.Equal(new object[] { string.Empty, "张三", "zs@example.com", (byte)1, (byte)1 }, LastCall("ApplyForSpriteFree"));
        Reply("OnApplyForSprite", Me(1));
        // The reply's card replaces GlobalData.nameCard, which is now marked as a sprite.
        Assert.Equal((byte)1, GlobalData.nameCard.bSprite);
        Assert.NotNull(Active("panelApplySuccess"));
        int iLogins = Count("ReqNameCard");
        // Going on from the success panel logs out; the ReqNameCard count taken before shows
        // exactly one new login.
        Click("btnNextStep");
        Run(0.5f);

        // Logged out: scene 0 logs in again with the saved account and opens scene 1.
        Assert.Equal(1, Scene);
        Assert.Equal(iLogins + 1, Count("ReqNameCard"));
    }

    [Fact]
    public void PaidLevelAsksHowToPayAndHandsTheOrderToTheAlipayBridge()
    {
        ReachSelectLevel();
        Click("toggleLv2");
        Assert.Equal("限时优惠 ￥30", TextOf("btnNextStep"));
        Type("inputFieldRealName", "张三");
        Type("inputFieldAlipayAct", "zs@example.com");
        Click("btnNextStep");
        // A paid level first asks how to pay, and nothing is sent until btn1 is chosen.
        Assert.Null(server.LastCall("ApplyForSprite"));
        Click("btn1");

        Assert.Equal(new object[] { string.Empty, "张三", "zs@example.com", (byte)2, (byte)1 }, LastCall("ApplyForSprite"));
        Reply("OnReqAlipayOrder", "alipay-order-1");
        // The order string from OnReqAlipayOrder goes unchanged to the Android bridge's PayByAli,
        // and the level page stays open.
        Assert.Contains(AndroidJavaObject.Calls, c => c.sMethod == "PayByAli" && (string)c.args[0] == "alipay-order-1");
        Assert.NotNull(Active("panelSelectLevel"));
        Assert.Null(Active("panelApplySuccess"));
    }

    [Fact]
    public void TemporaryAccountMustBindAPhoneBeforeTheTest()
    {
        StartApp();
        Click("btnFreeRegLogin");
        Run(0.3f);
        Reply("OnReqNameCard", Me(), 1700000000u);
        Run(0.2f);
        Click("btnWu");
        Click("btnApplyForSprite");
        Run(0.1f);

        Click("btnNextStep");
        Assert.True(Shows("当前为临时帐号登录，绑定手机号码后可继续申请！"));
        Assert.Null(Active("panelTest"));
        // btnRight on the prompt opens the phone-binding panel instead of the test.
        Click("btnRight");
        Assert.NotNull(Active("panelBindTel"));
    }

    [Fact]
    public void KickInApplySceneWarnsThenLogsOutToStart()
    {
        OpenApplyScene();
        // Code 9 gives this warning; confirming it ends at scene 0 with auto-login turned off.
        Kick(9, "您的帐号已在其它设备登录，如非本人操作，密码可能已泄露，请立即修改！");

        Assert.Equal(0, Scene);
        Assert.False(GlobalPrefs.IsAutoLogin());
    }

    [Fact]
    public void LosingTheNetworkInApplySceneShowsTheBanner()
    {
        OpenApplyScene();
        Application.internetReachability = NetworkReachability.NotReachable;
        Run(1.5f);

        Assert.Equal("网络连接已断开", TextOf("imgNetworkError"));
    }

    [Fact]
    public void NoHelloReplyInApplySceneShowsReconnectingAndLogsInAgain()
    {
        OpenApplyScene();
        int iLogins = Count("ReqNameCard");
        // Here OnHello is never answered, unlike in Live, so the banner turns to reconnecting and
        // the app then logs in again.
        Assert.Equal("断线重连中...", Banner(10f));
        Run(0.5f);

        Assert.Equal(1, Scene);
        Assert.Equal(iLogins + 1, Count("ReqNameCard"));
    }
}
