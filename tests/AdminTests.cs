using System.Linq;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J35 admin back office: CIllegalMgr and its pages, reached by the boss from UIWuS.
public class AdminTests : AppTest
{
    /// <summary>
    /// OpenPage writes this into the logged-in card's userID; the tests rely on that card reaching
    /// BTN_ILLEGAL on the Wu tab.
    /// </summary>
    const string BOSS = "1023457";

    // The boss (a sprite) opens the admin panel from the Wu tab and picks a page from its drop-down
    // (it starts at page 0 with no page shown, so another page is picked first).
    void OpenPage(int iPage)
    {
        OpenWu(1, fill: c => c.userID = BOSS);
        Click("BTN_ILLEGAL");
        Dropdown dropDown = Active("ILLEGAL(Clone)").GetComponent<CIllegalMgr>().dropDownSelPage;
        // Setting 1 before iPage gives a real change even for page 0 (0 → 1 → 0). For iPage 1 the
        // second assignment leaves the value as it is, and page 1 is already showing from the
        // first.
        StandIn.Dispatch(() => dropDown.value = 1);
        StandIn.Dispatch(() => dropDown.value = iPage);
    }

    /// <summary>
    /// Fixed figures whose formatting the first test checks. Counts show their increase in
    /// brackets, so 5 and 1 read "5(1)". Money reads "99.5(9.5)". The sign-in coin gets two
    /// decimals, so 2.5 reads "2.50".
    /// </summary>
    static WATCH_DOG WatchDog()
    {
        return new WATCH_DOG { iOlUserCnt = 12, iSpriteCnt = 5, iSpriteCntAdd = 1, iOrderCnt = 30, iOrderCntAdd = 3, fMoney = 99.5f, fMoneyAdd = 9.5f, iAvatarPoolCnt = 40, fSignInCoinToday = 2.5f, iResetTime = 1700000000u };
    }

    [Fact]
    public void WatchDogRefreshesAndResetsAfterConfirming()
    {
        OpenPage(0);
        // Page 0 shows only the watch-dog container; the order container stays hidden.
        Assert.NotNull(Active("goEmptyWatchDog"));
        Assert.Null(Active("goEmptyOrder"));

        ClickIn("goEmptyWatchDog", "btnRefreshWatchDog");
        // The refresh request carries no arguments; the figures arrive only with the
        // OnCallWatchDog reply.
        Assert.Empty(LastCall("CallWatchDog"));
        Reply("OnCallWatchDog", WatchDog());
        Assert.Equal("12", TextIn("goEmptyWatchDog", "txtOlUserCnt"));
        Assert.Equal("5(1)", TextIn("goEmptyWatchDog", "txtSpriteCnt"));
        Assert.Equal("99.5(9.5)", TextIn("goEmptyWatchDog", "txtMoney"));
        Assert.Equal("2.50", TextIn("goEmptyWatchDog", "txtSignInCoinToday"));
        // Only the date prefix of the formatted reset time is compared, so the clock time, which
        // depends on the local time zone, is not checked.
        Assert.StartsWith("上次还原时间：  2023-11-1", TextIn("goEmptyWatchDog", "txtLastResetTime"));
        Assert.True(Shows("刷新成功"));

        // Backing out with btnLeft must send nothing. server.LastCall is read directly here
        // because the LastCall helper fails on null.
        ClickIn("goEmptyWatchDog", "btnResetWatchDog");
        Click("btnLeft");
        Assert.Null(server.LastCall("ResetWatchDog"));
        ClickIn("goEmptyWatchDog", "btnResetWatchDog");
        Assert.True(Shows("确定还原？"));
        Click("btnRight");
        Assert.NotNull(LastCall("ResetWatchDog"));
        Reply("OnResetWatchDog");
        Assert.True(Shows("还原成功"));
    }

    [Fact]
    public void OrderPageListsOrdersOrSaysThereAreNone()
    {
        OpenPage(1);
        ClickIn("goEmptyOrder", "btnRefresh");
        Assert.NotNull(LastCall("ReqIllegalOrderList"));
        // An empty list builds no order items and shows the no-order notice instead.
        Reply("OnReqIllegalOrderList", new ILLEGALORDERMGR_ITEM_LIST());
        Assert.True(Shows("当前无订单"));

        ILLEGALORDERMGR_ITEM order = new ILLEGALORDERMGR_ITEM { orderKey = "1&2", orderTime = 1700000000u, orderState = 2, clientCoin = 12.5f, serverNickname = "灵灵", serverTel = "13900139000" };
        Reply("OnReqIllegalOrderList", new ILLEGALORDERMGR_ITEM_LIST { order });
        // The order item is built in a later frame, so frames run before its texts are read.
        Run(0.1f);
        // The key is shown with spaces around the ampersand ("1&2" becomes "1 & 2"), and state 2
        // reads 正在进行.
        Assert.Equal("订单Key：1 & 2", TextIn("goEmptyOrder", "txtOrderKey"));
        Assert.Equal("正在进行", TextIn("goEmptyOrder", "txtOrderState"));
        Assert.Equal("12.50", TextIn("goEmptyOrder", "txtCoin"));
        // The field joins nickname and phone with "--"; selecting it through its EventTrigger
        // leaves only the phone number.
        Assert.Equal("灵灵--13900139000", TextIn("goEmptyOrder", "inputFieldNameAndTel"));
        StandIn.Fire(In("goEmptyOrder", "inputFieldNameAndTel"), UnityEngine.EventSystems.EventTriggerType.Select);
        Assert.Equal("13900139000", TextIn("goEmptyOrder", "inputFieldNameAndTel"));
    }

