/*
 * Tests drive the account and settings pages by simulated clicks, typing, key presses and frame
 * runs, then check the results through the server's recorded calls, active panels, shown text,
 * prefs and files. Each test opens the app with OpenWu, whose first argument the theories pass as
 * the bSprite flag. A request is checked by its argument array, and Reply feeds back the answer
 * that finishes the round trip. Run lets frames pass before checks that depend on coroutines or
 * later frames, such as WWW reads, which resume a yielding coroutine only on the next frame.
 */
using System;
using KBEngine;
using UnityEngine;
using Xunit;

// J7 protocol and about pages, J25 edit name card, J26 customer settings, J27 sprite settings, J33 character.
public class AccountPageTests : AppTest
{
    [Fact]
    public void AboutPagesShowTheProtocolsAndTalkOpensTheWebsite()
    {
        OpenWu();
        Click("btnTalkToPelveVex");
        Click("btnWebSite");
        // Nothing is browsed, so the website button is checked by the URL it recorded.
        Assert.Contains(GlobalData.sAppWebsite, Application.OpenedURLs);
        ClickIn("panelTalkToPelveVex", "btnBack");
        Assert.Null(Active("panelTalkToPelveVex"));

        Click("btnSetting");
        Click("btnAboutPelveVex");
        Click("btnUserProtocol");
        Assert.NotNull(Active("UserProtocol(Clone)"));
        ClickIn("panelShowProtocol", "btnBack");
        // Frames run before the check, so a removal that happens on a later frame is seen.
        Run(0.1f);
        Assert.Null(Active("UserProtocol(Clone)"));
        Click("btnPrivacyProtocol");
        Assert.NotNull(Active("PrivacyProtocol(Clone)"));
        // The privacy page opens on top of the about panel, which stays active.
        Assert.NotNull(Active("panelAboutPelveVex"));
    }

    [Fact]
    public void SpritePactPageShowsThePact()
    {
        OpenWu(1);
        Click("btnSetting");
        Click("btnPact");

        Assert.NotNull(Active("Pact(Clone)"));
        ClickIn("panelViewPact", "btnBack");
        Run(0.1f);
        Assert.Null(Active("Pact(Clone)"));
    }

    [Fact]
    public void NameCardEditIsSentAndShown()
    {
        OpenWu();
        Click("btnModNameCard");
        Assert.Equal("北京-北京", TextOf("btnSelArea"));
        // An empty nickname must show the warning and send no ModifyNameCard.
        Type("inputFieldNickname", string.Empty);
        Click("btnOk");
        Assert.True(Shows("要有昵称哦~"));
        Assert.Null(server.LastCall("ModifyNameCard"));

        Type("inputFieldNickname", "新名字");
        Type("inputFieldSign", "你好");
        Click("btnOk");
        // Index 0 is the avatar URL: empty here with no avatar picked; the upload tests find a
        // store URL or a pool URL there.
        Assert.Equal(new object[] { string.Empty, "新名字", (byte)0, "2000.1.1", "北京-北京", "你好" }, LastCall("ModifyNameCard"));
        // The button keeps the uploading text until the reply comes.
        Assert.Equal("正在上传...", TextOf("btnOk"));

        NAME_CARD card = Card("10001", "新名字");
        card.averageScore = 100f;
        Reply("OnSetNameCard", card, 1700000000u);
        Assert.True(Shows("修改成功~"));
        Assert.Null(Active("panelModifyNamecard"));
        Assert.Equal("新名字", TextOf("txtNickname"));
    }

    [Fact]
    public void SpriteCardEditFromSettingsClosesTheSettings()
    {
        // From the sprite's settings, a successful reply closes both the card editor and the
        // settings panel.
        OpenWu(1);
        Click("btnSetting");
        Click("btnModifyNameCard");
        Click("btnOk");
        NAME_CARD card = Card();
        card.bSprite = 1;
        Reply("OnSetNameCard", card, 1700000000u);
        Assert.True(Shows("修改成功~"));
        Assert.Null(Active("panelModifyNamecard"));
        Assert.Null(Active("panelSetting"));
    }

    [Fact]
    public void PickedAvatarIsUploadedBeforeTheCard()
    {
        OpenWu();
        // NextPickedFile is what the next gallery pick returns; btn2 in the bottom dialog leads to
        // that pick here.
        NativeGallery.NextPickedFile = NewFile("jf-avatar.png");
        Click("btnModNameCard");
        Click("btnSetAvatar");
        ChooseInBtmDlg("btn2");
        Click("btnOk");
        // The card waits for the avatar upload, so nothing is sent until frames run.
        Assert.Null(server.LastCall("ModifyNameCard"));
        Run(0.2f);

        string sUrl = (string)LastCall("ModifyNameCard")[0];
        Assert.StartsWith(new Uri(NIM.Nos.NosAPI.StoreDir).AbsoluteUri, sUrl);
        // After the card is sent, the picked avatar path is cleared.
        Assert.Equal(string.Empty, GlobalData.avatarFilePath);
    }

