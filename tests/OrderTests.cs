/*
 * Covers the client ordering a chat from a sprite's home page and the sprite receiving one.
 * OpenChooser logs in with 50 coins, opens the home page of a Sprite() card with a text fee of 60
 * and taps btnText, which shows panelFree. From there each mode's panel leads to panelGenOrder,
 * whose btnGenOrder sends GenPelveVexOrder. In these tests the reply byte 1 moves to panelWait,
 * and the other values give tips or dialogs. OnSpriteAcceptOrder with state 2 loads scene 3, and
 * OnOrderTimeOut reports the coin or cash difference against the card held before it.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J16 order a chat, J17 wait for the sprite, J18 take an order.
public class OrderTests : AppTest
{
    void OpenChooser()
    {
        LogInWith(Me(0, 50f));
        NAME_CARD sprite = Sprite();
        sprite.feeText = 60f;
        OpenHomePage(sprite);
        Click("btnText");
        Run(1f);
    }

    // Goes on from the mode's panel and places the order; the arguments that reached the server.
    object[] GenOrder(string sPanel)
    {
        ClickIn(sPanel, "btnNext");
        ClickIn("panelGenOrder", "btnGenOrder");
        return LastCall("GenPelveVexOrder");
    }

    [Fact]
    public void FreeChatOrderReachesTheServerAndWaitsForTheSprite()
    {
        OpenChooser();
        Assert.Equal("文字聊天", TextOf("txtTitle"));
        Assert.Equal("开始", TextIn("panelFree", "btnNext"));

        ClickIn("panelFree", "btnNext");
        // Free mode shows a price of 1.00 rather than the card's text fee of 60.
        Assert.Equal("1.00", TextIn("panelGenOrder", "txtPrice"));
        ClickIn("panelGenOrder", "btnGenOrder");
        // Cancelled before the reply came: opened again, it orders again.
        ClickIn("panelGenOrder", "btnCancel");
        ClickIn("panelFree", "btnNext");
        // The calls are cleared so LastCall can only see the order sent after reopening.
        server.calls.Clear();
        ClickIn("panelGenOrder", "btnGenOrder");
        // The arguments are the sprite's db id 100, type 1, mode 1 and an empty argument for free
        // chat.
        Assert.Equal(new object[] { 100UL, (byte)1, (byte)1, string.Empty }, LastCall("GenPelveVexOrder"));

        Reply("OnGenPelveVexOrder", (byte)1);
        Assert.Null(Active("panelGenOrder"));
        // The wait countdown starts at 02:00 and reads 01:59 after 1.05 seconds.
        Assert.Equal("02:00", TextIn("panelWait", "txtCountDown"));
        Assert.Null(Active("panelFree"));
        Run(1.05f);
        Assert.Equal("01:59", TextIn("panelWait", "txtCountDown"));

        // The accepted order in state 2 loads scene 3 and is stored on the client's card.
        Reply("OnSpriteAcceptOrder", new ORDER_DATA { state = 2, dbIDClient = 1, dbIDServer = 100, argv = "x" });
        Assert.Equal(3, Scene);
        Assert.Equal(100UL, GlobalData.nameCard.orderData.dbIDServer);
    }

    [Fact]
    public void EachModeSendsItsArgument()
    {
        OpenChooser();

        ClickIn("panelFree", "btn3");
        Type("inputFieldTime", string.Empty);
        ClickIn("panelStory", "btnNext");
        Assert.Equal("还未指定时间", Tip());
        Live(2f);
        Type("inputFieldTime", "清晨&");
        Type("inputFieldScene", "海边");
        Type("inputFieldRole", "渔夫");
        // The story argument joins time, scene and role with '&'. The '&' typed into the time
        // becomes a space, so "清晨&" goes out as "清晨 " at the front.
        Assert.Equal(new object[] { 100UL, (byte)1, (byte)3, "清晨 &海边&渔夫" }, GenOrder("panelStory"));
        Reply("OnGenPelveVexOrder", (byte)2);
        // Reply 2 shows the busy tip, and cancelling returns to panelStory.
        Assert.Equal("灵0现在正忙哦~", Tip());
        ClickIn("panelGenOrder", "btnCancel");

        ClickIn("panelStory", "btnLast");
        ClickIn("panelFree", "btn2");
        // The topic button's label is set before the click, and that label becomes the order
        // argument.
        Button topic = In("panelTopic", "SelTopic(Clone)").GetComponent<Button>();
        topic.GetComponentInChildren<Text>().text = "旅行";
        Assert.True(StandIn.Click(topic.gameObject));
        Assert.Equal(new object[] { 100UL, (byte)1, (byte)2, "旅行" }, GenOrder("panelTopic"));
        Reply("OnGenPelveVexOrder", (byte)0);
        ClickIn("panelGenOrder", "btnCancel");

        ClickIn("panelTopic", "btnLast");
        ClickIn("panelFree", "btn4");
        // Emotion button 6 sends its fixed phrase as the argument; custom mode 7 then sends an
        // empty one.
        ClickIn("panelEmotion", "btn6");
        Assert.Equal(new object[] { 100UL, (byte)1, (byte)4, "你的伤口，我来治愈" }, GenOrder("panelEmotion"));
        Reply("OnGenPelveVexOrder", (byte)0);
        ClickIn("panelGenOrder", "btnCancel");

        ClickIn("panelEmotion", "btnLast");
        ClickIn("panelFree", "btn7");
        Assert.Equal(new object[] { 100UL, (byte)1, (byte)7, string.Empty }, GenOrder("panelCustom"));
    }

    [Fact]
    public void OrderResultsAndRefusals()
    {
        OpenChooser();
        ClickIn("panelFree", "btnNext");

        // Replies 0 and 3 show tips. Reply 4 shows the maintenance dialog, 6 a dialog whose OK
        // opens panelFirstCharge, and 5 the free-chat dialog.
        foreach (var res in new[] { (0, "灵0暂时不接单哦~"), (3, "至少拥有1个与灵币才可以下单哟~") })
        {
            Reply("OnGenPelveVexOrder", (byte)res.Item1);
            Assert.Equal(res.Item2, Tip());
        }
        Reply("OnGenPelveVexOrder", (byte)4);
        Assert.StartsWith("与灵将于30分钟内停服维护", Dialog());
        Click("btnOK");
        Reply("OnGenPelveVexOrder", (byte)6);
        Assert.Equal("今日畅聊体验次数已用尽，还可以获得更多次哦~", Dialog());
        Click("btnOK");
        Assert.NotNull(Active("panelFirstCharge"));
        Reply("OnGenPelveVexOrder", (byte)5);
        Assert.Equal("您已获得1元永久免费畅聊体验资格，快去看看吧~", Dialog());

        // Ordering from one's own card is refused with a tip before any call. After the phone
        // 41234567890 is saved, the order gets the temporary-account dialog instead, and no
        // GenPelveVexOrder goes out in either case.
        GlobalData.spriteData.userID = GlobalData.nameCard.userID;
        server.calls.Clear();
        ClickIn("panelGenOrder", "btnGenOrder");
        Assert.Equal("额...  -_-|||", Tip());
        GlobalPrefs.SetAutoLoginTelAndPwd("41234567890", "abcdefgh");
        ClickIn("panelGenOrder", "btnGenOrder");
        Assert.Equal("您当前为临时帐号登录，绑定手机号码即可解锁全部功能！", Dialog());
        Assert.Null(server.LastCall("GenPelveVexOrder"));
    }

    [Fact]
    public void TimeoutCompensatesAndAComplaintReachesTheServer()
    {
        OpenChooser();
        ClickIn("panelFree", "btn5");
        GenOrder("panelGame");
        Reply("OnGenPelveVexOrder", (byte)1);

        // The coins after the timeout are 52.5 against 50 before, so the dialog reports 2.50.
        // btnRight then complains about order 100.
        NAME_CARD after = Me(0, 52.5f);
        after.orderData = new ORDER_DATA { dbIDServer = 100 };
        Reply("OnOrderTimeOut", after);
        Assert.Equal("已为您补偿2.50与灵币，请查收！您可选择是否投诉本次服务", Dialog());
        Click("btnRight");
        Assert.Equal(new object[] { 100UL }, LastCall("Complain"));
        Reply("OnComplain", 0f);

        // After the complaint reply, panelComplain is open and the chooser closed. Closing it and
        // tapping btnText opens panelFree again.
        Assert.NotNull(Active("panelComplain"));
        Assert.Null(Active("panelChooseChatMode"));
        Assert.NotNull(Active("btnText"));
        Click("btnOk");
        Assert.Null(Active("panelComplain"));
        Click("btnText");
        Assert.NotNull(Active("panelFree"));
    }

    // A client whose order is still waiting at login sees the wait panel again.
    [Fact]
    public void ReShownWaitCountsDownToTheSecondNotice()
    {
        NAME_CARD me = Me(0, 50f);
        // The order was made 51 seconds before login. One second later the panel shows 9 seconds
        // left to the second notice, and eight more seconds leave 1.
        me.orderData = new ORDER_DATA { state = 1, dbIDClient = 1, dbIDServer = 100, timeGenOrder = (uint)GlobalTools.GetUnixTimestamp10() - 51 };
        LogInWith(me);
        Run(0.5f);
        Assert.NotNull(Active("panelReShowWait"));

        Run(1f);
        Assert.Equal("9秒后下发第二次通知", TextIn("panelReShowWait", "txtProg"));
        Live(8f);
        Assert.Equal("1秒后下发第二次通知", TextIn("panelReShowWait", "txtProg"));

        Reply("OnOrderTimeOut", Me(0, 51f));
        // 51 coins against 50 gives the 1.00 compensation, and btnLeft closes the wait panel.
        Assert.Equal("已为您补偿1.00与灵币，请查收！您可选择是否投诉本次服务", Dialog());
        Click("btnLeft");
        Assert.Null(Active("panelReShowWait"));
    }

    /// <summary>
    /// Builds a waiting order in state 1 from client 7, with type 3 and the given mode and
    /// argument. It is stamped with the current time, so the sprite's countdown starts full.
    /// </summary>
    internal static ORDER_DATA NewOrder(byte iMode, string sArgv)
    {
        return new ORDER_DATA { state = 1, type = 3, mode = iMode, argv = sArgv, dbIDClient = 7, dbIDServer = 1, nicknameClient = "客户A", birthdayClient = "2000.1.1", timeGenOrder = (uint)GlobalTools.GetUnixTimestamp10() };
    }

    [Fact]
    public void SpriteTakesAnOrder()
    {
        LogInWith(Me(1));
        Reply("OnReceiveNewOrder", NewOrder(3, "清晨&海边&渔夫"));

        // Mode 3 with type 3 gives the story title, and the scene field shows the middle part of
        // the '&'-joined argument.
        Assert.Equal("语音通话-故事模式", TextIn("panelOrder", "txtOrderTitle"));
        Assert.Equal("海边", TextIn("panelOrder", "txtStoryScene"));
        Assert.Equal("客户A", TextIn("panelOrder", "txtNickname"));
        Run(1.05f);
        Assert.Equal("01:59", TextIn("panelOrder", "txtCountDown"));
        ClickIn("panelOrder", "btnAccept");
        Assert.NotNull(LastCall("SpriteAcceptOrder"));

        Reply("OnSpriteAcceptOrder", new ORDER_DATA { state = 2, dbIDClient = 7, dbIDServer = 1 });
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void SpriteOrderClosedTimedOutBrokenAndComplained()
    {
        NAME_CARD me = Me(1);
        me.cash = 100f;
        LogInWith(me);

        Reply("OnReceiveNewOrder", NewOrder(2, "旅行"));
        Assert.Equal("语音通话-话题", TextIn("panelOrder", "txtOrderTitle"));
        // State 0 in the accept reply reports the order as closed; OK on that dialog removes
        // panelOrder.
        Reply("OnSpriteAcceptOrder", new ORDER_DATA { state = 0 });
        Assert.Equal("很抱歉，由于客户离线，订单已被系统关闭！", Dialog());
        Click("btnOK");
        Assert.Null(Active("panelOrder"));

        Reply("OnReceiveNewOrder", NewOrder(1, string.Empty));
        NAME_CARD after = Me(1);
        after.cash = 95f;
        // Cash falling from 100 to 95 makes the timeout dialog report 5.00 deducted.
        Reply("OnOrderTimeOut", after);
        Assert.EndsWith("与灵已扣除您5.00现金，并关闭您的接单状态!", Dialog());
        Click("btnOK");
        Assert.Null(Active("panelOrder"));

        Reply("OnReceiveNewOrder", NewOrder(1, string.Empty));
        // A forced break shows the closed-order dialog, and a complaint reply of 30, under 40,
        // shows the ban dialog.
        Reply("OnForceBreakOrder", after);
        Assert.Equal("很抱歉，由于客户离线，订单已被系统关闭！", Dialog());
        Reply("OnComplain", 30f);
        Assert.Equal("很抱歉！由于您总评分低于40分，根据《精灵客服公约》第八条约定，与灵已将您当前帐号永久封号", Dialog());
    }
}
