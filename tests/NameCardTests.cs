/*
 * Fills the first name card in panelNamecard, which opens when the card reply carries an empty
 * user ID. It checks the SetNameCard arguments built from the nickname, the sex choice, the
 * birthday and area wheels, and the signature. Host.Drag or Flick moves the wheels, and in these
 * tests 60 pixels move one row. The avatar comes either from the random pool through
 * GetRandomAvatarFromPool or from NativeGallery, and a gallery file is uploaded only after the
 * main scene loads.
 */
using System;
using System.IO;
using KBEngine;
using UnityEngine;
using Xunit;

// J6 first name card: UINamecard with GenAvatar, the pickers and the bottom dialog.
public class NameCardTests : AppTest
{
    // Logs in with an account that has no card yet: the name-card panel opens.
    void OpenNameCard()
    {
        LogIn();
        Reply("OnReqNameCard", Card(string.Empty), 1700000000u);
        Run(0.1f);
        Assert.NotNull(Active("panelNamecard"));
        Assert.Null(Active("panelLogin"));
    }

    [Fact]
    public void FilledCardWithRandomAvatarIsSetAndLoadsMainScene()
    {
        OpenNameCard();
        Type("inputFieldNickname", "小灵");
        Click("btnSelSex");
        ChooseInBtmDlg("btn1");
        Click("btnSelBirthday");
        Run(0.1f);
        // Dragging the year wheel by -120 pixels moves two rows, to the current year minus 2,
        // shown in the row named "4".
        Assert.True(Host.Drag("Img_Year", -120));
        Assert.Equal((DateTime.Now.Year - 2) + "年", TextOf("4"));
        Click("btnPanelSelBirthdayFinish");
        Click("btnSelArea");
        Run(0.1f);
        // 240 pixels put the province on index 4 and 60 put the city on index 1, which the area
        // string joins with '-'.
        Assert.True(Host.Drag("Img_Province", 240));
        Assert.True(Host.Drag("Img_City", 60));
        Click("btnPanelSelAreaFinish");
        Type("inputFieldSign", "你好");
        Click("btnSetAvatar");
        ChooseInBtmDlg("btn1");
        Assert.NotNull(LastCall("GetRandomAvatarFromPool"));
        Reply("OnGetRandomAvatarFromPool", "https://avatars.example/pool_1.png");
        Assert.Equal("https://avatars.example/pool_1.png", GlobalData.avatarFilePath);

        Click("btnOk");

        DateTime now = DateTime.Now.AddYears(-2);
        string sArea = GlobalArea.Province[4] + "-" + GlobalArea.City[4][1];
        Assert.Equal(now.Year + "年" + now.Month + "月" + now.Day + "日", TextOf("btnSelBirthday"));
        // The birthday goes out as year.month.day with no zero padding, while the button shows it
        // with the year, month and day characters.
        Assert.Equal(new object[] { "小灵", (byte)1, now.Year + "." + now.Month + "." + now.Day, sArea, "你好" }, LastCall("SetNameCard"));
        Reply("OnSetNameCard", Card("10001"), 1700000000u);
        Run(0.1f);
        Assert.Equal(1, Scene);
        Assert.Equal("10001", GlobalData.nameCard.userID);
    }

    // A finger flicks the wheel 60 pixels a frame (up when positive) and lifts while still moving.
    static void Flick(string sName, int iPixels)
    {
        GameObject go = Active(sName);
        Input.mousePosition = new Vector3(0f, 0f, 0f);
        StandIn.Fire(go, UnityEngine.EventSystems.EventTriggerType.PointerDown);
        for (int i = 1; i <= 3; i++)
        {
            Input.mousePosition = new Vector3(0f, i * iPixels, 0f);
            StandIn.Frame();
        }
        StandIn.Fire(go, UnityEngine.EventSystems.EventTriggerType.PointerUp);
    }

    [Fact]
    public void FlungWheelsCoastAndStop()
    {
        OpenNameCard();
        Click("btnSelArea");
        Run(0.1f);
        // Three 60-pixel frames move 180 pixels, yet the release in motion coasts further: the
        // province ends between index 4 and 10, and the downward year flick lands 4 to 10 years
        // back.
        Flick("Img_Province", 60);
        Run(5f);
        Assert.InRange(AreaPicker.iCurSelProvince, 4, 10);
        Click("btnPanelSelAreaFinish");

        Click("btnSelBirthday");
        Run(0.1f);
        Flick("Img_Year", -60);
        Run(5f);
        Assert.InRange(BirthdayPicker.iCurSelYear, DateTime.Now.Year - 10, DateTime.Now.Year - 4);
    }

    [Fact]
    public void EmptyNicknameIsRefusedAndSkipFillsDefaultsAskingForAnAvatar()
    {
        OpenNameCard();
        // With no nickname, btnOk shows a tip and sends nothing. Skip fills the default nickname
        // and sex 0, but waits for the pool avatar reply before sending SetNameCard.
        Click("btnOk");
        Assert.True(Shows("要有昵称哦~"));
        Assert.Null(server.LastCall("SetNameCard"));

        Click("btnSkip");
        Assert.NotNull(LastCall("GetRandomAvatarFromPool"));
        Assert.Null(server.LastCall("SetNameCard"));
        Reply("OnGetRandomAvatarFromPool", "https://avatars.example/pool_2.png");

        object[] args = LastCall("SetNameCard");
        Assert.Equal("客户8000", args[0]);
        Assert.Equal((byte)0, args[1]);
        Assert.Equal("https://avatars.example/pool_2.png", GlobalData.avatarFilePath);
    }

    [Fact]
    public void AvatarFromTheGalleryIsUploadedOnceInMainScene()
    {
        NativeGallery.NextPickedFile = NewFile("picked.png");
        OpenNameCard();
        Click("btnSetAvatar");
        ChooseInBtmDlg("btn2");
        Assert.EndsWith("picked.png", GlobalData.avatarFilePath);
        Assert.True(File.Exists(GlobalData.avatarFilePath));

        Click("btnSkip");
        Assert.Null(server.LastCall("GetRandomAvatarFromPool"));
        NAME_CARD card = Card("10001");
        card.averageScore = 100f;
        Reply("OnSetNameCard", card, 1700000000u);
        Run(3f);

        Assert.Equal(1, Scene);
        Assert.StartsWith("file://", (string)LastCall("UpdateAvatar")[0]);
    }
}