    [Fact]
    public void CardEditButtonComesBackAfterAFailedUploadAndOnReopening()
    {
        OpenWu();
        NativeGallery.NextPickedFile = NewFile("jf-avatar.png");
        Click("btnModNameCard");
        Click("btnSetAvatar");
        ChooseInBtmDlg("btn2");
        // Deleting the picked file makes the upload fail, so no card is sent and the button text
        // returns.
        System.IO.File.Delete(GlobalData.avatarFilePath);
        Click("btnOk");
        Run(0.2f);
        Assert.Null(server.LastCall("ModifyNameCard"));
        Assert.Equal("我写好了", TextOf("btnOk"));

        // Reopening resets the button: the first OK sends a card, and after a further reopen the
        // button is ready again, so two cards are sent in all.
        ClickIn("panelModifyNamecard", "btnBack");
        Click("btnModNameCard");
        Click("btnOk");
        Assert.Equal("正在上传...", TextOf("btnOk"));
        ClickIn("panelModifyNamecard", "btnBack");
        Click("btnModNameCard");
        Assert.Equal("我写好了", TextOf("btnOk"));
        Click("btnOk");
        Assert.Equal(2, Count("ModifyNameCard"));
    }

    [Fact]
    public void PoolAvatarThatCannotBeFetchedKeepsTheSavedAvatar()
    {
        OpenWu();
        string sMine = GlobalTools.GetMyAvatarFilePath();
        System.IO.File.WriteAllBytes(sMine, new byte[] { 1, 2, 3 });
        Click("btnModNameCard");
        Click("btnSetAvatar");
        ChooseInBtmDlg("btn1");
        Reply("OnGetRandomAvatarFromPool", "https://avatars.example/pool_1.png");
        Click("btnOk");
        Run(0.2f);

        Assert.Equal("https://avatars.example/pool_1.png", LastCall("ModifyNameCard")[0]);
        Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(sMine));
    }

    [Fact]
    public void FreeAccountSettingsOpenBindPhoneForPasswordChange()
    {
        // For this account the settings show no bound phone, and the password change opens phone
        // binding instead of a logout prompt.
        OpenWu(0, "41234567890");
        Click("btnSetting");
        Assert.Equal("未绑定", TextOf("txtCurBindTel"));
        Click("btnModifyPwd");
        Assert.NotNull(Active("panelBindTel"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void PasswordChangeLogsOutToTheResetPanel(byte bSprite)
    {
        // Runs for both values of the sprite flag.
        OpenWu(bSprite);
        Click("btnSetting");
        Click("btnModifyPwd");
        Assert.True(Shows("修改密码将退出登录，要继续吗？"));
        Click("btnRight");
        // Half a second of frames lets the logout reach scene 0; auto-login is off but the phone
        // is kept to fill the reset panel.
        Run(0.5f);

        Assert.Equal(0, Scene);
        Assert.NotNull(Active("panelForgetPwd"));
        Assert.False(GlobalPrefs.IsAutoLogin());
        Assert.Equal("13800138000", GlobalPrefs.GetAutoLoginTelOrPwd(true));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void LogOutForgetsTheCredentials(byte bSprite)
    {
        OpenWu(bSprite);
        Click("btnSetting");
        Click("btnExitLogin");
        Assert.True(Shows("要退出登录吗？"));
        Click("btnRight");
        // Unlike the password change, logging out also clears the stored phone.
        Run(0.5f);

        Assert.Equal(0, Scene);
        Assert.Equal(string.Empty, GlobalPrefs.GetAutoLoginTelOrPwd(true));
        Assert.NotNull(Active("panelLogin"));
    }

    [Fact]
    public void SpriteSetsTheHomePagePhotoFromTheGallery()
    {
        OpenWu(1);
        // A 600 KB file; the upload's URL must lie under the NOS store directory.
        NativeGallery.NextPickedFile = NewFile("jf-photo.png", 600 * 1024);
        Click("btnSetting");
        Click("btnSetHomePagePhoto");
        ChooseInBtmDlg("btn2");
        Run(0.2f);

        string sUrl = (string)LastCall("ModifyHomePagePhoto")[0];
        Assert.StartsWith(new Uri(NIM.Nos.NosAPI.StoreDir).AbsoluteUri, sUrl);
        Assert.True(Shows("新的主页背景墙上传成功~"));
        // The card's photo changes only when the server's reply comes.
        Reply("OnModifyHomePagePhoto", sUrl);
        Assert.Equal(sUrl, GlobalData.nameCard.homePagePhoto);
    }

    [Fact]
    public void SpriteHomePagePhotoTakesAJpegAndAFailedUploadHidesTheOverlay()
    {
        OpenWu(1);
        Click("btnSetting");
        NativeGallery.NextPickedFile = NewFile("jf-photo.jpg", 16);
        Click("btnSetHomePagePhoto");
        ChooseInBtmDlg("btn2");
        // A jpeg is accepted and uploaded like a png.
        Assert.Equal(1, Count("ModifyHomePagePhoto"));

        string sFile = NativeGallery.NextPickedFile = NewFile("jf-gone.png", 16);
        Click("btnSetHomePagePhoto");
        Run(0.5f);
        // The file is deleted after it is chosen but before the upload reads it, so the overlay
        // must hide and no second call must be sent.
        ClickIn(BTM_DLG, "btn2");
        System.IO.File.Delete(sFile);    // gone before the upload reads it
        Run(0.5f);
        Assert.Null(Active("goUploadingPhoto"));
        Assert.Equal(1, Count("ModifyHomePagePhoto"));
    }

    [Fact]
    public void SpriteCameraWithoutPermissionOffersTheSettings()
    {
        OpenWu(1);
        // The permission is static, so finally restores Granted for the other tests.
        NativeCamera.permission = NativeCamera.Permission.Denied;
        try
        {
            Click("btnSetting");
            Click("btnSetHomePagePhoto");
            ChooseInBtmDlg("btn1");
            Assert.True(Shows("请在手机设置中打开与灵相机权限~"));
            int iOpened = NativeCamera.iSettingsOpened;
            // The confirm button must open the phone's settings exactly once.
            Click("btnRight");
            Assert.Equal(iOpened + 1, NativeCamera.iSettingsOpened);
        }
        finally
        {
            NativeCamera.permission = NativeCamera.Permission.Granted;
        }
    }

    [Fact]
    public void SpriteOrderNoticeTypeAndPhone()
    {
        OpenWu(1);
        Click("btnSetting");
        Assert.Equal("只短信", TextOf("txtCurNoticeType"));
        Click("btnOrderNoticeType");
        // The shown type changes only after the server answers.
        ChooseInBtmDlg("btn1");
        Assert.Equal(new object[] { (byte)1 }, LastCall("ChangeOrderNoticeType"));
        Reply("OnChangeOrderNoticeType", (byte)1);
        Assert.Equal("电话 + 短信", TextOf("txtCurNoticeType"));

        Click("btnOrderNoticeTel");
        // A five-digit number fails the phone format check, and nothing is sent.
        Type("inputFieldOrderNoticeTel", "12345");
        Click("btnOrderNoticeTelDlgOk");
        Assert.True(Shows("手机号码格式错误"));
        Assert.Null(server.LastCall("SetOrderNoticeTel"));
        Type("inputFieldOrderNoticeTel", "13900139000");
        Click("btnOrderNoticeTelDlgOk");
        Assert.Equal(new object[] { "13900139000" }, LastCall("SetOrderNoticeTel"));
        Reply("OnSetOrderNoticeTel", "13900139000");
        Assert.Equal("13900139000", TextOf("txtCurNoticeTel"));
        Assert.Null(Active("goSetOrderNoticeTel"));
        Assert.True(Shows("修改成功~"));
    }

    [Fact]
    public void CharacterTakesAtMostTwoTags()
    {
        OpenWu(1);
        Click("btnSetting");
        Click("btnSelCharacter");
        // Frames run so that the page has loaded before its empty state is checked.
        Run(2.5f);
        Assert.Equal(string.Empty, GlobalData.nameCard.character);
        Assert.NotNull(Active("emptyCharacterBtns"));

        Click("btn温柔");
        Click("btn可爱");
        // A third tag is refused; clicking a chosen tag unselects it, and the kept tags join with
        // "、" in the order they were picked.
        Click("btn高冷");
        Assert.True(Shows("最多选择两个哦~"));
        Click("btn温柔");
        Click("btn高冷");
        Assert.Equal("可爱、高冷", GlobalData.nameCard.character);

        Click("btnFinish");
        Assert.Equal(new object[] { "可爱、高冷" }, LastCall("ModifyCharacter"));
        Reply("OnModifyCharacter", "可爱、高冷");
        Assert.Null(Active("SelCharacter(Clone)"));
        // Three seconds let the answer fade, which closes the character panel and leaves the
        // settings open.
        Run(3f);
        Assert.Null(Active("panelModifyCharacter"));
        Assert.NotNull(Active("panelSetting"));

        // Back pressed while the answer fades: opened again, it can finish again.
        Click("btnSelCharacter");
        Click("btnFinish");
        Reply("OnModifyCharacter", "可爱、高冷");
        StandIn.Press(KeyCode.Escape);
        Click("btnSelCharacter");
        // Clearing the recorded calls makes sure the next check sees only the new Finish.
        server.calls.Clear();
        Click("btnFinish");
        Assert.NotNull(LastCall("ModifyCharacter"));
    }
}
