/*
 * Tests the money pages reached from the Me panel that OpenWu opens: cash out, cash in, coin
 * purchase, inviter, first charge, the invite page, level up and the registration-fee refund.
 * Orders needing payment end in AndroidJavaObject calls on the pay plugin class, which
 * AssertPayPluginGot checks. With no payment result, cash, coins and the first-charge flag keep
 * their values, and only a server message such as OnCoinChange or OnCashChange changes them. In
 * the bottom dialog, btn1 leads to an Alipay order and btn2 to a WeChat one.
 */
using System.Linq;
using KBEngine;
using UnityEngine;
using Xunit;

// J29 cash and coin, J30 first charge, J31 invite page, J32 level and fee refund. Payments stay unpaid.
public class PayTests : AppTest
{
    const string PAY_PLUGIN = "com.OBBERIO.PelveVex.CYLPlugins";

    // The order reached the Android pay plugin (which never reports a payment).
    static void AssertPayPluginGot(string sMethod, params object[] args)
    {
        // Only the last recorded call is compared, by class and method name and then by its
        // arguments, so each check must follow the reply that caused the call.
        Assert.Equal((PAY_PLUGIN, sMethod), (AndroidJavaObject.Calls.Last().sClass, AndroidJavaObject.Calls.Last().sMethod));
        Assert.Equal(args, AndroidJavaObject.Calls.Last().args);
    }

    static object[] WechatOrder()
    {
        // These six strings pass unchanged from the OnReqWechatPayOrder reply to WeiChatPayReq.
        return new object[] { "app", "partner", "prepay", "nonce", "1700000000", "sign" };
    }

    [Fact]
    public void CustomerCashOutOffersToApply()
    {
        OpenWu();
        Click("btnCashAndCoin");
        Click("btnCashOut");
        // A customer's cash out sends no ReqCashOutData and offers to apply instead; the dialog's
        // btnRight loads scene 2.
        Assert.Null(server.LastCall("ReqCashOutData"));
        Assert.True(Shows("成为精灵客服后可立即全额提现"));
        Click("btnRight");
        Run(0.1f);

        Assert.Equal(2, Scene);
    }

    [Fact]
    public void SpriteCashesOutAndModifiesTheAlipayAccount()
    {
        // The fill lambda gives the card 100 cash, which caps the amount typed below.
        OpenWu(1, fill: c => c.cash = 100f);
        Click("btnCashAndCoin");
        Click("btnCashOut");
        Assert.Empty(LastCall("ReqCashOutData"));
        Reply("OnReqCashOutData", new CASH_OUT { realName = "张三", alipayAccount = "zs@pay" });
        Assert.Equal("真实姓名：张三", TextOf("txtRealName"));
        Assert.Equal("到账支付宝：zs@pay", TextOf("txtAlipayAct"));

        ClickIn("panelCashOut", "btnPay");
        Assert.True(Shows("请输入提现金额"));
        // Keypad digits 2, 0, 0 make 200, more than the 100 cash, so the request is refused. One
        // delete leaves ￥20, which is sent as 20, and the reply's 80 becomes the new cash.
        ClickIn("panelCashOut", "btn2");
        ClickIn("panelCashOut", "btn0");
        ClickIn("panelCashOut", "btn0");
        ClickIn("panelCashOut", "btnPay");
        Assert.True(Shows("没有这么多现金"));
        ClickIn("panelCashOut", "btnDelete");
        Assert.Equal("￥20", TextOf("txtCashCount"));
        ClickIn("panelCashOut", "btnPay");
        Assert.Equal(new object[] { 20f }, LastCall("CashOut"));
        Reply("OnCashOut", 80f);
        Assert.True(Shows("现金将于24h内到账，请注意查收！"));
        Click("btnOK");
        // OK on the success dialog closes panelCashAndCoin, and the Me panel shows the new cash.
        Assert.Null(Active("panelCashAndCoin"));
        Assert.Equal("现金  80.00", TextOf("txtCash"));

        Click("btnCashAndCoin");
        Click("btnCashOut");
        Reply("OnReqCashOutData", new CASH_OUT { realName = "张三", alipayAccount = "zs@pay" });
        Click("btnModifyAlipay");
        // An empty real name is refused. The new name is sent with the unchanged Alipay account,
        // and reply 1 closes the dialog and updates the shown name.
        Type("inputFieldRealName", string.Empty);
        Click("btnModify");
        Assert.True(Shows("真实姓名不能为空"));
        Type("inputFieldRealName", "李四");
        Click("btnModify");
        Assert.Equal(new object[] { "李四", "zs@pay" }, LastCall("ModifyRealName"));
        Reply("OnModifyRealName", (byte)1);
        Assert.Null(Active("imgDialog"));
        Assert.Equal("真实姓名：李四", TextOf("txtRealName"));
    }

