using System;
using System.IO;
using KBEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// J6 first name card: UINamecard with GenAvatar, the pickers and the bottom dialog.
public class NameCardTests : AppTest
{
    // No script threw along the way.
    public override void Dispose()
    {
        string sErrors = string.Join("\n", StandIn.Errors);
        base.Dispose();
        Assert.True(sErrors == string.Empty, sErrors);
    }

    // Logs in with an account that has no card yet: the name-card panel opens.
    void OpenNameCard()
    {
        LogIn();
        Reply("OnReqNameCard", Card(string.Empty), 1700000000u);
        Run(0.1f);
        Assert.NotNull(Active("panelNamecard"));
    }

    // Taps a button of the bottom dialog once it has slid in.
    void ChooseInBtmDlg(string sButton)
    {
        Run(0.5f);
        Click(sButton);
        Run(0.5f);
    }

    // A picker wheel as the scene holds it: named Img_X, with nine rows named 0 to 8.
    static void NameWheel(string sField, string sName)
    {
        GameObject go = Host.Active(sField, true);
        go.name = sName;
        go.transform.GetChild(8);
    }

    // The user drags a wheel up (iTicks > 0) or down by 60 pixels a frame, holds still and lets go.
    static void Drag(string sName, int iTicks)
    {
        GameObject go = Host.Active(sName);
        Input.mousePosition = new Vector3(0f, 0f, 0f);
        StandIn.Fire(go, EventTriggerType.PointerDown);
        for (int i = 1; i <= Math.Abs(iTicks); i++)
        {
            Input.mousePosition = new Vector3(0f, 60f * i * Math.Sign(iTicks), 0f);
            StandIn.Frame();
        }
        StandIn.Frame();
        StandIn.Fire(go, EventTriggerType.PointerUp);
    }

    [Fact]
    public void FilledCardWithRandomAvatarIsSetAndLoadsMainScene()
    {
        OpenNameCard();
        NameWheel("goYear", "Img_Year");
        NameWheel("goProvince", "Img_Province");
        NameWheel("goCity", "Img_City");
        Type("inputFieldNickname", "小灵");
        Click("btnSelSex");
        ChooseInBtmDlg("btn1");
        Click("btnSelBirthday");
        Run(0.1f);
        Drag("Img_Year", -2);
        Assert.Equal((DateTime.Now.Year - 2) + "年", TextOf("4"));
        Click("btnPanelSelBirthdayFinish");
        Click("btnSelArea");
        Run(0.1f);
        Drag("Img_Province", 4);
        Drag("Img_City", 1);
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
        Assert.Equal(new object[] { "小灵", (byte)1, now.Year + "." + now.Month + "." + now.Day, sArea, "你好" }, LastCall("SetNameCard"));
        Reply("OnSetNameCard", Card("10001"), 1700000000u);
        Run(0.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("10001", GlobalData.nameCard.userID);
    }

    [Fact]
    public void EmptyNicknameIsRefusedAndSkipFillsDefaultsAskingForAnAvatar()
    {
        OpenNameCard();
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
        string sFile = Path.Combine(Application.persistentDataPath, "picked.png");
        File.WriteAllBytes(sFile, new byte[] { 1, 2, 3 });
        NativeGallery.NextPickedFile = sFile;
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

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.StartsWith("file://", (string)LastCall("UpdateAvatar")[0]);
    }
}
