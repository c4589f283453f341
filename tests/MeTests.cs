/*
 * Tests the Me panels that btnWu opens after login: panelWuC for a customer card from Me() and
 * panelWuS for a card from Sprite(). OpenMe disables show-once tip 1 unless the guide is meant to
 * appear, so most tests skip the first-visit guide. The tests check the formatted fields, the
 * panels each button opens, the server calls with their arguments, and how replies update
 * GlobalData.nameCard.
 */
using KBEngine;
using UnityEngine;
using Xunit;

// J22 Me (customer), J23 Me (sprite) with serve fees, J24 sign-in and welcome gift.
public class MeTests : AppTest
{
    /// <summary>
    /// With bGuideSeen false, show-once tip 1 stays enabled, so panelWuC opens with its first-visit
    /// guide in front.
    /// </summary>
    void OpenMe(NAME_CARD card, bool bGuideSeen = true)
    {
        if (bGuideSeen)
        {
            GlobalPrefs.DisableShowOnceTips(1);
        }
        LogInWith(card);
        Click("btnWu");
    }

    [Fact]
    public void CustomerMeShowsTheCardOpensEachPanelAndAppliesInSceneTwo()
    {
        // This card shows 12.5 coins and 3 cash, both formatted to two decimals: "12.50" and
        // "3.00".
        NAME_CARD card = Me(0, 12.5f);
        card.cash = 3f;
        OpenMe(card);

        Assert.Equal("ID:10001", TextIn("panelWuC", "txtID"));
        Assert.Equal("与灵币  12.50", TextIn("panelWuC", "txtCoin"));
        Assert.Equal("现金  3.00", TextIn("panelWuC", "txtCash"));
        Assert.Equal("签到", TextIn("panelWuC", "btnSignIn"));
        // Each entry is "button suffix:panel". It is split at ':', so "Setting:panelSetting"
        // clicks btnSetting and expects panelSetting to be active.
        foreach (string sPanel in new[] { "ModNameCard:panelModifyNamecard", "FirstCharge:panelFirstCharge", "CashAndCoin:panelCashAndCoin", "InviteForCash:panelInviteForCash", "TalkToPelveVex:panelTalkToPelveVex", "Setting:panelSetting" })
        {
            ClickIn("panelWuC", "btn" + sPanel.Split(':')[0]);
            Assert.NotNull(Active(sPanel.Split(':')[1]));
        }

        ClickIn("panelWuC", "btnApplyForSprite");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void FirstVisitGuideHoldsSignInUntilItsTwoStepsEnd()
    {
        OpenMe(Me(), false);
        UIWuC wuC = Host.Active("panelWuC").GetComponent<UIWuC>();

        Assert.False(StandIn.Click(In("panelWuC", "btnSignIn")));
        ClickIn("panelWuC", "btnGuideNextStep");
        Assert.NotNull(In("panelWuC", "RawImg_Line2"));
        Assert.Null(In("panelWuC", "RawImg_Line1"));
        ClickIn("panelWuC", "btnGuideNextStep");

        Assert.False(wuC.transGuide.gameObject.activeSelf);
        Assert.True(StandIn.Click(In("panelWuC", "btnSignIn")));
        Assert.False(GlobalPrefs.IsShowOnceTips(1));
    }

    [Fact]
    public void SignInAddsTheLuckyCoinsAndASecondTapWaitsForTomorrow()
    {
        NAME_CARD card = Me(0, 12.5f);
        OpenMe(card);

        ClickIn("panelWuC", "btnSignIn");
        Assert.NotNull(Active("panelPopUpDlg"));
        // Daily sign-in sends type 1. The reply gives level 2 and 1.5 coins, shown after four
        // seconds, and 12.5 + 1.5 puts "14.00" on the panel.
        Assert.Equal(new object[] { (byte)1 }, LastCall("SignIn"));
        Reply("OnSignIn", (byte)2, 1.5f);
        Run(4f);
        Assert.Equal("恭喜获得大幸运", TextIn("panelPopUpDlg", "txtSignInLuckyLevel"));
        Assert.Equal("1.50与灵币已到账", TextIn("panelPopUpDlg", "txtSignInLuckyCoin"));
        ClickIn("panelPopUpDlg", "btnSignInClose");

        Assert.Null(Active("panelPopUpDlg"));
        Assert.Equal("与灵币  14.00", TextIn("panelWuC", "txtCoin"));
        Assert.Equal("已签", TextIn("panelWuC", "btnSignIn"));
        // A second tap only shows the come-back-tomorrow tip, and the server has seen exactly one
        // SignIn.
        ClickIn("panelWuC", "btnSignIn");
        Assert.Equal("明天再来叭~", Tip());
        Assert.Single(server.calls, c => c.Key == "SignIn");
    }

    [Fact]
    public void WelcomeGiftOnTheFirstEntrySignsInOfTypeZero()
    {
        NAME_CARD card = Me();
        // A timeLastSignIn of 0 makes login show the welcome gift. Accepting it sends SignIn type
        // 0, and the reply of level 1 with 5 coins leaves the card at 5 coins with timeLastSignIn
        // 1.
        card.timeLastSignIn = 0;
        LogInWith(card);
        Assert.Equal("快去找心仪的客服小哥哥下单叭~", TextIn("panelPopUpDlg", "txtMeetGiftTips"));

        ClickIn("panelPopUpDlg", "btnMeetGiftAccept");
        Assert.Equal(new object[] { (byte)0 }, LastCall("SignIn"));
        Reply("OnSignIn", (byte)1, 5f);
        Run(4f);

        Assert.Equal("恭喜获得小幸运", TextIn("panelPopUpDlg", "txtSignInLuckyLevel"));
        Assert.Equal(5f, GlobalData.nameCard.coin);
        Assert.Equal(1u, GlobalData.nameCard.timeLastSignIn);
    }

    [Fact]
    public void SpriteMeSwitchesOrdersOnAndSetsServeFees()
    {
        OpenMe(Sprite());
        // The Sprite() card's text and voice fees preview as "10、20".
        Assert.Equal("10、20", TextIn("panelWuS", "txtFeePreview"));

        ClickIn("panelWuS", "btnAcceptOrder");
        // Switching orders on sends state 1, and the state in the reply is copied to spriteState.
        Assert.Equal(new object[] { (byte)1 }, LastCall("SwitchSpriteState"));
        Reply("OnSwitchSpriteState", (byte)1);
        Assert.Equal(1, GlobalData.nameCard.spriteState);

        ClickIn("panelWuS", "btnSetServerFee");
        Assert.Equal("20", TextIn("panelSetServerFee", "inputFieldFeeVoice"));
        Assert.Equal("0", TextIn("panelSetServerFee", "inputFieldFeeRTVoice"));
        // An empty text fee is refused with a tip, and typing "0.5" leaves "1" in the field.
        Type("inputFieldFeeText", string.Empty);
        ClickIn("panelSetServerFee", "btnModify");
        Assert.Equal("还没有输入文字聊天费用哦~", Tip());
        Type("inputFieldFeeText", "0.5");
        Assert.Equal("1", TextIn("panelSetServerFee", "inputFieldFeeText"));
        Type("inputFieldFeeText", "12");
        Type("inputFieldFeeVoice", "25");
        ClickIn("panelSetServerFee", "btnModify");

        // Only the text and voice fees were typed; the other two values, 30 and 40, go out
        // unchanged. The panel closes before the reply, and the reply updates the preview and
        // shows the success tip.
        Assert.Equal(new object[] { 12f, 25f, 30f, 40f }, LastCall("SetServeFee"));
        Assert.Null(Active("panelSetServerFee"));
        Reply("OnSetServeFee", 12f, 25f, 30f, 40f);
        Assert.Equal("12、25", TextIn("panelWuS", "txtFeePreview"));
        Assert.Equal("设置成功~", Tip());
    }

    [Fact]
    public void AcceptOrderSwitchAsksToPayADebtAndWaitsForTheCommentWhileServing()
    {
        NAME_CARD card = Sprite();
        // Negative cash blocks the switch with no server call and offers panelCashIn. With cash 0
        // and spriteState 2, the click sends state 0, the reply shows the wait-for-comment tip,
        // and spriteState stays 2.
        card.cash = -5f;
        OpenMe(card);

        ClickIn("panelWuS", "btnAcceptOrder");
        Assert.True(Shows("补齐现金欠款后才可以接单的哦~"));
        Assert.Null(server.LastCall("SwitchSpriteState"));
        Click("btnRight");
        Assert.NotNull(Active("panelCashIn"));

        GlobalData.nameCard.cash = 0f;
        GlobalData.nameCard.spriteState = 2;
        ClickIn("panelWuS", "btnAcceptOrder");
        Assert.Equal(new object[] { (byte)0 }, LastCall("SwitchSpriteState"));
        Reply("OnSwitchSpriteState", (byte)0);
        Assert.Equal("请等候客户评价", Tip());
        Assert.Equal(2, GlobalData.nameCard.spriteState);
    }

    [Fact]
    public void SpriteMeOpensTheAlbumAndItsOwnHomePage()
    {
        OpenMe(Sprite());
        // The panel for this card has no BTN_ILLEGAL child.
        Assert.Null(In("panelWuS", "BTN_ILLEGAL"));

        ClickIn("panelWuS", "btnAlbum");
        Assert.NotNull(LastCall("ReqAlbum"));
        Reply("OnReqAlbum", new ALBUM_ITEM_LIST());
        Assert.NotNull(Active("panelAlbum"));

        ClickIn("panelWuS", "btnViewHomePage");
        // The own home page is searched by the sprite's db id 100; with an empty album, the
        // preview asks for a photo upload.
        Assert.Equal(new object[] { 100UL }, LastCall("SearchSomeOneByDBID"));
        Reply("OnSearchSomeOneSuccess", Sprite(), new STEP_ITEM_LIST(), new ALBUM_ITEM_LIST(), new SPRITE_COMMENT_LIST());
        Assert.Equal("点击上传照片", TextIn("panelHomePage", "txtAlbumPreview"));
    }
}