    [Fact]
    public void PendingCashOutShowsItsAmount()
    {
        OpenWu(1);
        Click("btnCashAndCoin");
        Click("btnCashOut");
        // A bApplyCashOut of 1 shows the pending request instead of panelCashOut, with 12.5 shown
        // as ￥12.50.
        Reply("OnReqCashOutData", new CASH_OUT { bApplyCashOut = 1, alipayAccount = "zs@pay", applyCashCount = 12.5f, applyCashTime = 1700000000u });

        Assert.Null(Active("panelCashOut"));
        Assert.Equal("￥12.50", TextOf("txtMoney"));
        Assert.Equal("zs@pay", TextOf("txtAlipayAct"));
    }

    [Fact]
    public void CashInOrderGoesToThePayPluginAndStaysUnpaid()
    {
        OpenWu(1, fill: c => c.cash = 7f);
        Click("btnCashAndCoin");
        Click("btnCashIn");
        ClickIn("panelCashIn", "btnPay");
        // With no amount entered, pay shows a tip. After btn5, CashIn sends 5 with a second
        // argument of 1 from choosing btn1.
        Assert.True(Shows("还没有输入充值金额哦~"));
        ClickIn("panelCashIn", "btn5");
        Assert.Equal("立即支付 ￥5", TextOf("btnPay"));
        ClickIn("panelCashIn", "btnPay");
        ChooseInBtmDlg("btn1");
        Assert.Equal(new object[] { 5f, (byte)1 }, LastCall("CashIn"));

        Reply("OnReqAlipayOrder", "cash-order");
        AssertPayPluginGot("PayByAli", "cash-order");
        Run(1f);
        // Cash stays at 7 after the plugin call, and no success text shows.
        Assert.Equal(7f, GlobalData.nameCard.cash);
        Assert.False(Shows("充值成功"));
    }

    [Fact]
    public void CurrencyLogListsSettledItems()
    {
        OpenWu(1);
        Click("btnCashAndCoin");
        Click("btnCoinLog");
        Assert.Empty(LastCall("ReqCurrencyList"));
        // Three items: two settled (state 1), of types 1 and 15, and one unsettled (state 0).
        CURRENCY_ITEM_LIST list = new CURRENCY_ITEM_LIST
        {
            new CURRENCY_ITEM { money = 10f, title = "购买与灵币", type = 1, state = 1, orderNo = "1700000000001" },
            new CURRENCY_ITEM { money = 3f, title = "赠送礼物", type = 15, state = 1, orderNo = "1700000100002" },
            new CURRENCY_ITEM { money = 5f, title = "未到账", type = 1, state = 0, orderNo = "1700000200003" },
        };
        Reply("OnReqCurrencyList", list);

        Assert.Equal("与灵币记录", Active("panelCoinLog").GetComponent<UICoinLog>().txtTitle.text);
        CurrencyItemCtl[] items = Active("panelCoinLog").GetComponentsInChildren<CurrencyItemCtl>();
        // The coin log leaves out the state-0 item and lists the type-15 item first. Only the
        // type-1 amount gets a '+'. The time comes from the first 10 digits of the order number.
        Assert.Equal(new[] { "赠送礼物", "购买与灵币" }, items.Select(i => i.txtTitle.text));
        Assert.Equal(new[] { "3.00", "+10.00" }, items.Select(i => i.txtMoney.text));
        Assert.Equal(GlobalTools.ConvertStringToDateTime("1700000000"), items[1].txtTime.text);

        ClickIn("panelCoinLog", "btnBack");
        Click("btnCashLog");
        // The same list in the cash log gives no rows and shows the no-log tip.
        Reply("OnReqCurrencyList", list);
        Assert.Equal("现金记录", Active("panelCoinLog").GetComponent<UICoinLog>().txtTitle.text);
        Assert.Empty(Active("panelCoinLog").GetComponentsInChildren<CurrencyItemCtl>());
        Assert.NotNull(Active("goTipsNoLog"));
    }

