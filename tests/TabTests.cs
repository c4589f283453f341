/*
 * Exercises the main tabs and the lists behind them: the sprite list with its paging and
 * pull-to-refresh, the message list, the Jin footstep feed, and publishing a footstep. Server
 * replies are fed in with Reply, and outgoing requests are read back with LastCall and Count, so
 * each test checks which request the UI sends after a tap or drag. Sprites and Step build reply
 * data. DragLingTo moves the list content as a finger would and then fires the scroll handler.
 * LingRows reads back the nicknames of the active rows, so paging can be checked by order.
 */
using System.Linq;
using System.Reflection;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J11 tabs, J12 sprite list, J20 messages, J21 Jin feed and footsteps.
public class TabTests : AppTest
{
    /// <summary>
    /// Builds rows whose dbID is 100 plus the index and whose nickname ends in the index, so
    /// Sprites(20, 20) gives dbIDs 120 to 139 and names ending 20 to 39; these names let Shows and
    /// LingRows tell which batch is on screen.
    /// </summary>
    static SPRITE_LIST Sprites(int iFrom, int iCount)
    {
        SPRITE_LIST list = new SPRITE_LIST();
        for (int i = iFrom; i < iFrom + iCount; i++)
        {
            list.Add(new SPRITE_ITEM { dbID = (ulong)(100 + i), nickname = "灵" + i, birthday = "2000.1.1", spriteLevel = 2, spriteState = 1, averageScore = 90f });
        }
        return list;
    }

    // The user drags the sprite list to y; the layout sizes the content by its rows.
    void DragLingTo(float fY)
    {
        UILing ling = Host.Active("panelLing").GetComponent<UILing>();
        RectTransform rect = ling.transContent.GetComponent<RectTransform>();
        // The content height is set to the row count times 237 so the scroll logic sees a
        // realistic size; for example, 40 rows give 9480.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, ling.transContent.Cast<Transform>().Count() * 237f);
        rect.localPosition = new Vector3(0f, fY, 0f);
        // Invoking onValueChanged by hand makes the list react to the position just set, since no
        // real scroll takes place.
        StandIn.Dispatch(() => ling.scrollViewLing.onValueChanged.Invoke(new Vector2(0f, 0f)));
    }

    void LoadTwoBatches()
    {
        // The leading number grows with the rows sent so far, 20 and then 40.
        Reply("OnReqSpriteList", 20, Sprites(0, 20));
        Reply("OnReqSpriteList", 40, Sprites(20, 20));
        Run(0.1f);
    }

    [Fact]
    public void TabsShowTheirPanelsAndIgnoreTapsWhileJinLoads()
    {
        LogInWith(Me());

        Click("btnWu");
        Assert.NotNull(Active("panelWuC"));
        Assert.Null(Active("panelWuS"));
        Click("btnXi");
        Assert.NotNull(Active("panelXi"));
        Assert.Null(Active("panelWuC"));
        Click("btnJin");
        Run(0.1f);
        Assert.NotNull(Active("panelJinLoading"));
        // While Jin's loading panel is up, this tap on Wu leaves Jin showing and does not open Wu.
        Click("btnWu");
        Assert.NotNull(Active("panelJin"));
        Assert.Null(Active("panelWuC"));
    }

    [Fact]
    public void WuTabOfASpriteShowsTheSpritePanel()
    {
        LogInWith(Me(1));

        Click("btnWu");

        Assert.NotNull(Active("panelWuS"));
        Assert.Null(Active("panelWuC"));
        Click("btnLing");
        Assert.Null(Active("panelWuS"));
    }

