/*
 * Tests the gift panel and gift notices. OpenSendGift logs in a customer with 50 coin and opens
 * the panel from a sprite's home page menu. Send picks a gift and a count entry and returns what
 * reached the server. The remaining tests feed OnRecvGift replies to a sprite in the main scene or
 * in a chat. Assertions read the panel texts, tips, dialogs and the balances on
 * GlobalData.nameCard.
 */
using KBEngine;
using UnityEngine.UI;
using Xunit;

// J34 gifts: send from a home page and in an order, receive in the main scene and in a chat.
public class GiftTests : AppTest
{
    void OpenSendGift()
    {
        LogInWith(Me(0, 50f));
        OpenHomePage(Sprite());
        Click("btnThreeDot");
        ClickIn(BTM_DLG, "btn1");
    }

    const string GIFT = "SendGift(Clone)";

    // Picks the gift and entry iCnt of the count list and sends; the arguments that reached the server.
    object[] Send(string sGift, int iCnt)
    {
        ClickIn(GIFT, sGift);
        // The value is an entry index, not a count: entry 15 sends a count of 2, and entry 16 a
        // count of 1.
        In(GIFT, "dropDownSelCnt").GetComponent<Dropdown>().value = iCnt;
        ClickIn(GIFT, "btnSend");
        return LastCall("SendGift");
    }

    [Fact]
    public void GiftFromAHomePageReachesTheServer()
    {
        OpenSendGift();
        Assert.Equal("送给灵0一个小礼物叭~", TextIn(GIFT, "txtTitle"));
        Assert.Equal("50.00", TextIn(GIFT, "txtCurCoin"));

        // Sprite dbID 100, gift 3 and count 2 reach the server.
        Assert.Equal(new object[] { 100UL, (byte)3, (ushort)2 }, Send("btnGift3", 15));

        Reply("OnSendGift");
        Assert.Equal("灵0已收到您送出的<color=#ff0027><b>五彩糖 X2</b></color>", Dialog());
        // Two of gift 3 take the coin from 50.00 to 48.96; the card's coin is compared to three
        // decimals because it is a float.
        Assert.Equal("48.96", TextIn(GIFT, "txtCurCoin"));
        Assert.Equal(48.96f, GlobalData.nameCard.coin, 3);
    }

    [Fact]
    public void NoGiftSelfAndTooLittleCoin()
    {
        OpenSendGift();
        ClickIn(GIFT, "btnSend");
        Assert.Equal("请先挑选礼物~", Tip());

        // Choosing gift 3 without picking a count leads to the coin charge panel instead of a
        // send.
        ClickIn(GIFT, "btnGift3");
        ClickIn(GIFT, "btnSend");
        Assert.NotNull(Active("CoinCharge(Clone)"));

        // Making the viewed sprite's userID the user's own gives the self-gift tip, and none of
        // these attempts produced a SendGift.
        GlobalData.spriteData.userID = GlobalData.nameCard.userID;
        ClickIn(GIFT, "btnSend");
        Assert.Equal("不可以送自己礼物哦~", Tip());
        Assert.Null(server.LastCall("SendGift"));
    }

    [Fact]
    public void ReceivedGiftShowsADialogAndAddsCash()
    {
        NAME_CARD me = Me(1);
        me.cash = 10f;
        LogInWith(me);

        Reply("OnRecvGift", (byte)3, (ushort)2, 0.83f, "小明", string.Empty);

        Assert.Equal("小明向您赠送了<color=#ff0027><b>五彩糖 X2</b></color>，价值0.83现金，已到账请查收！", Dialog());
        // Cash of 10 plus the 0.83 value gives 10.83.
        Assert.Equal(10.83f, GlobalData.nameCard.cash, 3);
    }

    // A customer in a voice call (dbID 1 with the sprite 2) sends a gift; the sprite's banner rolls in.
    [Fact]
    public void GiftInAnOrderAndTheChatBanner()
    {
        EnterChat(InOrder(3));

        Click("btnSendGift");
        Assert.Equal("送给灵儿一个小礼物叭~", TextIn(GIFT, "txtTitle"));
        // In an order the gift goes to the sprite's dbID 2.
        Assert.Equal(new object[] { 2UL, (byte)1, (ushort)1 }, Send("btnGift1", 16));
        Reply("OnSendGift");
        // Inside a chat, success is a tip rather than the dialog that a home page gives.
        Assert.Equal("送出成功：小心心 X1", Tip());

        Reply("OnRecvGift", (byte)3, (ushort)2, 0.83f, "小明", string.Empty);
        Assert.Equal("五彩糖", TextIn("goRecvGift", "txtGiftName"));
        Assert.Contains("<b>小明</b></color>向您赠送了<color=#ba76f3><b><i>五彩糖 X2</i></b></color>，价值<color=#ff4a4a><b><size=40><i>0.83</i>", TextIn("goRecvGift", "txtRollTips"));
    }

    [Fact]
    public void GiftsReceivedTogetherRollOneAfterAnother()
    {
        EnterChat(InOrder(2, true, 2, 0f));

        Reply("OnRecvGift", (byte)1, (ushort)1, 0.8f, "小明", string.Empty);
        Reply("OnRecvGift", (byte)2, (ushort)1, 0.8f, "小明", string.Empty);
        Reply("OnRecvGift", (byte)3, (ushort)1, 0.8f, "小明", string.Empty);
        // Three gifts arrive at once; after 50 live seconds the banner shows gift 3, the last one
        // received.
        Live(50f);
        Assert.Equal("五彩糖", TextIn("goRecvGift", "txtGiftName"));
    }
}