    [Fact]
    public void CoinPurchaseReachesThePayPluginAndAddsNoCoin()
    {
        OpenWu(fill: c => c.coin = 2f);
        Click("btnCashAndCoin");
        Click("btnCoinCharge");
        Click("btnPay");
        ChooseInBtmDlg("btn1");
        // The coin charge page starts at 10, sent as 10u. Pressing btn5 appends a digit, making
        // 105.
        Assert.Equal(new object[] { 10u }, LastCall("ReqAlipayOrder"));
        Reply("OnReqAlipayOrder", "coin-order");
        AssertPayPluginGot("PayByAli", "coin-order");

        Click("btn5");
        Click("btnPay");
        ChooseInBtmDlg("btn2");
        Assert.Equal(new object[] { 105u }, LastCall("ReqWechatPayOrder"));
        Reply("OnReqWechatPayOrder", WechatOrder());
        AssertPayPluginGot("WeiChatPayReq", WechatOrder());

        Run(1f);
        // A second later the coins are still 2, and CoinCharge(Clone) is still open.
        Assert.Equal(2f, GlobalData.nameCard.coin);
        Assert.False(Shows("充值成功"));
        Assert.NotNull(Active("CoinCharge(Clone)"));
    }

    [Fact]
    public void CoinChangeFromTheServerEndsTheCharge()
    {
        OpenWu(fill: c => c.coin = 2f);
        Click("btnCashAndCoin");
        Click("btnCoinCharge");
        // The server's new total of 12 against 2 before makes the dialog report 10.00 charged and
        // hides btnInviter. OK closes both the charge page and panelCashAndCoin.
        Reply("OnCoinChange", 12f);

        Assert.True(Shows("恭喜，您已成功充值10.00与灵币"));
        Assert.Equal(12f, GlobalData.nameCard.coin);
        Assert.Null(Active("btnInviter"));
        Click("btnOK");
        Assert.Null(Active("CoinCharge(Clone)"));
        Assert.Null(Active("panelCashAndCoin"));
    }

    [Fact]
    public void CoinChargeChecksTheAccountAndTheAmount()
    {
        // Account 41234567890 is stopped at pay with the temporary-account dialog and no bottom
        // dialog, and btnRight opens panelBindTel. With a normal number saved, two deletes clear
        // the default 10, so the empty-amount tip shows.
        OpenWu(0, "41234567890");
        Click("btnCashAndCoin");
        Click("btnCoinCharge");
        Click("btnPay");
        Assert.True(Shows("您当前为临时帐号登录，绑定手机号码即可解锁全部功能！"));
        Assert.Null(Active(BTM_DLG));
        Click("btnRight");
        Assert.NotNull(Active("panelBindTel"));
        ClickIn("panelBindTel", "btnBack");

        GlobalPrefs.SetAutoLoginTelAndPwd("13800138000", "pwd12345");
        Click("btnDelete");
        Click("btnDelete");
        Click("btnPay");
        Assert.True(Shows("还没有输入充值金额哦~"));
        Assert.Null(Active(BTM_DLG));
    }

    [Fact]
    public void InviterIsCheckedAndSet()
    {
        OpenWu();
        Click("btnCashAndCoin");
        Click("btnCoinCharge");
        Click("btnInviter");
        // A 3-digit ID shows the invalid tip, and "1234566" is also held back without a call.
        // "1234567" goes out, and reply 1 shows success and closes the dialog.
        Type("inputFieldInviter", "123");
        Click("btnSubmit");
        Assert.True(Shows("邀请人ID无效哦~"));
        Type("inputFieldInviter", "1234566");
        Click("btnSubmit");
        Assert.Null(server.LastCall("SetInviter"));

        Type("inputFieldInviter", "1234567");
        Click("btnSubmit");
        Assert.Equal(new object[] { "1234567" }, LastCall("SetInviter"));
        Reply("OnSetInviter", (byte)1);
        Assert.True(Shows("邀请人设置成功~"));
        Assert.Null(Active("imgDialog"));
    }