    [Fact]
    public void SpriteListLoadsTwoBatchesAndOpensAHomePage()
    {
        LogInWith(Me());
        // Login already requests the list with -1, and opening the Ling tab must not send a second
        // request.
        Assert.Equal(new object[] { -1 }, LastCall("ReqSpriteList"));
        Click("btnLing");
        Assert.Equal(1, Count("ReqSpriteList"));

        LoadTwoBatches();
        // Once both batches are in, the latest request carries 20.
        Assert.Equal(new object[] { 20 }, LastCall("ReqSpriteList"));
        Assert.True(Shows("灵39"));
        ClickIn("panelLing", "btnViewHomePage");

        // The first row's home page is requested by its dbID, 100.
        Assert.Equal(new object[] { 100UL }, LastCall("ReqSpriteHomePage"));
        Reply("OnReqSpriteHomePage", Sprite(), new STEP_ITEM_LIST(), new ALBUM_ITEM_LIST(), new SPRITE_COMMENT_LIST());
        Assert.Equal("ID: 20001", TextIn("panelHomePage", "txtUserID"));
    }

    [Fact]
    public void PullingTheListLoadsMoreAtTheEndAndRefreshesAtTheTop()
    {
        LogInWith(Me());
        LoadTwoBatches();

        // Dragging the content to -150, past its top, must request a fresh list with -1.
        DragLingTo(-150f);
        Assert.Equal(new object[] { -1 }, LastCall("ReqSpriteList"));
        LoadTwoBatches();

        // The target works out to 9480 - 1334 + 175 + 30 = 8351. Against 9480 of content this sits
        // near the bottom and must ask for the next page with 40.
        DragLingTo(40 * 237f - 1334f + 175f + 30f);
        Assert.Equal(new object[] { 40 }, LastCall("ReqSpriteList"));
        Reply("OnReqSpriteList", 60, Sprites(40, 20));
        Assert.True(Shows("灵59"));
        // After a third batch the content still holds 40 row objects, so the list keeps a fixed
        // set of rows rather than adding one per sprite.
        Assert.Equal(40, Host.Active("panelLing").GetComponent<UILing>().transContent.Cast<Transform>().Count());
    }

    [Fact]
    public void AShortListStopsPullingOnlyUntilTheNextRefresh()
    {
        LogInWith(Me());
        // A batch of 5 followed by an empty one ends the list. The later refresh and two full
        // batches must lift that, because pulling at the bottom then asks for 40 again.
        Reply("OnReqSpriteList", 5, Sprites(0, 5));
        Reply("OnReqSpriteList", 5, new SPRITE_LIST());
        Click("btnLing");
        LoadTwoBatches();

        DragLingTo(40 * 237f - 1334f + 175f + 30f);

        Assert.Equal(new object[] { 40 }, LastCall("ReqSpriteList"));
    }

