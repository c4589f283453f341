/*
 * Tests the flame ranking panel. Flames builds the list that the server answers with. OpenFlame
 * logs in as customer or sprite with a chosen cash and opens the panel. Each test then drives
 * buying or searching while checking the server calls and the tips, dialogs and panels left
 * active. Clearing server.calls before a button lets the following LastCall prove that this button
 * sent a fresh ReqFlameList.
 */
using KBEngine;
using Xunit;

// J19 flame ranking: list, search by ID, buy a slot.
public class FlameTests : AppTest
{
    // Ten slots: the first taken by 灵0 (dbID 100) for two more hours, the rest free.
    static FLAME_ITEM_LIST Flames()
    {
        FLAME_ITEM_LIST list = new FLAME_ITEM_LIST();
        list.Add(new FLAME_ITEM { curDBID = 100, curNickname = "灵0", curExpireTime = GlobalTools.GetServerTime() + 7200, nextDBID = 101, nextNickname = "灵1", nextExpireTime = 1 });
        // Slots 2 to 10 are default items; the buy flow lands on slot 2, shown as position 2 and
        // as expired.
        for (int i = 1; i < 10; i++)
        {
            list.Add(new FLAME_ITEM());
        }
        return list;
    }

    void OpenFlame(byte bSprite, float fCash = 0f)
    {
        NAME_CARD me = Me(bSprite);
        me.cash = fCash;
        LogInWith(me);
        Click("btnFlame");
        Assert.NotNull(LastCall("ReqFlameList"));
        Reply("OnReqFlameList", Flames());
    }

    [Fact]
    public void SpriteBuysAFreeSlot()
    {
        OpenFlame(1, 100f);
        // The first slot's button shows its current holder's nickname.
        Assert.Equal("灵0", TextIn("panelFlame", "btnNo1"));

        ClickIn("panelFlame", "btnBuy");
        Assert.Equal("2", TextIn("panelFlameBuy", "txtPos"));
        Assert.Equal("已到期", TextIn("panelFlameBuy", "txtExpireTime"));
        ClickIn("panelFlameBuy", "btnBuy");
        // Buying before an hour count is entered is stopped with a tip.
        Assert.Equal("请输入在位时长", Tip());
        Type("inputFieldHour", "3");
        ClickIn("panelFlameBuy", "btnBuy");
        // The last byte is the 3 hours typed.
        Assert.Equal(new object[] { (byte)1, (byte)0, (byte)3 }, LastCall("BuyFlame"));

        // The server answers the cash left after paying.
        Reply("OnBuyFlameSuccess", 10f);
        Assert.Null(Active("panelFlameBuy"));
        Assert.Equal("2", TextIn("panelFlameBuySuccess", "txtPos"));
        // Cash of 100 before and 10 after gives the 90.00 fee shown, and the name card takes the
        // new balance.
        Assert.Equal("90.00", TextIn("panelFlameBuySuccess", "txtActualFee"));
        Assert.Equal(10f, GlobalData.nameCard.cash);
        // Cleared so that LastCall can only find a ReqFlameList sent by btnIKnow.
        server.calls.Clear();
        ClickIn("panelFlameBuySuccess", "btnIKnow");
        Assert.NotNull(LastCall("ReqFlameList"));
        Assert.Null(Active("panelFlameBuySuccess"));
    }

    [Fact]
    public void SoldOutAndNoCash()
    {
        OpenFlame(1);
        ClickIn("panelFlame", "btnBuy");
        Type("inputFieldHour", "1");
        ClickIn("panelFlameBuy", "btnBuy");

        // Failure code 1 gives the not-enough-cash tip and code 0 the sold-out dialog; only the
        // dialog's OK refreshes the list and closes the buy panel.
        Reply("OnBuyFlameFailed", (byte)1);
        Assert.Equal("没有足够的现金哦~", Tip());
        Reply("OnBuyFlameFailed", (byte)0);
        Assert.Equal("下次要快点抢哦~", Dialog());
        server.calls.Clear();
        Click("btnOK");
        Assert.NotNull(LastCall("ReqFlameList"));
        Assert.Null(Active("panelFlameBuy"));
    }

    [Fact]
    public void CustomerSearchesByIDAndOpensARankedHomePage()
    {
        OpenFlame(0);
        // Customers get no usable buy button: the check passes whether btnBuy is absent or
        // inactive.
        Assert.Null(In("panelFlame", "btnBuy") is UnityEngine.GameObject go && go.activeInHierarchy ? go : null);

        Type("inputFieldSearch", "12345");
        Click("btnSearch");
        // 12345 is refused as invalid, 1234566 brings the no-result view, and 1234567 is sent to
        // the server as a string.
        Assert.Equal("请输入有效的ID哦~", Tip());
        Type("inputFieldSearch", "1234566");
        Click("btnSearch");
        Assert.NotNull(Active("goNoneResult"));
        Type("inputFieldSearch", "1234567");
        Click("btnSearch");
        Assert.Null(Active("goNoneResult"));
        Assert.Equal(new object[] { "1234567" }, LastCall("SearchSomeOneByUserID"));
        // A failed search answer brings the no-result view back.
        Reply("OnSearchSomeOneFailed");
        Assert.NotNull(Active("goNoneResult"));

        ClickIn("panelFlame", "btnNo1");
        // A slot button searches by its holder's dbID, 100 as an unsigned long, and the answer
        // opens that home page.
        Assert.Equal(new object[] { 100UL }, LastCall("SearchSomeOneByDBID"));
        Reply("OnSearchSomeOneSuccess", Sprite(), new STEP_ITEM_LIST(), new ALBUM_ITEM_LIST(), new SPRITE_COMMENT_LIST());
        Assert.Equal("ID: 20001", TextIn("panelHomePage", "txtUserID"));
    }
}
