/*
 * Tests the sprite home page. OpenPage logs in, builds an album and a comment list of the given
 * sizes, and opens the page for a card from Page, whose spriteLevel decides the fees and call
 * buttons shown. The tests read texts inside panelHomePage and open its footsteps, album and menu.
 * They also check the one-time notice panel: its dismissal is saved in GlobalPrefs, so a later
 * visit skips it.
 */
using KBEngine;
using UnityEngine;
using Xunit;

// J13 home page: card, fees by level, footsteps, album, comments, one-time notices, report, chat mode.
public class HomePageTests : AppTest
{
    // Opens the sprite's home page from the list with that many photos and comments.
    void OpenPage(NAME_CARD page, STEP_ITEM_LIST steps, int iPhotos, int iComments)
    {
        LogInWith(Me());
        ALBUM_ITEM_LIST album = new ALBUM_ITEM_LIST();
        for (int i = 0; i < iPhotos; i++)
        {
            // Each photo gets a distinct URL built from its index.
            album.Add(new ALBUM_ITEM { url = "https://photo/" + i });
        }
        SPRITE_COMMENT_LIST comments = new SPRITE_COMMENT_LIST();
        for (int i = 0; i < iComments; i++)
        {
            comments.Add(new SPRITE_COMMENT { nickname = "客" + i, content = "好评" + i, date = 1700000000u });
        }
        OpenHomePage(page, steps, album, comments);
    }

    static NAME_CARD Page(byte iLevel)
    {
        NAME_CARD page = Sprite();
        page.spriteLevel = iLevel;
        // 3 served out of 4 orders gives the 75% connection rate shown.
        page.totalServeCount = 3;
        page.totalOrderCount = 4;
        return page;
    }

    [Fact]
    public void HomePageShowsTheCardFeesByLevelFootStepsAlbumAndComments()
    {
        STEP_ITEM_LIST steps = new STEP_ITEM_LIST();
        steps.Add(new STEP_ITEM { content = "早的脚印", birthday = "2000.1.1" });
        steps.Add(new STEP_ITEM { content = "最近的脚印", birthday = "2000.1.1" });

        OpenPage(Page(2), steps, 3, 2);

        Assert.Equal("ID: 20001", TextIn("panelHomePage", "txtUserID"));
        // Level 2 shows text and voice fees, while the real-time voice fee shows -- and its button
        // is absent.
        Assert.Equal("5与灵币/半小时", TextIn("panelHomePage", "txtFeeText"));
        Assert.Equal("10与灵币/半小时", TextIn("panelHomePage", "txtFeeVoice"));
        Assert.Equal("--", TextIn("panelHomePage", "txtFeeRTVoice"));
        Assert.Equal("接单数: 3         接通率: 75%", TextIn("panelHomePage", "txtOrder"));
        // The last entry of the steps list is shown as the latest footstep.
        Assert.Equal("最近的脚印", TextIn("panelHomePage", "txtLastFootStep"));
        Assert.Equal("3张照片", TextIn("panelHomePage", "txtAlbumPreview"));
        Assert.Equal("对Ta的评价(2)", TextIn("panelHomePage", "txtTotalComment"));
        // One comment item per SPRITE_COMMENT given.
        Assert.Equal(2, Host.Active("panelHomePage").GetComponentsInChildren<CommentItemCtl>().Length);
        Assert.NotNull(In("panelHomePage", "btnVoice"));
        Assert.Null(In("panelHomePage", "btnRTVoice"));

        ClickIn("panelHomePage", "btnViewAllFootStep");
        Assert.NotNull(Active("panelFootStepList"));
    }

    [Fact]
    public void PromiseNoticeCountsDownAndStaysAwayOnceDismissedForGood()
    {
        OpenPage(Page(1), new STEP_ITEM_LIST(), 0, 0);
        Assert.NotNull(Active("panelShowOnce"));
        // The notice's button is hidden at first and can be pressed once the 3.1 s have passed.
        Assert.Null(In("panelShowOnce", "btnIKnow"));
        Run(3.1f);

        Click("tgDontShow");
        ClickIn("panelShowOnce", "btnIKnow");
        Assert.Null(Active("panelShowOnce"));
        // With the toggle on, dismissing makes IsShowOnceTips false for 2 and 10001, so reopening
        // the page from panelLing skips the notice.
        Assert.False(GlobalPrefs.IsShowOnceTips(2, "10001"));
        ClickIn("panelHomePage", "btnBack");
        ClickIn("panelLing", "btnViewHomePage");
        Assert.Null(Active("panelShowOnce"));
    }

    [Fact]
    public void EmptyFootStepsAndPrivateAlbumGiveTips()
    {
        OpenPage(Page(1), new STEP_ITEM_LIST(), 0, 0);

        // An empty footstep list and an empty album give fixed texts, and their buttons show tips
        // instead of opening panels.
        Assert.Equal("这是一个小心翼翼的精灵，没有留下任何足迹哦~", TextIn("panelHomePage", "txtLastFootStep"));
        Assert.Equal("已设为私密", TextIn("panelHomePage", "txtAlbumPreview"));
        ClickIn("panelHomePage", "btnViewAllFootStep");
        Assert.Equal("Ta没有留下任何足迹~", Tip());
        ClickIn("panelHomePage", "btnAlbum");
        Assert.Equal("你没有查看权限哦~", Tip());
        Assert.Null(Active("panelAlbum"));
    }

    [Fact]
    public void ReportFromTheMenuShowsItsToast()
    {
        OpenPage(Page(1), new STEP_ITEM_LIST(), 0, 0);

        ClickIn("panelHomePage", "btnThreeDot");
        Run(0.3f);
        // The menu's btn2 reports here, while in the chat scene it switches skin.
        Assert.Equal("举报", TextIn("panelHomePage", "btn2"));
        ClickIn("panelHomePage", "btn2");

        Assert.Equal("举报成功，已提交管理员审核！", Tip());
    }

    // The chooser hides the page's list through transContent.parent.parent, the list's scroll view in the
    // scene; the flat placeholder scene has the main root there, so only the panels' own states are checked.
    [Fact]
    public void ChatModeButtonsOpenTheChooserAndVideoWarnsOfTheCamera()
    {
        OpenPage(Page(4), new STEP_ITEM_LIST(), 0, 0);
        // Four seconds pass the notice's countdown so its button can be pressed.
        Run(4f);
        ClickIn("panelShowOnce", "btnIKnow");

        ClickIn("panelHomePage", "btnRTVideo");

        GameObject chooser = Host.Active("panelChooseChatMode", true);
        Assert.True(chooser.activeSelf);
        // The chooser names video calls, the page's back button is hidden while it is open, and
        // the notice shows its camera warning.
        Assert.Equal("视频通话", chooser.GetComponent<UIChooseChatMode>().txtTitle.text);
        Assert.False(Host.Active("panelHomePage", true).GetComponent<UIHomePage>().btnBack.gameObject.activeSelf);
        Assert.True(Host.Active("panelShowOnce", true).GetComponent<UIShowOnce>().goCloseCamera.activeSelf);
    }
}
