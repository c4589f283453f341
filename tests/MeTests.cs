using System.Linq;
using KBEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J22 Me (customer), J23 Me (sprite) with serve fees, J24 sign-in and welcome gift.
public class MeTests : AppTest
{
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
        NAME_CARD card = TabTests.MainCard();
        card.coin = 12.5f;
        card.cash = 3f;
        OpenMe(card);

        Assert.Equal("ID:10001", TabTests.TextIn("panelWuC", "txtID"));
        Assert.Equal("与灵币  12.50", TabTests.TextIn("panelWuC", "txtCoin"));
        Assert.Equal("现金  3.00", TabTests.TextIn("panelWuC", "txtCash"));
        Assert.Equal("签到", TabTests.TextIn("panelWuC", "btnSignIn"));
        foreach (string sPanel in new[] { "ModNameCard:panelModifyNamecard", "FirstCharge:panelFirstCharge", "CashAndCoin:panelCashAndCoin", "InviteForCash:panelInviteForCash", "TalkToPelveVex:panelTalkToPelveVex", "Setting:panelSetting" })
        {
            TabTests.ClickIn("panelWuC", "btn" + sPanel.Split(':')[0]);
            Assert.NotNull(Active(sPanel.Split(':')[1]));
        }

        TabTests.ClickIn("panelWuC", "btnApplyForSprite");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void FirstVisitGuideHoldsSignInUntilItsTwoStepsEnd()
    {
        OpenMe(TabTests.MainCard(), false);
        UIWuC wuC = Host.Active("panelWuC").GetComponent<UIWuC>();

        Assert.False(StandIn.Click(In("btnSignIn")));
        TabTests.ClickIn("panelWuC", "btnGuideNextStep");
        Assert.NotNull(TabTests.In("panelWuC", "RawImg_Line2"));
        Assert.Null(TabTests.In("panelWuC", "RawImg_Line1"));
        TabTests.ClickIn("panelWuC", "btnGuideNextStep");

        Assert.False(wuC.transGuide.gameObject.activeSelf);
        Assert.True(StandIn.Click(In("btnSignIn")));
        Assert.False(GlobalPrefs.IsShowOnceTips(1));
    }

    static GameObject In(string sName)
    {
        return TabTests.In("panelWuC", sName);
    }

    [Fact]
    public void SignInAddsTheLuckyCoinsAndASecondTapWaitsForTomorrow()
    {
        NAME_CARD card = TabTests.MainCard();
        card.coin = 12.5f;
        OpenMe(card);

        TabTests.ClickIn("panelWuC", "btnSignIn");
        Assert.NotNull(Active("panelPopUpDlg"));
        Assert.Equal(new object[] { (byte)1 }, LastCall("SignIn"));
        Reply("OnSignIn", (byte)2, 1.5f);
        Run(4f);
        Assert.Equal("恭喜获得大幸运", TabTests.TextIn("panelPopUpDlg", "txtSignInLuckyLevel"));
        Assert.Equal("1.50与灵币已到账", TabTests.TextIn("panelPopUpDlg", "txtSignInLuckyCoin"));
        TabTests.ClickIn("panelPopUpDlg", "btnSignInClose");

        Assert.Null(Active("panelPopUpDlg"));
        Assert.Equal("与灵币  14.00", TabTests.TextIn("panelWuC", "txtCoin"));
        Assert.Equal("已签", TabTests.TextIn("panelWuC", "btnSignIn"));
        TabTests.ClickIn("panelWuC", "btnSignIn");
        Assert.Equal("明天再来叭~", TabTests.Tip());
        Assert.Single(server.calls, c => c.Key == "SignIn");
    }

    [Fact]
    public void WelcomeGiftOnTheFirstEntrySignsInOfTypeZero()
    {
        NAME_CARD card = TabTests.MainCard();
        card.timeLastSignIn = 0;
        LogInWith(card);
        Assert.Equal("快去找心仪的客服小哥哥下单叭~", TabTests.TextIn("panelPopUpDlg", "txtMeetGiftTips"));

        TabTests.ClickIn("panelPopUpDlg", "btnMeetGiftAccept");
        Assert.Equal(new object[] { (byte)0 }, LastCall("SignIn"));
        Reply("OnSignIn", (byte)1, 5f);
        Run(4f);

        Assert.Equal("恭喜获得小幸运", TabTests.TextIn("panelPopUpDlg", "txtSignInLuckyLevel"));
        Assert.Equal(5f, GlobalData.nameCard.coin);
        Assert.Equal(1u, GlobalData.nameCard.timeLastSignIn);
    }