    [Fact]
    public void MonitorReadsAUserAndWritesALevel()
    {
        OpenPage(2);
        ClickIn("goEmptyMonitor", "btnModLevel");
        Assert.True(Shows("请先读取数据"));
        Type("inputFieldID", "1123456");
        Click("btnReadData");
        // This ID is rejected on the client, and no MonitorReadData goes out.
        Assert.True(Shows("与灵ID不合法"));
        Assert.Null(server.LastCall("MonitorReadData"));
        Type("inputFieldID", "1023456");
        Click("btnReadData");
        Assert.Equal(new object[] { (byte)0, "1023456" }, LastCall("MonitorReadData"));

        NAME_CARD card = Me(1);
        card.dbID = 7;
        card.userID = "1023456";
        card.spriteState = 1;
        // The reply is the user's card followed by a phone and a password. dbID 7 is the value the
        // level write sends back later.
        Reply("OnMonitorReadData", card, "13800138000", "pwd12345");
        Assert.Equal("小灵", TextIn("goEmptyMonitor", "txtNickname"));
        Assert.Equal("DBID：7", TextIn("goEmptyMonitor", "txtDBID"));
        // The login account is shown as the phone number split 3-4-4 with dashes.
        Assert.Equal("帐号：138-0013-8000", TextIn("goEmptyMonitor", "inputFieldLoginAct"));
        Type("inputFieldLevel", "9");
        Click("btnModLevel");
        Assert.True(Shows("目标等级无效"));
        Type("inputFieldLevel", "3");
        Click("btnModLevel");
        // The write sends the dbID read earlier as a ulong, a byte 1, and the new level as text
        // rather than as a number.
        Assert.Equal(new object[] { 7UL, (byte)1, "3" }, LastCall("MonitorWriteData"));
        Reply("OnMonitorWriteData", (byte)1);
        Assert.True(Shows("修改成功"));
    }

    [Fact]
    public void CashOutListKeepsTheAccountAndRemovesADoneItem()
    {
        OpenPage(3);
        ClickIn("goEmptyCashOut", "btnRefresh");
        Assert.NotNull(LastCall("ReqIllegalList"));
        Reply("OnReqIllegalList", new ILLEGAL_ITEM_LIST
        {
            new ILLEGAL_ITEM { dbID = 21, realName = "张三", alipayAccount = "zs@example.com", applyCashCount = 100f, applyCashTime = 1700000000u, tel = "13800138000" },
            new ILLEGAL_ITEM { dbID = 22, realName = "李四", alipayAccount = "ls@example.com", applyCashCount = 50f, applyCashTime = 1700000000u, tel = "13900139000" },
        });
        Assert.True(Shows("刷新成功"));
        // Typing into the payment-account field leaves it unchanged; it still shows the first
        // item's account.
        Type("inputFieldAlipay", "typo");
        Assert.Equal("zs@example.com", TextIn("goEmptyCashOut", "inputFieldAlipay"));

        Click("btnDone");
        // The confirmation shows the first item's real name and its amount, with 100f written as
        // ￥100 without decimals.
        Assert.True(Shows("张三：￥100"));
        Click("btnRight");
        // Only the dbID is sent, as a ulong. The item leaves the list only when
        // OnDelFromIllegalList echoes that dbID, after which the second item's name comes first.
        Assert.Equal(new object[] { 21UL }, LastCall("DelFromIllegalList"));
        Reply("OnDelFromIllegalList", 21UL);
        Assert.True(Shows("操作成功"));
        Assert.Equal("李四", TextIn("goEmptyCashOut", "txtRealName"));
    }

    [Fact]
    public void AvatarPoolUploadsThePickedPicture()
    {
        OpenPage(4);
        ClickIn("goEmptyAvatarPool", "btnUploadAvatar");
        Assert.True(Shows("没有选择头像"));
        // NativeGallery.NextPickedFile is the path the picker returns on the next btnSelAvatar.
        NativeGallery.NextPickedFile = NewFile("pool.png");
        ClickIn("goEmptyAvatarPool", "btnSelAvatar");
        ClickIn("goEmptyAvatarPool", "btnUploadAvatar");
        Run(0.3f);

        Assert.StartsWith("file://", (string)LastCall("AddAvatarToPool")[0]);
        // The reply's ushort becomes the pool count in txtCurAvatarCnt, and the upload button gets
        // its label back.
        Reply("OnAddAvatarToPool", (ushort)41);
        Assert.Equal("41", TextIn("goEmptyAvatarPool", "txtCurAvatarCnt"));
        Assert.Equal("补  充", TextIn("goEmptyAvatarPool", "btnUploadAvatar"));
    }