    // The nicknames of the rows shown, top to bottom.
    static string[] LingRows()
    {
        UILing ling = Host.Active("panelLing").GetComponent<UILing>();
        return ling.transContent.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<LingItemCtl>().txtNickname.text).ToArray();
    }

    static string[] Names(int iFrom, int iCount)
    {
        return Enumerable.Range(iFrom, iCount).Select(i => "灵" + i).ToArray();
    }

    [Fact]
    public void AShortLastBatchShowsItsRowsInOrderAndTheListPagesBackAndForth()
    {
        LogInWith(Me());
        LoadTwoBatches();
        DragLingTo(40 * 237f - 1334f + 175f + 30f);

        Reply("OnReqSpriteList", 45, Sprites(40, 5));
        // With 45 loaded, the rows read 20 to 44 in order, so the short batch follows straight on
        // from the 20 rows kept from the second batch.
        Assert.Equal(Names(20, 25), LingRows());

        // Dragging near the top pages back to rows 0 to 39. Dragging to the bottom again shows 20
        // to 44, and the latest request is still the one with 40.
        DragLingTo(-30f);
        Run(0.5f);
        Assert.Equal(Names(0, 40), LingRows());
        DragLingTo(40 * 237f - 1334f + 175f + 30f);
        Run(0.5f);
        Assert.Equal(Names(20, 25), LingRows());
        Assert.Equal(new object[] { 40 }, LastCall("ReqSpriteList"));
    }

    [Fact]
    public void AnEmptyListRefreshesWhenPulledDown()
    {
        LogInWith(Me());
        // Two empty replies leave the list with no rows, yet pulling down must still refresh.
        Reply("OnReqSpriteList", 0, new SPRITE_LIST());
        Reply("OnReqSpriteList", 0, new SPRITE_LIST());

        DragLingTo(-150f);

        Assert.Equal(new object[] { -1 }, LastCall("ReqSpriteList"));
    }

    // The finger pulls the list down past the refresh line, holds still, then lets go.
    [Fact]
    public void AListHeldStillBeforeLettingGoRefreshes()
    {
        LogInWith(Me());
        LoadTwoBatches();
        GameObject goList = Active("ScrollView");
        // The pointer moves 300 down between BeginDrag and Drag. The 50 ms sleep holds it still
        // before EndDrag, and the refresh must fire anyway.
        Input.mousePosition = new Vector3(0f, 0f, 0f);
        StandIn.Fire(goList, UnityEngine.EventSystems.EventTriggerType.BeginDrag);
        Input.mousePosition = new Vector3(0f, -300f, 0f);
        StandIn.Fire(goList, UnityEngine.EventSystems.EventTriggerType.Drag);
        System.Threading.Thread.Sleep(50);
        StandIn.Fire(goList, UnityEngine.EventSystems.EventTriggerType.EndDrag);

        Run(0.5f);

        Assert.Equal(new object[] { -1 }, LastCall("ReqSpriteList"));
    }

    [Fact]
    public void MessagesListMetSpritesAndOpenTheirHomePage()
    {
        LogInWith(Me());
        Click("btnXi");
        Assert.NotNull(LastCall("ReqMsgList"));

        MESSAGE_ITEM_LIST list = new MESSAGE_ITEM_LIST();
        // The first entry has spriteLevel 0 and the second has level 3; the tests below treat them
        // as without and with a home page.
        list.Add(new MESSAGE_ITEM { dbID = 7, nickname = "小客", meetTime = 1700000000u, totalChatMinute = 30, spriteLevel = 0 });
        list.Add(new MESSAGE_ITEM { dbID = 8, nickname = "小灵", meetTime = 1700000000u, totalChatMinute = 60, spriteLevel = 3 });
        Reply("OnReqMsgList", list);
        Run(0.1f);
        // The row buttons are found by name; the next assertion shows that the entry added last
        // comes first.
        GameObject[] items = Host.Active("panelXi").GetComponentsInChildren<Transform>().Select(t => t.gameObject).Where(go => go.name == "btnViewHomePage").ToArray();
        Assert.Equal("小灵", items[0].transform.parent.GetComponentsInChildren<Text>().First(t => t.name == "txtNickname").text);

        // Tapping the level-0 entry shows a tip and sends no search.
        StandIn.Click(items[1]);
        Assert.Equal("Ta还没有自己的主页哦~", Tip());
        Assert.Null(server.LastCall("SearchSomeOneByDBID"));
        StandIn.Click(items[0]);
        Assert.Equal(new object[] { 8UL }, LastCall("SearchSomeOneByDBID"));
        Assert.NotNull(Active("panelHomePage"));
        NAME_CARD card = Me(3);
        card.userID = "20008";
        Reply("OnSearchSomeOneSuccess", card, new STEP_ITEM_LIST(), new ALBUM_ITEM_LIST(), new SPRITE_COMMENT_LIST());
        Assert.Equal("ID: 20008", TextIn("panelHomePage", "txtUserID"));
    }

    [Fact]
    public void NoMessagesShowTheEmptyNote()
    {
        LogInWith(Me());
        Click("btnXi");

        Reply("OnReqMsgList", new MESSAGE_ITEM_LIST());

        Assert.NotNull(Active("goNoneItem"));
    }

    [Fact]
    public void AHomePageOfAResetAccountClosesWithANote()
    {
        LogInWith(Me());
        Click("btnXi");
        MESSAGE_ITEM_LIST list = new MESSAGE_ITEM_LIST();
        list.Add(new MESSAGE_ITEM { dbID = 8, nickname = "小灵", meetTime = 1700000000u, totalChatMinute = 60, spriteLevel = 3 });
        Reply("OnReqMsgList", list);
        Run(0.1f);
        ClickIn("panelXi", "btnViewHomePage");

        // A failed search closes the home page that opened on the tap, after a short wait, and
        // leaves a tip.
        Reply("OnSearchSomeOneFailed");
        Run(0.6f);

        Assert.Null(Active("panelHomePage"));
        Assert.Equal("帐号已重置", Tip());
    }

    // A footstep with a one-second voice stored in the NIM cloud.
    static STEP_ITEM Step(ulong dbID, string sNickname, string sContent, uint iTime)
    {
        // The voice file is created locally, and its file URI is used as voiceUrl so the feed can
        // fetch it from disk.
        string sPath = NewFile("step" + dbID + ".aac", 2000);
        return new STEP_ITEM { dbID = dbID, nickname = sNickname, birthday = "2000.1.1", spriteLevel = 2, content = sContent, time = iTime, voiceUrl = new System.Uri(sPath).AbsoluteUri };
    }

    [Fact]
    public void JinFeedPlaysStepsInTurnAndOpensTheirHomePage()
    {
        LogInWith(Me());
        Click("btnJin");
        Run(0.1f);
        Assert.Equal(new object[] { (ushort)0 }, LastCall("GetFootSteps"));
        // With this login the Jin panel has no leave-step button.
        Assert.Null(In("panelJin", "btnStayStep"));

        STEP_ITEM_LIST steps = new STEP_ITEM_LIST();
        steps.Add(Step(31, "新灵", "新的脚印", 1700000200u));
        steps.Add(Step(32, "旧灵", "旧的脚印", 1700000100u));
        Reply("OnGetFootSteps", steps);
        // The step with the earlier time is shown first, even though it came second in the reply.
        Assert.Equal("旧的脚印", TextIn("panelJin", "txtContent"));
        // Next is refused at first; once 0.2 s have passed and the loading panel is gone, it
        // works.
        Assert.False(StandIn.Click(In("panelJin", "btnNext")));
        Run(0.2f);
        Assert.Null(Active("panelJinLoading"));
        ClickIn("panelJin", "btnNext");
        Run(0.1f);
        Assert.Equal("新灵", TextIn("panelJin", "txtNickname"));

        ClickIn("panelJin", "btnViewHomePage");
        Assert.Equal(new object[] { 31UL }, LastCall("SearchSomeOneByDBID"));
        Reply("OnSearchSomeOneSuccess", Me(2), new STEP_ITEM_LIST(), new ALBUM_ITEM_LIST(), new SPRITE_COMMENT_LIST());
        // Opening a home page hides Jin, and Back on the home page brings Jin back.
        Assert.Null(Active("panelJin"));
        ClickIn("panelHomePage", "btnBack");
        Assert.NotNull(Active("panelJin"));
    }

    // A voice that can't be fetched still lets Next on; Next with no step left shows the one that comes.
    [Fact]
    public void JinNextGoesOnPastAFailedVoiceAndWaitsForTheNextStep()
    {
        LogInWith(Me());
        Click("btnJin");
        Run(0.1f);
        STEP_ITEM lost = Step(33, "旧灵", "无声的脚印", 1700000100u);
        // voiceUrl points at a temp-folder file that is never created, so fetching the voice
        // fails.
        lost.voiceUrl = new System.Uri(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-step.aac")).AbsoluteUri;
        Reply("OnGetFootSteps", new STEP_ITEM_LIST { lost });
        Run(0.2f);
        Assert.Equal("无声的脚印", TextIn("panelJin", "txtContent"));

        // Next is tapped with no step left; the step that arrives afterwards is shown without
        // another tap.
        ClickIn("panelJin", "btnNext");
        Reply("OnGetFootSteps", new STEP_ITEM_LIST { Step(34, "新灵", "新的脚印", 1700000200u) });
        Run(0.2f);
        Assert.Equal("新的脚印", TextIn("panelJin", "txtContent"));
        Assert.True(StandIn.Click(In("panelJin", "btnNext")));
    }

    [Fact]
    public void AnEmptyFeedShowsTheEasterEgg()
    {
        LogInWith(Me());
        Click("btnJin");
        Run(0.1f);

        Reply("OnGetFootSteps", new STEP_ITEM_LIST());

        Assert.Null(Active("panelJinLoading"));
        Assert.Equal("嘻嘻，你发现了一个彩蛋~", Tip());
    }

    [Fact]
    public void ASpriteLeavesAFootStepWithTextAndVoice()
    {
        NAME_CARD card = Me(2);
        LogInWith(card);
        Click("btnJin");
        Run(0.1f);
        ClickIn("panelJin", "btnStayStep");
        Assert.NotNull(Active("panelStayStep"));

        // Publishing needs both text and a voice, and each of the two missing cases shows its own
        // tip.
        ClickIn("panelStayStep", "btnPublish");
        Assert.Equal("优雅的文字与动听的声音更般配哦~", Tip());
        Type("inputFieldContent", "路过留念");
        ClickIn("panelStayStep", "btnPublish");
        Assert.Equal("动听的声音与优雅的文字更般配哦~", Tip());
        GameObject btnRecord = In("panelStayStep", "btnRecord");
        StandIn.Fire(btnRecord, UnityEngine.EventSystems.EventTriggerType.PointerDown);
        // A recording held for 0.5 s is rejected as under a second; one held for 1.5 s is kept and
        // brings up a play button.
        Run(0.5f);
        StandIn.Fire(btnRecord, UnityEngine.EventSystems.EventTriggerType.PointerUp);
        Run(0.1f);
        Assert.Equal("录音时长不能少于1秒", Tip());
        StandIn.Fire(btnRecord, UnityEngine.EventSystems.EventTriggerType.PointerDown);
        Run(1.5f);
        Assert.StartsWith("正在录制", TextIn("panelStayStep", "imgRecording"));
        StandIn.Fire(btnRecord, UnityEngine.EventSystems.EventTriggerType.PointerUp);
        Run(0.1f);
        Assert.NotNull(In("panelStayStep", "btnPlay"));

        ClickIn("panelStayStep", "btnPublish");
        Run(0.1f);

        object[] args = LastCall("AddOneFootStep");
        Assert.Equal("路过留念", args[0]);
        Assert.StartsWith("file://", (string)args[1]);
        Assert.Null(Active("panelStayStep"));
        Assert.Equal("发布成功~", Tip());
    }

    [Fact]
    public void AFootStepWhoseVoiceFailsToUploadCanBePublishedAgain()
    {
        LogInWith(Me(2));
        Click("btnJin");
        Run(0.1f);
        ClickIn("panelJin", "btnStayStep");
        Type("inputFieldContent", "路过留念");
        GameObject btnRecord = In("panelStayStep", "btnRecord");
        StandIn.Fire(btnRecord, UnityEngine.EventSystems.EventTriggerType.PointerDown);
        Run(1.5f);
        StandIn.Fire(btnRecord, UnityEngine.EventSystems.EventTriggerType.PointerUp);
        Run(0.1f);
        UIStayStep stayStep = Active("panelStayStep").GetComponent<UIStayStep>();
        // The private sFilePath field is read by reflection to find the recording. Deleting the
        // file makes the upload fail, and its bytes are kept so the file can be written back
        // afterwards.
        string sVoice = (string)typeof(UIStayStep).GetField("sFilePath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(stayStep);
        byte[] voice = System.IO.File.ReadAllBytes(sVoice);
        System.IO.File.Delete(sVoice);

        ClickIn("panelStayStep", "btnPublish");
        Run(0.1f);
        // After the failure the publish button is back on its idle label, so publishing again once
        // the file is restored sends AddOneFootStep.
        Assert.Equal("发布", TextIn("panelStayStep", "btnPublish"));
        System.IO.File.WriteAllBytes(sVoice, voice);
        ClickIn("panelStayStep", "btnPublish");
        Run(0.1f);
        Assert.Equal("路过留念", LastCall("AddOneFootStep")[0]);
    }
}