    static NAME_CARD SpriteCard(byte iLevel = 2)
    {
        NAME_CARD card = TabTests.MainCard(iLevel);
        card.feeText = 10f;
        card.feeVoice = 20f;
        card.feeRTVoice = 30f;
        card.feeRTVideo = 40f;
        return card;
    }

    [Fact]
    public void SpriteMeSwitchesOrdersOnAndSetsServeFees()
    {
        OpenMe(SpriteCard());
        Assert.Equal("10、20", TabTests.TextIn("panelWuS", "txtFeePreview"));

        TabTests.ClickIn("panelWuS", "btnAcceptOrder");
        Assert.Equal(new object[] { (byte)1 }, LastCall("SwitchSpriteState"));
        Reply("OnSwitchSpriteState", (byte)1);
        Assert.Equal(1, GlobalData.nameCard.spriteState);

        TabTests.ClickIn("panelWuS", "btnSetServerFee");
        Assert.Equal("20", TabTests.TextIn("panelSetServerFee", "inputFieldFeeVoice"));
        Assert.Equal("0", TabTests.TextIn("panelSetServerFee", "inputFieldFeeRTVoice"));
        Type("inputFieldFeeText", string.Empty);
        TabTests.ClickIn("panelSetServerFee", "btnModify");
        Assert.Equal("还没有输入文字聊天费用哦~", TabTests.Tip());
        Type("inputFieldFeeText", "0.5");
        Assert.Equal("1", TabTests.TextIn("panelSetServerFee", "inputFieldFeeText"));
        Type("inputFieldFeeText", "12");
        Type("inputFieldFeeVoice", "25");
        TabTests.ClickIn("panelSetServerFee", "btnModify");

        Assert.Equal(new object[] { 12f, 25f, 30f, 40f }, LastCall("SetServeFee"));
        Assert.Null(Active("panelSetServerFee"));
        Reply("OnSetServeFee", 12f, 25f, 30f, 40f);
        Assert.Equal("12、25", TabTests.TextIn("panelWuS", "txtFeePreview"));
        Assert.Equal("设置成功~", TabTests.Tip());
    }

    [Fact]
    public void AcceptOrderSwitchAsksToPayADebtAndWaitsForTheCommentWhileServing()
    {
        NAME_CARD card = SpriteCard();
        card.cash = -5f;
        OpenMe(card);

        TabTests.ClickIn("panelWuS", "btnAcceptOrder");
        Assert.True(Shows("补齐现金欠款后才可以接单的哦~"));
        Assert.Null(server.LastCall("SwitchSpriteState"));
        Click("btnRight");
        Assert.NotNull(Active("panelCashIn"));

        GlobalData.nameCard.cash = 0f;
        GlobalData.nameCard.spriteState = 2;
        TabTests.ClickIn("panelWuS", "btnAcceptOrder");
        Assert.Equal(new object[] { (byte)0 }, LastCall("SwitchSpriteState"));
        Reply("OnSwitchSpriteState", (byte)0);
        Assert.Equal("请等候客户评价", TabTests.Tip());
        Assert.Equal(2, GlobalData.nameCard.spriteState);
    }

    [Fact]
    public void SpriteMeOpensTheAlbumAndItsOwnHomePage()
    {
        OpenMe(SpriteCard());
        Assert.Null(TabTests.In("panelWuS", "BTN_ILLEGAL"));

        TabTests.ClickIn("panelWuS", "btnAlbum");
        Assert.NotNull(LastCall("ReqAlbum"));
        Reply("OnReqAlbum", new ALBUM_ITEM_LIST());
        Assert.NotNull(Active("panelAlbum"));

        TabTests.ClickIn("panelWuS", "btnViewHomePage");
        Assert.Equal(new object[] { 1UL }, LastCall("SearchSomeOneByDBID"));
        Reply("OnSearchSomeOneSuccess", SpriteCard(), new STEP_ITEM_LIST(), new ALBUM_ITEM_LIST(), new SPRITE_COMMENT_LIST());
        Assert.Equal("点击上传照片", TabTests.TextIn("panelHomePage", "txtAlbumPreview"));
    }

    [Fact]
    public void TheBossHasTheAdminEntry()
    {
        NAME_CARD card = SpriteCard();
        card.userID = "1023457";
        OpenMe(card);

        TabTests.ClickIn("panelWuS", "BTN_ILLEGAL");

        Assert.Contains(StandIn.Objects(), go => go.activeInHierarchy && go.GetComponentsInChildren<CIllegalMgr>().Any());
    }
}