    [Fact]
    public void AvatarPoolUploadThatFailsGivesTheButtonBack()
    {
        OpenPage(4);
        NativeGallery.NextPickedFile = NewFile("pool.png");
        ClickIn("goEmptyAvatarPool", "btnSelAvatar");
        // GlobalData.avatarFilePath holds the picked file's path, so deleting that file makes the
        // following upload fail.
        string sPicked = GlobalData.avatarFilePath;
        System.IO.File.Delete(sPicked);
        ClickIn("goEmptyAvatarPool", "btnUploadAvatar");
        Run(0.3f);

        // After the failure the button shows its label again, and once the file is rewritten a
        // retry reaches the server.
        Assert.Equal("补  充", TextIn("goEmptyAvatarPool", "btnUploadAvatar"));
        System.IO.File.WriteAllBytes(sPicked, new byte[3]);
        ClickIn("goEmptyAvatarPool", "btnUploadAvatar");
        Run(0.3f);
        Assert.NotNull(LastCall("AddAvatarToPool"));
    }

    [Fact]
    public void NoticeIsPublishedAndClearedAfterConfirming()
    {
        OpenPage(5);
        Click("btnSetNotice");
        Assert.True(Shows("请输入公告内容"));
        Type("inputFieldNotice", "今晚维护");
        Click("btnSetNotice");
        // Publishing waits for btnRight on the confirmation, and the notice text is the only
        // argument.
        Click("btnRight");
        Assert.Equal(new object[] { "今晚维护" }, LastCall("SetPelveVexNotice"));
        Reply("OnSetPelveVexNotice");
        Assert.True(Shows("公告修改成功"));

        // Clearing also asks for confirmation, then sends an empty string through the same
        // SetPelveVexNotice call.
        Click("btnClearNotice");
        Click("btnRight");
        Assert.Equal(new object[] { string.Empty }, LastCall("SetPelveVexNotice"));
    }

    [Fact]
    public void SpriteListShowsOrHidesASprite()
    {
        OpenPage(6);
        Type("inputFieldUserID", "1123456");
        Click("btnShowOrHide");
        Assert.True(Shows("与灵ID不合法"));
        Assert.Null(server.LastCall("ShowOrHideSprite"));
        Type("inputFieldUserID", "1023456");
        Click("btnShowOrHide");

        Assert.Equal(new object[] { "1023456" }, LastCall("ShowOrHideSprite"));
        Reply("OnShowOrHideSprite", (byte)1);
        Assert.True(Shows("已加入"));
    }

    [Fact]
    public void CommentPageBrushesACommentForASprite()
    {
        OpenPage(7);
        Type("inputFieldUserID", "1123456");
        Type("inputFieldNickname", "小明");
        Type("inputFieldTime", "1700000000");
        Type("inputFieldContent", "声音好听");
        Click("btnBrushComment");
        Assert.True(Shows("与灵ID不合法"));
        Assert.Null(server.LastCall("BrushCommentForSprite"));
        Type("inputFieldUserID", "1023456");
        Click("btnBrushComment");

        // All four fields are sent as text in form order, the time included.
        Assert.Equal(new object[] { "1023456", "小明", "1700000000", "声音好听" }, LastCall("BrushCommentForSprite"));
        Reply("OnBrushCommentForSprite", (byte)1);
        Assert.True(Shows("添加成功"));
    }

    [Fact]
    public void ApplyFeesAreReadAndWritten()
    {
        OpenPage(8);
        Click("btnGetApplyFee");
        // This page asks for the fees with a byte 2, where the apply scene sends 0.
        Assert.Equal(new object[] { (byte)2 }, LastCall("GetApplyFee"));
        Reply("OnGetApplyFee", new APPLY_FEE_LIST { 0f, 30f, 60f, 90f, 0f, 0f, 0f, 10f, 20f, 30f, 40f, 0f, 0f, 0f });
        // The 14 fees fill the fields by position. Registration fees start at index 0, so LV2
        // shows index 1 (30). Level-up fees start at index 7, so LevelUpLV1 shows 10.
        Assert.Equal("30", TextOf("inputFieldRegisterLV2"));
        Assert.Equal("10", TextOf("inputFieldLevelUpLV1"));
        Type("inputFieldLevelUpLV1", "0");
        Click("btnSetApplyFee");
        // A zero level-up fee is refused as bad data and nothing is sent.
        Assert.True(Shows("数据有误，请检查！"));
        Assert.Null(server.LastCall("SetApplyFee"));
        Type("inputFieldLevelUpLV1", "15");
        Click("btnSetApplyFee");

        // The saved list is the loaded one with only index 7 changed from 10 to 15, sent as one
        // APPLY_FEE_LIST argument.
        Assert.Equal(new[] { 0f, 30f, 60f, 90f, 0f, 0f, 0f, 15f, 20f, 30f, 40f, 0f, 0f, 0f }, ((APPLY_FEE_LIST)LastCall("SetApplyFee")[0]).ToArray());
        Reply("OnSetApplyFee");
        Assert.True(Shows("修改成功"));
    }
}