    [Fact]
    public void FirstChargeSendsTheAmountAndSkipsBoughtOnes()
    {
        // A firstChargeType of 0x04 marks the 6 option as bought: its button shows a tip and opens
        // no bottom dialog.
        OpenWu(fill: c => c.firstChargeType = 0x04);
        Click("btnFirstCharge");
        Click("btnMoney6");
        Assert.True(Shows("看看其它的叭~"));
        Assert.Null(Active(BTM_DLG));

        Click("btnMoney20");
        ChooseInBtmDlg("btn2");
        // The 20 option with btn2 sends 20 and 2. Once the WeChat order reaches the plugin, the
        // flag and the coins are unchanged a second later.
        Assert.Equal(new object[] { 20f, (byte)2 }, LastCall("FirstCharge"));
        Reply("OnReqWechatPayOrder", WechatOrder());
        AssertPayPluginGot("WeiChatPayReq", WechatOrder());
        Run(1f);
        Assert.Equal((byte)0x04, GlobalData.nameCard.firstChargeType);
        Assert.Equal(0f, GlobalData.nameCard.coin);
    }

    [Fact]
    public void InvitePageOpensAndCloses()
    {
        OpenWu();
        Click("btnInviteForCash");
        Assert.NotNull(Active("panelInviteForCash"));
        ClickIn("panelInviteForCash", "btnBack");
        Assert.Null(Active("panelInviteForCash"));
    }

    [Fact]
    public void LevelUpShowsTheFeeAndOrdersUnpaid()
    {
        OpenWu(1);
        Click("btnLevelAndReturnRegFee");
        Click("btnLevelUp");
        Assert.Equal(new object[] { (byte)1 }, LastCall("GetApplyFee"));
        // With fees 30, 40, 45, 60 and the card at level 1, picking level 3 shows ￥85 against
        // ￥100. Picking level 1 shows that it cannot upgrade, and pay refuses it with the
        // current-level tip.
        Reply("OnGetApplyFee", new APPLY_FEE_LIST { 30f, 40f, 45f, 60f });

        Click("toggleLv3");
        Assert.Equal("限时优惠 ￥85", TextOf("btnPay"));
        Assert.Equal("原价￥100", TextOf("txtDiscount"));
        Click("toggleLv1");
        Assert.Equal("无法升级", TextOf("btnPay"));
        Click("btnPay");
        Assert.True(Shows("亲爱的，你现在已经是1级了~"));
        Assert.Null(Active(BTM_DLG));

        Click("toggleLv3");
        Click("btnPay");
        ChooseInBtmDlg("btn1");
        // Level 3 with btn1 sends level 3 and 1; after the Alipay order reaches the plugin,
        // spriteLevel stays 1.
        Assert.Equal(new object[] { (byte)3, (byte)1 }, LastCall("ApplyLevelUp"));
        Reply("OnReqAlipayOrder", "level-order");
        AssertPayPluginGot("PayByAli", "level-order");
        Assert.Equal((byte)1, GlobalData.nameCard.spriteLevel);
    }

    [Fact]
    public void FeeRefundNeedsAllThreeConditions()
    {
        // A totalServeTime of 6000 is shown as 100 hours, 6000 / 60, and 12000 reaches the
        // 200-hour mark.
        OpenWu(1, fill: c => { c.residueRegFee = 0f; c.totalServeTime = 6000; c.averageScore = 80f; });
        Click("btnLevelAndReturnRegFee");
        Click("btnReturnRegFee");
        Assert.Equal("100小时", TextOf("txtTotalServeTime"));
        // Apply checks in turn the fee left (0 is refused), the serve time (100 of 200 hours is
        // refused) and the score (80, under 90, is refused), and none of these sends ReturnRegFee.
        // With 150 fee left, 12000 and a score of 95, the call goes out with no arguments.
        Click("btnApply");
        Assert.True(Shows("所有的注册费用都返还您了哦~"));
        GlobalData.nameCard.residueRegFee = 150f;
        Click("btnApply");
        Assert.True(Shows("累计服务时长达到200小时才可以申请哦~"));
        GlobalData.nameCard.totalServeTime = 12000;
        Click("btnApply");
        Assert.True(Shows("评分至少达到90分才可以申请哦~"));
        Assert.Null(server.LastCall("ReturnRegFee"));

        GlobalData.nameCard.averageScore = 95f;
        Click("btnApply");
        Assert.Empty(LastCall("ReturnRegFee"));
        // A cash change to 150 shows the refund dialog. After OK the refund panel is closed, the
        // fee left is 0 and the cash is 150.
        Reply("OnCashChange", 150f);
        Assert.True(Shows("已返还至您的现金账户，请查收~"));
        Click("btnOK");
        Assert.Null(Active("panelReturnRegFee"));
        Assert.Equal(0f, GlobalData.nameCard.residueRegFee);
        Assert.Equal(150f, GlobalData.nameCard.cash);
    }
}
