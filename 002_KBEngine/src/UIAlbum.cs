/*
 * Runs a photo album panel that shows one photo at a time from a KBEngine.ALBUM_ITEM_LIST handed
 * in through SetData. The owner can upload and delete photos here, and other viewers can like
 * them. ePanelType holds one of three modes and decides which placeholder is visible, whether
 * downloaded images are applied and what Back does. Publishing runs OnClickPublishBtn, then
 * CompressPicture (and Compress for large files), then CompressPictureCB, the NIM upload and
 * FileUploadCallback, which fires UploadOnePhoto. KBEngine answers through OnUploadOnePhoto,
 * OnDeleteOnePhoto or OnILikeThisPhoto, registered in OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 二级面板 | 相册
/// </summary>
public class UIAlbum : MonoBehaviour
{
    /// <summary>
    /// Mode of the panel. SetData picks it from the list size and IsOpenBySelf. Upload is also
    /// entered by the upload button or by deleting the last photo, and is left through Back or a
    /// finished upload.
    /// </summary>
    private enum PanelType : int
    {
        ViewOfSelf  = 0,    // 相册浏览权限：自己
        ViewOfOther = 1,    // 相册浏览权限：他人
        Upload      = 2     // 相册上传权限：自己
    }

    public GameObject panelHomePage;
    public RawImage   rawImgPhoto;
    public GameObject emptyViewPhoto;
    public GameObject emptyUploadPhoto;
    public Button     btnBackArror;
    public Button     btnExit;
    public Button     btnLastPhoto;
    public Button     btnNextPhoto;
    public Text       txtCurIndex;
    public Button     btnUpload;
    public Text       txtDate;
    public Text       txtContent;
    public Button     btnLike;
    public Button     btnDelPhoto;
    public Button     btnSelPhoto;
    public Button     btnPublish;
    public Text       txtTips;
    public InputField inputFieldAddDesc;
    public GameObject goUploadingPhoto;
    public GameObject goLoadingTxt;

    /// <summary>
    /// Index into listAlbum of the photo on screen. It is a byte, which holds because uploads are
    /// refused once the list reaches 20 items. Higher indices appear as earlier positions in the
    /// counter.
    /// </summary>
    private byte               iCurIdx;             // 当前照片索引
    private KBEngine.ALBUM_ITEM_LIST listAlbum = new KBEngine.ALBUM_ITEM_LIST();      // 照片实体 | 从服务端拉取
    /// <summary>
    /// Photo indices already liked, keyed by GlobalData.spriteData.userID. PreparePanel creates the
    /// entry, and OnClickLikeBtn and RenderPhoto index it directly, so both rely on OnEnable having
    /// run first. The dictionary lives as long as this component, across openings.
    /// </summary>
    private Dictionary<string, List<byte>> dLikedIdx = new Dictionary<string, List<byte>>();
    private PanelType          ePanelType = PanelType.ViewOfOther;          // 相册权限
    /// <summary>
    /// Path of the picture picked from the camera or gallery. Empty means nothing is chosen, which
    /// OnClickPublishBtn checks before compressing.
    /// </summary>
    private string             sCurSelPhotoPath = string.Empty;    // 相册上传｜当前选择的照片文件路径
    /// <summary>
    /// Size threshold in kilobytes for CompressPicture: a file whose whole-KB size is above it is
    /// re-encoded before upload.
    /// </summary>
    private int                limitI = 512;
    /// <summary>
    /// True from RenderPhoto until LoadImgByUrl's download finishes. The prev/next buttons ignore
    /// clicks meanwhile, so they start only one image load at a time.
    /// </summary>
    private bool               bRendering;          // 正在渲染图片

    /// <summary>
    /// 激活面板
    /// </summary>
    private void OnEnable()
    {
        btnBackArror    .onClick.AddListener(OnClickBackBtn);
        btnExit         .onClick.AddListener(OnClickBackBtn);
        btnLastPhoto    .onClick.AddListener(OnClickLastPhotoBtn);
        btnNextPhoto    .onClick.AddListener(OnClickNextPhotoBtn);
        btnUpload       .onClick.AddListener(OnClickUploadBtn);
        btnLike         .onClick.AddListener(OnClickLikeBtn);
        btnDelPhoto     .onClick.AddListener(OnClickDelPhotoBtn);
        btnSelPhoto     .onClick.AddListener(OnClickSelPhotoBtn);
        btnPublish      .onClick.AddListener(OnClickPublishBtn);

        // These dialog events are static and carry a dialog number, so the handlers below act only
        // on the numbers this panel opened (DLG57, DLG58).
        DlgEvents.OnClickMdlDlg2BtnLeft += OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;
        // KBEngine dispatches these named events to the public methods of the same names below.
        // OnDisable drops all of them with deregisterOut(this).
        KBEngine.Event.registerOut("OnILikeThisPhoto", this, "OnILikeThisPhoto");
        KBEngine.Event.registerOut("OnDeleteOnePhoto", this, "OnDeleteOnePhoto");
        KBEngine.Event.registerOut("OnUploadOnePhoto", this, "OnUploadOnePhoto");
        // Re-enables liking, because OnClickLikeBtn disables the button until OnILikeThisPhoto
        // runs, and that may not have happened before the panel was last closed.
        btnLike.enabled = true;

        PreparePanel();
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    private void OnDisable()
    {
        btnBackArror    .onClick.RemoveListener(OnClickBackBtn);
        btnExit         .onClick.RemoveListener(OnClickBackBtn);
        btnLastPhoto    .onClick.RemoveListener(OnClickLastPhotoBtn);
        btnNextPhoto    .onClick.RemoveListener(OnClickNextPhotoBtn);
        btnUpload       .onClick.RemoveListener(OnClickUploadBtn);
        btnLike         .onClick.RemoveListener(OnClickLikeBtn);
        btnDelPhoto     .onClick.RemoveListener(OnClickDelPhotoBtn);
        btnSelPhoto     .onClick.RemoveListener(OnClickSelPhotoBtn);
        btnPublish      .onClick.RemoveListener(OnClickPublishBtn);

        DlgEvents.OnClickMdlDlg2BtnLeft -= OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;
        KBEngine.Event.deregisterOut(this);

        ResetPanel();
    }

    /// <summary>
    /// Esc事件
    /// </summary>
    private void Update()
    {
        // Escape takes the same path as the back buttons, so in Upload mode with photos it returns
        // to viewing instead of closing.
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBackBtn();
        }
    }

    /// <summary>
    /// 单击返回按钮
    /// </summary>
    private void OnClickBackBtn()
    {
        // Back leaves Upload mode for viewing only when there are photos to show. With an empty
        // album the panel closes instead.
        if (ePanelType == PanelType.Upload)
        {
            if (listAlbum.Count == 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                // Restores view mode. The white tint makes the photo visible again, the picked
                // path is dropped, and the current photo is reloaded because an upload preview may
                // have replaced the texture.
                ePanelType = PanelType.ViewOfSelf;
                emptyUploadPhoto.SetActive(false);
                emptyViewPhoto.SetActive(true);
                rawImgPhoto.color = new Color(1f, 1f, 1f);
                sCurSelPhotoPath = string.Empty;
                txtTips.text = "点击屏幕，上传照片";
                RenderPhoto(iCurIdx);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 单击上一张
    /// </summary>
    private void OnClickLastPhotoBtn()
    {
        if (bRendering)
        {
            return;
        }

        // Indices rise toward the newest entry, which the counter shows as 1, so the top index is
        // the first photo shown. Example: with 3 photos at iCurIdx 1 (2/3), this moves to 2 (1/3);
        // at 2 it shows the tip instead.
        if (iCurIdx >= listAlbum.Count - 1)
        {
            GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goClone = Instantiate(goPrefab, transform);
            goClone.GetComponent<ErrorTipsCtl>().Show("已经是第一张了", 0.125f, 1f, 0.25f);
        }
        else
        {
            iCurIdx++;
            RenderPhoto(iCurIdx);
        }
    }

    /// <summary>
    /// 单击下一张
    /// </summary>
    private void OnClickNextPhotoBtn()
    {
        if (bRendering)
        {
            return;
        }

        // Moving toward later positions lowers the index. Index 0 is shown as Count/Count, the
        // last photo, so nothing lies beyond it.
        if (iCurIdx <= 0)
        {
            GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goClone = Instantiate(goPrefab, transform);
            goClone.GetComponent<ErrorTipsCtl>().Show("已经是最后一张了", 0.125f, 1f, 0.25f);
        }
        else
        {
            iCurIdx--;
            RenderPhoto(iCurIdx);
        }
    }

    /// <summary>
    /// 点击上传按钮
    /// </summary>
    private void OnClickUploadBtn()
    {
        // The 20-photo cap is checked before switching to Upload mode, so the upload placeholder
        // never opens on a full album.
        if (listAlbum.Count >= 20)
        {
            GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goClone = Instantiate(goPrefab, transform);
            goClone.GetComponent<ErrorTipsCtl>().Show("当前仅支持上传20张照片哦~", 0.125f, 1f, 0.25f);
            return;
        }

        ePanelType = PanelType.Upload;
        rawImgPhoto.color = new Color(0f, 0f, 0f);
        emptyUploadPhoto.SetActive(true);
        emptyViewPhoto.SetActive(false);
    }

    /// <summary>
    /// 单击我喜欢按钮
    /// </summary>
    private void OnClickLikeBtn()
    {
        string tips = string.Empty;
        // A user cannot like their own album, and an index already in this user's dLikedIdx list
        // cannot be liked twice. Any non-empty tip stops the request.
        if (IsOpenBySelf())
        {
            tips = "自己不可以点赞哦~";
        }
        else if (dLikedIdx[GlobalData.spriteData.userID].Contains(iCurIdx))
        {
            tips = "已经喜欢过了哟~";
        }
        
        if (tips != string.Empty)
        {
            GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goClone = Instantiate(goPrefab, transform);
            goClone.GetComponent<ErrorTipsCtl>().Show(tips, 0.125f, 1f, 0.25f);
            return;
        }

        // The button stays disabled until OnILikeThisPhoto re-enables it, so a second click cannot
        // fire another request while one is pending.
        btnLike.enabled = false;
        KBEngine.Event.fireIn("ILikeThisPhoto", GlobalData.spriteData.dbID, iCurIdx);
    }

    /// <summary>
    /// 单击删除按钮
    /// </summary>
    private void OnClickDelPhotoBtn()
    {
        GameObject goPrefab = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
        GameObject goClone = Instantiate(goPrefab, transform);
        // Only a confirmation is shown here. The DeleteOnePhoto request is fired from
        // OnClickMdlDlg2BtnLeft when DLG57's left button is clicked.
        goClone.GetComponent<MdlDlg2Ctl>().Show("提示", "你想删除这张照片吗？", "删除", "取消", DlgDef.DLG57, true);
    }

    /// <summary>
    /// 单击选择照片按钮
    /// </summary>
    private void OnClickSelPhotoBtn()
    {
        GameObject goPrefab = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject goClone = Instantiate(goPrefab, transform);
        goClone.GetComponent<BtmDlgCtl>().MoveIn("拍照", "相册", "取消", new Color(0.0f, 0.478f, 1f, 1f), new Color(0.0f, 0.478f, 1f, 1f), new Color(0.0f, 0.478f, 1f, 1f), DlgDef.DLG58, false);
    }

    /// <summary>
    /// 单击确认发布按钮
    /// </summary>
    private void OnClickPublishBtn()
    {
        if (sCurSelPhotoPath == string.Empty)
        {
            GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goClone = Instantiate(goPrefab, transform);
            goClone.GetComponent<ErrorTipsCtl>().Show("还没有选择照片", 0.125f, 1f, 0.25f);
            return;
        }

        // The overlay stays up through compression and upload. CompressPictureCB or
        // FileUploadCallback hides it on failure, and OnUploadOnePhoto hides it on success.
        goUploadingPhoto.GetComponentInChildren<Text>().text = "正在压缩";
        goUploadingPhoto.SetActive(true);
        // Compression finishes in a later frame through the Compress coroutine, or right away when
        // the file is small enough.
        CompressPicture(sCurSelPhotoPath, CompressPictureCB);
    }

    /// <summary>
    /// 删除照片回调
    /// </summary>
    private void OnClickMdlDlg2BtnLeft(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG57)
        {
            // Deletes by the index on screen. OnDeleteOnePhoto later removes the same iCurIdx
            // locally, so the index must not change in between.
            KBEngine.Event.fireIn("DeleteOnePhoto", iCurIdx);
        }
    }

    /// <summary>
    /// 删除照片,右键弃用
    /// </summary>
    private void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {

    }

    /// <summary>
    /// 调起相机和相册按钮回调
    /// </summary>
    private void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        // Index 1 opens the camera and index 2 the gallery. Any other index or dialog number does
        // nothing.
        if (dlgNo == DlgDef.DLG58 && idx == 1)      // 调起相机
        {
            NativeCamera.Permission ePermission = NativeCamera.CheckPermission();
            // Without camera permission the user is pointed to the settings. This goes through a
            // dialog (DLG11) when the settings can be opened, otherwise through a plain tip.
            if (ePermission != NativeCamera.Permission.Granted)
            {
                if (NativeCamera.CanOpenSettings())
                {
                    GameObject goPrefab = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
                    GameObject goClone = Instantiate(goPrefab, transform);
                    goClone.GetComponent<MdlDlg2Ctl>().Show("与灵", "请在手机设置中打开与灵相机权限~", "取消", "打开设置", DlgDef.DLG11, true);
                }
                else
                {
                    GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                    GameObject goClone = Instantiate(goPrefab, transform);
                    goClone.GetComponent<ErrorTipsCtl>().Show("请在手机设置中打开与灵相机权限~", 0.125f, 1f, 0.25f);
                }
            }
            else
            {
                NativeCamera.TakePicture(CameraAndGalleryCB, 512);
            }
        }
        else if (dlgNo == DlgDef.DLG58 && idx == 2) // 相册
        {
            NativeGallery.GetImageFromGallery(CameraAndGalleryCB, "选择一张图片", "image/*", 512);
        }
    }

    /// <summary>
    /// 上传我喜欢回调
    /// </summary>
    public void OnILikeThisPhoto()
    {
        // The index is recorded as liked only when GlobalTools.IsBoss() is false. When it is true,
        // OnClickLikeBtn's duplicate check passes again for the same photo.
        if (!GlobalTools.IsBoss())
        {
            dLikedIdx[GlobalData.spriteData.userID].Add(iCurIdx);
        }
        // The count is raised locally at iCurIdx rather than taken from a server value, so the
        // index must still point at the liked photo.
        listAlbum[iCurIdx].likeCnt++;
        btnLike.GetComponentInChildren<Text>().text = listAlbum[iCurIdx].likeCnt.ToString();
        GlobalTools.GetComponentInChildrenByName<Image>("Img_Heart", btnLike.transform).sprite = Resources.Load<Sprite>("Btns/BtnLiked");
        btnLike.enabled = true;
    }

    /// <summary>
    /// 删除照片回调
    /// </summary>
    public void OnDeleteOnePhoto()
    {
        GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject goClone = Instantiate(goPrefab, transform);
        goClone.GetComponent<ErrorTipsCtl>().Show("删除成功", 0.125f, 1f, 0.25f);
        // Removes the photo still on screen. The view then falls back to Upload mode if the album
        // is empty, or otherwise steps down one index. Example: deleting index 2 of 3 (1/3) leaves
        // index 1 of 2, again shown as 1/2. Deleting index 0 keeps 0 and shows the photo that
        // moved into it.
        listAlbum.RemoveAt(iCurIdx);
        if (listAlbum.Count == 0)
        {
            ePanelType = PanelType.Upload;
            emptyUploadPhoto.SetActive(true);
            emptyViewPhoto.SetActive(false);
            rawImgPhoto.color = new Color(0f, 0f, 0f);
        }
        else
        {
            if (iCurIdx > 0)
                iCurIdx--;
            RenderPhoto(iCurIdx);
        }
    }

    /// <summary>
    /// 上传照片回调
    /// </summary>
    public void OnUploadOnePhoto()
    {
        // Returns to owner view with the upload and delete buttons, since this may follow an
        // upload into an empty album where SetData hid them.
        ePanelType = PanelType.ViewOfSelf;
        emptyUploadPhoto.SetActive(false);
        emptyViewPhoto.SetActive(true);
        btnUpload.gameObject.SetActive(true);
        btnDelPhoto.gameObject.SetActive(true);
        // FileUploadCallback appends the new item to the end of listAlbum, so Count-1 selects it.
        iCurIdx = (byte)(listAlbum.Count - 1);
        RenderPhoto(iCurIdx);
        inputFieldAddDesc.text = string.Empty;
        sCurSelPhotoPath = string.Empty;
        txtTips.text = "点击屏幕，上传照片";
        goUploadingPhoto.SetActive(false);
        GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject goClone = Instantiate(goPrefab, transform);
        goClone.GetComponent<ErrorTipsCtl>().Show("上传成功", 0.125f, 1f, 0.25f);
    }

    /// <summary>
    /// 文件上传回调 | 放在这里因为返回照片链接地址
    /// </summary>
    private void FileUploadCallback(int rescode, string sUrl)
    {
        // A status of 200 counts as success. The block then fires UploadOnePhoto with the returned
        // URL and the typed description, and appends a matching local item stamped with the server
        // time and zero likes.
        if (rescode == 200)
        {
            // Both branches pass their work to Loom.QueueOnMainThread before touching Unity
            // objects or the album list.
            Loom.QueueOnMainThread(() =>
            {
                KBEngine.Event.fireIn("UploadOnePhoto", sUrl, inputFieldAddDesc.text);
                KBEngine.ALBUM_ITEM item = new KBEngine.ALBUM_ITEM();
                item.url = sUrl;
                item.uploadTime = GlobalTools.GetServerTime();
                item.content = inputFieldAddDesc.text;
                item.likeCnt = 0;
                listAlbum.Add(item);
            });
        }
        else
        {
            Loom.QueueOnMainThread(() =>
            {
                goUploadingPhoto.SetActive(false);
            });
        }
    }

    /// <summary>
    /// 文件上传进度回调 | 放在这里因为要修改上传中的进度条
    /// </summary>
    private void ProgressCallback(NIM.Nos.ProgressData prgData)
    {
        // Float division turns the byte counts into a whole percent. Example: 300 of 1200 bytes
        // gives 25, shown in the overlay as 25%. Values of 100 or more are not shown, so the last
        // lower value stays until the overlay is hidden.
        int percent = (int)(prgData.CurrentSize * 1.0f / prgData.TotalSize * 100);
        if (percent < 100)
        {
            Loom.QueueOnMainThread(() =>
            {
                goUploadingPhoto.GetComponentInChildren<Text>().text = "正在上传  " + percent.ToString() + "%";
            });
        }
    }

    /// <summary>
    /// 设置相册数据
    /// </summary>
    public void SetData(KBEngine.ALBUM_ITEM_LIST listAlbum)
    {
        // The mode follows from the list. Empty means Upload; otherwise IsOpenBySelf picks
        // ViewOfSelf or ViewOfOther. The upload and delete buttons show only in ViewOfSelf.
        this.listAlbum = listAlbum;
        if (listAlbum.Count > 0)
        {
            if (IsOpenBySelf())
            {
                ePanelType = PanelType.ViewOfSelf;
            }
            else
            {
                ePanelType = PanelType.ViewOfOther;
            }
        }
        else
        {
            ePanelType = PanelType.Upload;
        }
        emptyUploadPhoto.SetActive(ePanelType == PanelType.Upload);
        emptyViewPhoto.SetActive(ePanelType != PanelType.Upload);
        btnUpload.gameObject.SetActive(ePanelType == PanelType.ViewOfSelf);
        btnDelPhoto.gameObject.SetActive(ePanelType == PanelType.ViewOfSelf);

        if (ePanelType != PanelType.Upload)
        {
            goLoadingTxt.SetActive(true);
            // Starts on the newest entry, the top index, which the counter shows as 1/Count. The
            // loading text stays until LoadImgByUrl applies the image.
            iCurIdx = (byte)(this.listAlbum.Count - 1);
            RenderPhoto(iCurIdx);
        }
        else
        {
            goLoadingTxt.SetActive(false);
            rawImgPhoto.color = new Color(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// 准备面板
    /// </summary>
    private void PreparePanel()
    {
        if (!dLikedIdx.ContainsKey(GlobalData.spriteData.userID))
        {
            dLikedIdx.Add(GlobalData.spriteData.userID, new List<byte>());
        }
        // The image starts black, so no texture from an earlier opening shows before a load
        // completes.
        rawImgPhoto.color = new Color(0f, 0f, 0f);
    }

    /// <summary>
    /// 重置面板
    /// </summary>
    private void ResetPanel()
    {
        inputFieldAddDesc.text = string.Empty;
        sCurSelPhotoPath = string.Empty;
        txtTips.text = "点击屏幕，上传照片";
        // Passes the current album size back to the home page only when that page is active.
        if (panelHomePage.activeSelf)
        {
            panelHomePage.GetComponent<UIHomePage>().RefreshPhotoPreview((byte)listAlbum.Count);
        }
    }

    /// <summary>
    /// 是否是自己打开的
    /// </summary>
    private bool IsOpenBySelf()
    {
        return GlobalData.spriteData.userID == GlobalData.nameCard.userID;
    }

    /// <summary>
    /// 渲染照片
    /// </summary>
    private void RenderPhoto(byte idx)
    {
        // 渲染图片
        bRendering = true;
        StartCoroutine(LoadImgByUrl(listAlbum[idx].url, rawImgPhoto));

        // 当前照片第几张
        txtCurIndex.text = (listAlbum.Count - idx).ToString() + "/" + listAlbum.Count.ToString();

        // 更新日期与描述
        if (listAlbum[idx].content == string.Empty)
        {
            txtDate.text = string.Empty;
            txtContent.text = GlobalTools.ConvertStringToDateTime(listAlbum[idx].uploadTime.ToString());
        }
        else
        {
            txtDate.text = GlobalTools.ConvertStringToDateTime(listAlbum[idx].uploadTime.ToString());
            txtContent.text = listAlbum[idx].content;
        }
        
        btnLike.GetComponentInChildren<Text>().text = listAlbum[idx].likeCnt.ToString();
        if (dLikedIdx[GlobalData.spriteData.userID].Contains(iCurIdx))
        {
            GlobalTools.GetComponentInChildrenByName<Image>("Img_Heart", btnLike.transform).sprite = Resources.Load<Sprite>("Btns/BtnLiked");
        }
        else
        {
            GlobalTools.GetComponentInChildrenByName<Image>("Img_Heart", btnLike.transform).sprite = Resources.Load<Sprite>("Btns/BtnLike");
        }
    }

    /// <summary>
    /// 调起相册&调起相机回调
    /// </summary>
    private void CameraAndGalleryCB(string path)
    {
        // A null path leaves any earlier selection and preview as they were.
        if (path != null)
        {
            sCurSelPhotoPath = path;
            StartCoroutine(LoadImgByFilePath(path, rawImgPhoto));
            txtTips.text = "点击屏幕，重新选择";
        }
    }

    /// <summary>
    /// 压缩照片
    /// </summary>
    public void CompressPicture(string imagePath, System.Action<string> action)
    {
        System.IO.FileInfo file = new System.IO.FileInfo(imagePath);
        // Integer division by 1024 rounds down to whole kilobytes. Example: 600,000 bytes gives
        // 585, which is above 512, so the file is compressed; 524,800 bytes gives 512 and is
        // uploaded as is.
        if (file.Length / 1024 > limitI)
        {
            StartCoroutine(Compress(imagePath, (str) =>
            {
                action(str);
            }));
            return;
        }
        CompressPictureCB(imagePath);
    }

    /// <summary>
    /// 真.压缩照片
    /// </summary>
    private IEnumerator Compress(string imagePath, System.Action<string> action)
    {
        // 压缩质量
        int qualityI = 17;
        WWW www = new WWW("file:///" + imagePath);
        yield return www;
        if (www.error != null)
        {
            action(null);
            yield break;
        }

        // 替换文件
        Texture2D tex2d = www.texture;
        // Re-encodes the image as JPEG at quality 17 and overwrites the original file, so the
        // upload reads the smaller file from the same path.
        byte[] bts = tex2d.EncodeToJPG(qualityI);
        System.IO.File.WriteAllBytes(imagePath, bts);

        // 通知压缩成功
        action(imagePath);
    }

    /// <summary>
    /// 压缩照片回调 | 放在这里因为要上传照片
    /// </summary>
    private void CompressPictureCB(string path)
    {
        if (path == null)
        {
            goUploadingPhoto.SetActive(false);
            return;
        }
        goUploadingPhoto.GetComponentInChildren<Text>().text = "正在上传  0%";
        // Uploads through NIM.Nos. Progress goes to ProgressCallback, and the result with the file
        // URL goes to FileUploadCallback.
        NIM.Nos.NosAPI.Upload2(path, "Avatar", FileUploadCallback, ProgressCallback, null);
    }

    /// <summary>
    /// 渲染照片 | Url
    /// </summary>
    private IEnumerator LoadImgByUrl(string sUrl, RawImage rawImg)
    {
        WWW www = new WWW(sUrl);
        yield return www;
        // Cleared as soon as the download completes, whatever its outcome, so navigation is
        // unblocked.
        bRendering = false;
        // If Upload mode was entered during the download, the texture is not applied and the black
        // upload background stays.
        if (ePanelType != PanelType.Upload)
        {
            rawImg.texture = www.texture;

            // Fits the image to a panel 1334 units high whose width follows the screen aspect;
            // fPanelRate reduces to Screen.height / Screen.width. Example: a 750x1334 screen gives
            // width 750 and rate 1.779. A 1000x800 photo has rate 0.8, which is smaller, so it
            // fills the width at 750x600.
            float fPanelWidth = (1334f * Screen.width) / Screen.height;
            float fPanelRate = 1334f / fPanelWidth;
            float fPhotoRate = (float)rawImg.texture.height / rawImg.texture.width;
            if (fPanelRate > fPhotoRate)    // 宽占满
            {
                rawImg.GetComponent<RectTransform>().sizeDelta = new Vector2(fPanelWidth, fPanelWidth * fPhotoRate);
            }
            else if (fPanelRate < fPhotoRate)   // 高占满
            {
                rawImg.GetComponent<RectTransform>().sizeDelta = new Vector2(1334f / fPhotoRate, 1334f);
            }
            else    // 宽高一样，等比占满
            {
                rawImg.GetComponent<RectTransform>().sizeDelta = new Vector2(fPanelWidth, 1334f);
            }

            rawImg.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f);
            rawImg.color = new Color(1f, 1f, 1f);
            if (goLoadingTxt.activeSelf)
            {
                goLoadingTxt.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 渲染照片 | FilePath
    /// </summary>
    private IEnumerator LoadImgByFilePath(string sFilePath, RawImage rawImg)
    {
        // Uses the same fit-to-panel sizing as LoadImgByUrl but applies it in any mode, since it
        // previews the picked upload file.
        WWW www = new WWW("file://" + sFilePath);
        yield return www;
        rawImg.texture = www.texture;
        float fPanelWidth = (1334f * Screen.width) / Screen.height;
        float fPanelRate = 1334f / fPanelWidth;
        float fPhotoRate = (float)rawImg.texture.height / rawImg.texture.width;
        if (fPanelRate > fPhotoRate)    // 宽占满
        {
            rawImg.GetComponent<RectTransform>().sizeDelta = new Vector2(fPanelWidth, fPanelWidth * fPhotoRate);
        }
        else if (fPanelRate < fPhotoRate)   // 高占满
        {
            rawImg.GetComponent<RectTransform>().sizeDelta = new Vector2(1334f / fPhotoRate, 1334f);
        }
        else    // 宽高一样，等比占满
        {
            rawImg.GetComponent<RectTransform>().sizeDelta = new Vector2(fPanelWidth, 1334f);
        }

        rawImg.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f);
        rawImg.color = new Color(1f, 1f, 1f);
    }
}
