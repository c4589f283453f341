using System.IO;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J15 album: a sprite's own album from UIWuS (browse, delete, upload) and another's from a home page (like).
public class AlbumTests : AppTest
{
    /// <summary>
    /// Each content string becomes one item with the same file URL and upload time, in argument
    /// order; no arguments give an empty album.
    /// </summary>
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

    [Fact]
    public void OwnAlbumBrowsesDeletesAndUploadsAGalleryPhoto()
    {
        NewFile("photo.png");
        LogInWith(Me(1));
        Click("btnWu");
        Click("btnAlbum");
        Assert.NotNull(LastCall("ReqAlbum"));
        Reply("OnReqAlbum", Album("第一张", "第二张"));
        Run(0.1f);

        // "1/2" shows the list's last item, and deleting at "2/2" later sends index 0, so the
        // displayed order runs backwards through the list.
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
        // Here btnLeft is the button that confirms the deletion.
        Click("btnLeft");
        Assert.Equal(new object[] { (byte)0 }, LastCall("DeleteOnePhoto"));
        Reply("OnDeleteOnePhoto");
        Run(0.1f);
        Assert.Equal("删除成功", Tip());
        Assert.Equal("1/1", TextOf("txtCurIndex"));

        Click("btnUpload");
        Click("btnPublish");
        Assert.Equal("还没有选择照片", Tip());
        NativeGallery.NextPickedFile = NewFile("photo.png");
        Click("btnSelPhoto");
        ChooseInBtmDlg("btn2");
        Type("inputFieldAddDesc", "新照片");
        Click("btnPublish");
        // The upload reaches the server from a background thread, so WaitFor lets real time pass
        // between frames.
        Assert.True(WaitFor(() => server.LastCall("UploadOnePhoto") != null));
        object[] args = LastCall("UploadOnePhoto");
        Assert.StartsWith("file://", (string)args[0]);
        Assert.Equal("新照片", args[1]);
        Reply("OnUploadOnePhoto");
        Run(0.1f);
        Assert.Equal("上传成功", Tip());
        // The freshly uploaded photo comes first, at "1/2", with its description.
        Assert.Equal("1/2", TextOf("txtCurIndex"));
        Assert.Equal("新照片", TextOf("txtContent"));
    }

    [Fact]
    public void BackFromUploadShowsTheAlbumPhotoAgainAndDropsTheJpegPicked()
    {
        NewFile("photo.png");
        LogInWith(Me(1));
        Click("btnWu");
        Click("btnAlbum");
        Reply("OnReqAlbum", Album("风景"));
        Run(0.1f);
        RawImage rawImg = In("panelAlbum", "rawImgPhoto").GetComponent<RawImage>();
        Click("btnUpload");
        NativeGallery.NextPickedFile = Path.Combine(Application.persistentDataPath, "picked.jpg");
        File.WriteAllBytes(NativeGallery.NextPickedFile, new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0, 17, 8, 0, 100, 0, 200, 0 });
        Click("btnSelPhoto");
        ChooseInBtmDlg("btn2");
        // The widths tell the picked picture from the album photo. btnBackArror restores the album
        // photo and drops the pick, so publishing right after finds no photo.
        Assert.Equal(200, rawImg.texture.width);

        Click("btnBackArror");
        Run(0.1f);
        Assert.Equal(8, rawImg.texture.width);
        Click("btnUpload");
        Click("btnPublish");
        Assert.Equal("还没有选择照片", Tip());
    }

    [Fact]
    public void FailedUploadHidesTheUploadingOverlay()
    {
        LogInWith(Me(1));
        Click("btnWu");
        Click("btnAlbum");
        Reply("OnReqAlbum", Album());
        Run(0.1f);
        NativeGallery.NextPickedFile = NewFile("gone.png");
        Click("btnSelPhoto");
        ChooseInBtmDlg("btn2");
        Click("btnPublish");
        File.Delete(Path.Combine(Application.persistentDataPath, "gone.png"));    // gone before the upload reads it
        Run(0.1f);
        // With the file gone, the overlay is hidden and nothing is sent.
        Assert.Null(Active("goUploadingPhoto"));
        Assert.Null(server.LastCall("UploadOnePhoto"));
    }

    [Fact]
    public void OthersAlbumFromAHomePageTakesOneLikePerPhoto()
    {
        NewFile("photo.png");
        LogInWith(Me());
        OpenHomePage(Sprite(), null, Album("风景"));
        Click("btnAlbum");
        Run(0.1f);

        Assert.Null(Active("btnDelPhoto"));
        Click("btnLike");
        // The like sends the sprite's dbID as a ulong and the photo index. The reply raises the
        // count to 1, and a second tap is refused locally, leaving one call.
        Assert.Equal(new object[] { 100UL, (byte)0 }, LastCall("ILikeThisPhoto"));
        Reply("OnILikeThisPhoto");
        Assert.Equal("1", TextOf("btnLike"));
        Click("btnLike");
        Assert.Equal("已经喜欢过了哟~", Tip());
        Assert.Single(server.calls, c => c.Key == "ILikeThisPhoto");
    }

    [Fact]
    public void LikeWorksAgainWhenTheAlbumClosedBeforeTheReply()
    {
        NewFile("photo.png");
        LogInWith(Me());
        OpenHomePage(Sprite(), null, Album("风景"));
        Click("btnAlbum");
        Run(0.1f);
        Click("btnLike");
        Click("btnBackArror");
        Click("btnAlbum");
        Run(0.1f);
        Click("btnLike");
        // Closing the album before OnILikeThisPhoto arrives must not block the photo: after
        // reopening, a second like is sent.
        Assert.Equal(2, Count("ILikeThisPhoto"));
    }
}
