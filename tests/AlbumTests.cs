using System;
using System.IO;
using System.Linq;
using System.Threading;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J15 album: a sprite's own album from UIWuS (browse, delete, upload) and another's from a home page (like).
public class AlbumTests : AppTest
{
    // No script threw along the way.
    public override void Dispose()
    {
        string sErrors = string.Join("\n", StandIn.Errors);
        base.Dispose();
        Assert.True(sErrors == string.Empty, sErrors);
    }

    static ALBUM_ITEM_LIST Album(params string[] contents)
    {
        ALBUM_ITEM_LIST list = new ALBUM_ITEM_LIST();
        foreach (string sContent in contents)
        {
            ALBUM_ITEM item = new ALBUM_ITEM();
            item.url = "file://" + Path.Combine(Application.persistentDataPath, "photo.png");
            item.uploadTime = 1700000000;
            item.content = sContent;
            list.Add(item);
        }
        return list;
    }

    static NAME_CARD MainCard(byte bSprite)
    {
        NAME_CARD card = Card();
        card.bSprite = bSprite;
        card.averageScore = 100f;
        return card;
    }

    // The text of the last error tip shown.
    static string Tip()
    {
        GameObject go = StandIn.Objects().LastOrDefault(g => g.name == "Img_ErrorTips(Clone)" && g.activeInHierarchy);
        return go == null ? null : go.GetComponentsInChildren<Text>().First().text;
    }

    [Fact]
    public void OwnAlbumBrowsesDeletesAndUploadsAGalleryPhoto()
    {
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "photo.png"), new byte[] { 1, 2, 3 });
        LogInWith(MainCard(1));
        Click("btnWu");
        Click("btnAlbum");
        Assert.NotNull(LastCall("ReqAlbum"));
        Reply("OnReqAlbum", Album("第一张", "第二张"));
        Run(0.1f);

        Assert.Equal("1/2", TextOf("txtCurIndex"));
        Assert.Equal("第二张", TextOf("txtContent"));
        Click("btnLastPhoto");
        Assert.Equal("已经是第一张了", Tip());
        Click("btnNextPhoto");
        Run(0.1f);
        Assert.Equal("2/2", TextOf("txtCurIndex"));
        Click("btnLike");
        Assert.Equal("自己不可以点赞哦~", Tip());

        Click("btnDelPhoto");
        Click("btnLeft");
        Assert.Equal(new object[] { (byte)0 }, LastCall("DeleteOnePhoto"));
        Reply("OnDeleteOnePhoto");
        Run(0.1f);
        Assert.Equal("删除成功", Tip());
        Assert.Equal("1/1", TextOf("txtCurIndex"));

        Click("btnUpload");
        Click("btnPublish");
        Assert.Equal("还没有选择照片", Tip());
        NativeGallery.NextPickedFile = Path.Combine(Application.persistentDataPath, "photo.png");
        Click("btnSelPhoto");
        Run(0.5f);
        Click("btn2");
        Type("inputFieldAddDesc", "新照片");
        Click("btnPublish");
        for (int i = 0; i < 150 && server.LastCall("UploadOnePhoto") == null; i++)
        {
            StandIn.Frame();
            Thread.Sleep(20);
        }
        object[] args = LastCall("UploadOnePhoto");
        Assert.StartsWith("file://", (string)args[0]);
        Assert.Equal("新照片", args[1]);
        Reply("OnUploadOnePhoto");
        Run(0.1f);
        Assert.Equal("上传成功", Tip());
        Assert.Equal("1/2", TextOf("txtCurIndex"));
        Assert.Equal("新照片", TextOf("txtContent"));
    }

    [Fact]
    public void OthersAlbumFromAHomePageTakesOneLikePerPhoto()
    {
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "photo.png"), new byte[] { 1, 2, 3 });
        LogInWith(MainCard(0));
        SPRITE_ITEM sprite = new SPRITE_ITEM();
        sprite.dbID = 100;
        SPRITE_LIST list = new SPRITE_LIST();
        list.Add(sprite);
        Reply("OnReqSpriteList", 1, list);
        Run(0.1f);
        Click("btnViewHomePage");
        NAME_CARD card = MainCard(1);
        card.dbID = 100;
        card.userID = "20001";
        Reply("OnReqSpriteHomePage", card, new STEP_ITEM_LIST(), Album("风景"), new SPRITE_COMMENT_LIST());
        Click("btnAlbum");
        Run(0.1f);

        Assert.Null(Active("btnDelPhoto"));
        Click("btnLike");
        Assert.Equal(new object[] { 100UL, (byte)0 }, LastCall("ILikeThisPhoto"));
        Reply("OnILikeThisPhoto");
        Assert.Equal("1", TextOf("btnLike"));
        Click("btnLike");
        Assert.Equal("已经喜欢过了哟~", Tip());
        Assert.Single(server.calls, c => c.Key == "ILikeThisPhoto");
    }
}
