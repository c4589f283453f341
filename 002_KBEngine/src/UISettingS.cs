/*
 * A settings panel. Its buttons open sub-panels, show confirm dialogs, or open bottom choice
 * dialogs tagged with DlgDef numbers, and the clicks on those dialogs come back through DlgEvents
 * to be dispatched by tag. A new home page photo comes from the camera or the gallery. It is
 * re-encoded as a small JPEG if its file is over the KB limit, uploaded with NosAPI.Upload2, and
 * its URL is then fired to KBEngine as "ModifyHomePagePhoto". Changes to the notice type and the
 * notice phone number are also fired to KBEngine, and the matching reply handlers update
 * GlobalData.nameCard and the labels. Logging out and changing the password both disable
 * auto-login and call CAppMgr.LoginOutServer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using NIM.Nos;

public class UISettingS : MonoBehaviour
{
    //面板
    public GameObject panelModifyCharacter;
    public GameObject panelModifyNamecard;
    public GameObject panelViewPact;
    public GameObject panelTalkToPelveVex;
    public GameObject panelAboutPelveVex;
    //按钮
    public Button btnBack;
    public Button btnSetHomePagePhoto;
    public Button btnSelCharacter;
    public Button btnModifyPwd;
    public Button btnModifyNameCard;
    public Button btnOrderNoticeType;
    public Text txtCurNoticeType;
    public Button btnOrderNoticeTel;
    public Text txtCurNoticeTel;
    public Button btnPact;
    public Button btnTalkToPelveVex;
    public Button btnAboutPelveVex;
    public Button btnExitLogin;
    //正在上传预约图片提示
    public GameObject goUploadingPhoto;
    //设置预约通知电话
    public GameObject goSetOrderNoticeTel;
    public InputField inputFieldOrderNoticeTel;
    public Button btnOrderNoticeTelDlgCancel;
    public Button btnOrderNoticeTelDlgOk;

    //照片尺寸最小值
    int limitI = 512;

    //------------------------------------------------------
    // Unity 方法
    //------------------------------------------------------
    private void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnSetHomePagePhoto.onClick.AddListener(OnClickSetHomePagePhotoBtn);
        btnSelCharacter.onClick.AddListener(OnClickSelCharacterBtn);
        btnModifyPwd.onClick.AddListener(OnClickModifyPwdBtn);
        btnModifyNameCard.onClick.AddListener(OnClickModifyNameCardBtn);
        btnOrderNoticeType.onClick.AddListener(OnClickOrderNoticeTypeBtn);
        btnOrderNoticeTel.onClick.AddListener(OnClickOrderNoticeTelBtn);
        btnPact.onClick.AddListener(OnClickPactBtn);
        btnTalkToPelveVex.onClick.AddListener(OnClickTalkToPelveVexBtn);
        btnAboutPelveVex.onClick.AddListener(OnClickAboutPelveVexBtn);
        btnExitLogin.onClick.AddListener(OnClickExitLoginBtn);
        btnOrderNoticeTelDlgCancel.onClick.AddListener(OnClickOrderNoticeTelDlgCancelBtn);
        btnOrderNoticeTelDlgOk.onClick.AddListener(OnClickOrderNoticeTelDlgOkBtn);

        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
        // The third argument names a method of this object, so the public reply handlers below
        // must keep these exact names.
        KBEngine.Event.registerOut("OnModifyHomePagePhoto", this, "OnModifyHomePagePhoto");
        KBEngine.Event.registerOut("OnChangeOrderNoticeType", this, "OnChangeOrderNoticeType");
        KBEngine.Event.registerOut("OnSetOrderNoticeTel", this, "OnSetOrderNoticeTel");

        PreparePanel();
    }

    private void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnSetHomePagePhoto.onClick.RemoveListener(OnClickSetHomePagePhotoBtn);
        btnSelCharacter.onClick.RemoveListener(OnClickSelCharacterBtn);
        btnModifyPwd.onClick.RemoveListener(OnClickModifyPwdBtn);
        btnModifyNameCard.onClick.RemoveListener(OnClickModifyNameCardBtn);
        btnOrderNoticeType.onClick.RemoveListener(OnClickOrderNoticeTypeBtn);
        btnOrderNoticeTel.onClick.RemoveListener(OnClickOrderNoticeTelBtn);
        btnPact.onClick.RemoveListener(OnClickPactBtn);
        btnTalkToPelveVex.onClick.RemoveListener(OnClickTalkToPelveVexBtn);
        btnAboutPelveVex.onClick.RemoveListener(OnClickAboutPelveVexBtn);
        btnExitLogin.onClick.RemoveListener(OnClickExitLoginBtn);
        btnOrderNoticeTelDlgCancel.onClick.RemoveListener(OnClickOrderNoticeTelDlgCancelBtn);
        btnOrderNoticeTelDlgOk.onClick.RemoveListener(OnClickOrderNoticeTelDlgOkBtn);

        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
        KBEngine.Event.deregisterOut(this);

        ResetPanel();
    }


    private void Update()
    {
        // Escape closes settings only when none of the five sub-panels is open. This stops the
        // back key on a sub-panel from also closing this panel.
        if(this.gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape) && panelAboutPelveVex.activeSelf == false && panelModifyCharacter.activeSelf == false && panelModifyNamecard.activeSelf == false && panelTalkToPelveVex.activeSelf == false && panelViewPact.activeSelf == false)
        {
            OnClickBackBtn();
        }
    }

    //------------------------------------------------------
    // 自定义方法
    //------------------------------------------------------
    //点击返回按钮
    private void OnClickBackBtn()
    {
        this.gameObject.SetActive(false);
    }

    //点击设置主页背景墙按钮
    private void OnClickSetHomePagePhotoBtn()
    {
        //弹出pad对话框：拍照、相册、取消
        GameObject preBtmDlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject newBtmDlg = Instantiate(preBtmDlg, this.transform);
        BtmDlgCtl ctlBtmDlg = newBtmDlg.GetComponent<BtmDlgCtl>();
        // DLG13 tags the photo-source dialog. In OnClickBtmDlgBtns, index 1 means camera and index
        // 2 means gallery.
        ctlBtmDlg.MoveIn("拍照", "相册", "取消", new Color(0f, 0.478f, 1f, 1f), new Color(0f, 0.478f, 1f, 1f), new Color(0f, 0.478f, 1f, 1f), DlgDef.DLG13, false);
    }

    //点击更换角色按钮
    private void OnClickSelCharacterBtn()
    {
        panelModifyCharacter.SetActive(true);
    }

    //点击修改密码按钮
    private void OnClickModifyPwdBtn()
    {
        //打开修改密码对话框
        GameObject preMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
        GameObject newMdlDlg2 = Instantiate(preMdlDlg2, this.transform);
        MdlDlg2Ctl ctlMdlDlg2 = newMdlDlg2.GetComponent<MdlDlg2Ctl>();
        // DLG9 is handled in OnClickMdlDlg2BtnRight. It runs only when the right-hand "continue"
        // button is pressed.
        ctlMdlDlg2.Show("提示", "修改密码将退出登录，要继续吗？", "取消", "继续", DlgDef.DLG9, true);
    }

    //点击修改名片按钮
    private void OnClickModifyNameCardBtn()
    {
        panelModifyNamecard.SetActive(true);
    }

    //点击预约通知方式按钮
    private void OnClickOrderNoticeTypeBtn()
    {
        //弹出pad对话框：电话 + 短信、只短信、取消
        GameObject preBtmDlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject newBtmDlg = Instantiate(preBtmDlg, this.transform);
        BtmDlgCtl ctlBtmDlg = newBtmDlg.GetComponent<BtmDlgCtl>();
        // For DLG17, the button index itself is sent as the notice type. UpdateCurOrderNoticeType
        // shows 1 as phone plus SMS and any other value as SMS only.
        ctlBtmDlg.MoveIn("电话 + 短信", "只短信", "取消", new Color(0.996f, 0.172f, 0.333f, 1f), new Color(0f, 0.478f, 1f, 1f), new Color(0f, 0.478f, 1f, 1f), DlgDef.DLG17, false);
    }

    //点击预约通知电话
    private void OnClickOrderNoticeTelBtn()
    {
        goSetOrderNoticeTel.SetActive(true);
        // The input is pre-filled with the current number each time the small dialog is opened.
        inputFieldOrderNoticeTel.text = GlobalData.nameCard.orderNoticeTel;
    }

    //点击条款与隐私按钮
    private void OnClickPactBtn()
    {
        panelViewPact.SetActive(true);
    }

    //点击与灵说按钮
    private void OnClickTalkToPelveVexBtn()
    {
        panelTalkToPelveVex.SetActive(true);
    }

    //点击关于与灵按钮
    private void OnClickAboutPelveVexBtn()
    {
        panelAboutPelveVex.SetActive(true);
    }

    //点击退出登录按钮
    private void OnClickExitLoginBtn()
    {
        //打开退出登录对话框
        GameObject preMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
        GameObject newMdlDlg2 = Instantiate(preMdlDlg2, this.transform);
        MdlDlg2Ctl ctlMdlDlg2 = newMdlDlg2.GetComponent<MdlDlg2Ctl>();
        ctlMdlDlg2.Show("与灵", "要退出登录吗？", "取消", "确定", DlgDef.DLG10, true);
    }

    //点击预约通知电话对话框取消按钮
    private void OnClickOrderNoticeTelDlgCancelBtn()
    {
        goSetOrderNoticeTel.SetActive(false);
    }

    //点击预约通知电话对话框OK按钮
    private void OnClickOrderNoticeTelDlgOkBtn()
    {
        // Only numbers accepted by IsAllowableTel are sent. The dialog stays open until the server
        // reply reaches OnSetOrderNoticeTel, which closes it.
        if (GlobalTools.IsAllowableTel(inputFieldOrderNoticeTel.text))
        {
            KBEngine.Event.fireIn("SetOrderNoticeTel", inputFieldOrderNoticeTel.text);
        }
        else
        {
            GameObject preErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject newErrorTips = Instantiate(preErrorTips, this.transform);
            ErrorTipsCtl ctlErrorTips = newErrorTips.GetComponent<ErrorTipsCtl>();
            ctlErrorTips.Show("手机号码格式错误", 0.125f, 1f, 0.25f);
        }
    }

    //点击底部对话框按钮
    private void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        //底部对话框：更换主页背景墙、预约通知方式
        if (dlgNo == DlgDef.DLG13 && idx == 1)//拍照
        {
            // The camera is opened only when permission is already granted. Otherwise the user
            // gets either a DLG11 dialog, whose right button opens the system settings, or a plain
            // tip when settings cannot be opened. The gallery branch below has no permission check
            // here.
            if (NativeCamera.CheckPermission() != NativeCamera.Permission.Granted)
            {
                if (NativeCamera.CanOpenSettings())
                {
                    GameObject preMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
                    GameObject newMdlDlg2 = Instantiate(preMdlDlg2, this.transform);
                    MdlDlg2Ctl ctlMdlDlg2 = newMdlDlg2.GetComponent<MdlDlg2Ctl>();
                    ctlMdlDlg2.Show("与灵", "请在手机设置中打开与灵相机权限~", "取消", "打开设置", DlgDef.DLG11, true);
                }
                else
                {
                    GameObject preErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                    GameObject newErrorTips = Instantiate(preErrorTips, this.transform);
                    ErrorTipsCtl ctlErrorTips = newErrorTips.GetComponent<ErrorTipsCtl>();
                    ctlErrorTips.Show("请在手机设置中打开与灵相机权限~", 0.125f, 1f, 0.25f);
                }
            }
            else
            {
                NativeCamera.TakePicture(CameraAndGalleryCB, limitI);
            }
        }
        else if (dlgNo == DlgDef.DLG13 && idx == 2)//相册
        {
            NativeGallery.GetImageFromGallery(CameraAndGalleryCB, "选择一张图片", "image/*", limitI);
        }

        // This is a separate check from the DLG13 branches above. Since a dialog has one number,
        // at most one of them acts.
        if (dlgNo == DlgDef.DLG17)
        {
            if (idx == 1 || idx == 2)
            {
                KBEngine.Event.fireIn("ChangeOrderNoticeType", idx);
            }
        }
    }

    //点击中间对话框按钮
    private void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        //中间对话框：退出登录、修改密码、打开设置
        if (dlgNo == DlgDef.DLG10)
        {
            // Logging out clears the saved phone number and password and disables auto-login.
            // Changing the password only disables auto-login and sets bLoadStartSceneByModifyPwd.
            // The app manager is found by its instance name "AppMgr(Clone)", so renaming that
            // object breaks both paths.
            GlobalPrefs.SetAutoLoginTelAndPwd(string.Empty, string.Empty);
            GlobalPrefs.SetAutoLogin(false);
            GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
        }
        else if (dlgNo == DlgDef.DLG9)
        {
            GlobalPrefs.SetAutoLogin(false);
            GlobalData.bLoadStartSceneByModifyPwd = true;
            GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
        }
        else if (dlgNo == DlgDef.DLG11)
        {
            NativeCamera.OpenSettings();
        }
    }

    //设置主页背景墙成功回调
    public void OnModifyHomePagePhoto(string sUrl)
    {
        // Only the stored URL is updated here. The indicator and the success tip are handled by
        // the upload callbacks.
        GlobalData.nameCard.homePagePhoto = sUrl;
    }

    //修改预约通知
    public void OnChangeOrderNoticeType(byte iType)
    {
        GlobalData.nameCard.orderNoticeType = iType;
        UpdateCurOrderNoticeType();
    }

    //设置预约通知电话为sTel成功
    public void OnSetOrderNoticeTel(string sTel)
    {
        GlobalData.nameCard.orderNoticeTel = sTel;
        txtCurNoticeTel.text = sTel;
        goSetOrderNoticeTel.SetActive(false);

        GameObject preErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject newErrorTips = Instantiate(preErrorTips, this.transform);
        ErrorTipsCtl ctlErrorTips = newErrorTips.GetComponent<ErrorTipsCtl>();
        ctlErrorTips.Show("修改成功~", 0.125f, 1f, 0.25f);
    }

    //文件上传回调函数
    void FileUploadCallback(int rescode, string avatar)
    {
        if (rescode == 200)
        {
            // The upload callbacks queue their work with Loom.QueueOnMainThread, so Unity objects
            // and KBEngine events are touched only on the main thread. A failed upload just hides
            // the uploading indicator and shows no message.
            Loom.QueueOnMainThread(() =>
            {
                KBEngine.Event.fireIn("ModifyHomePagePhoto", avatar);
            });
        }
        else
        {
            //上传失败
            Loom.QueueOnMainThread(() =>
            {
                goUploadingPhoto.SetActive(false);
            });
        }
    }

    //上传进度回调
    void ProgressCallback(ProgressData prgData)
    {
        // The percentage is computed in floats and then truncated, so 300 of 1200 bytes gives 25.
        // Values below 100 update the label.
        int iProgress = (int)((float)prgData.CurrentSize / (float)prgData.TotalSize * 100);

        if (iProgress < 100)
        {
            Loom.QueueOnMainThread(() =>
            {
                goUploadingPhoto.GetComponentInChildren<Text>().text = "" + "正在上传" + "  " + iProgress + "%";
            });
        }
        else
        {
            Loom.QueueOnMainThread(() =>
            {
                // At 100% the indicator is hidden and the success tip is shown. The activeSelf
                // guard makes repeated 100% reports show the tip only once. The tip appears once
                // the upload completes, before the server's reply reaches OnModifyHomePagePhoto.
                if (goUploadingPhoto.activeSelf == true)
                {
                    goUploadingPhoto.SetActive(false);
                    GameObject preErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                    GameObject newErrorTips = Instantiate(preErrorTips, this.transform);
                    ErrorTipsCtl ctlErrorTips = newErrorTips.GetComponent<ErrorTipsCtl>();
                    ctlErrorTips.Show("新的主页背景墙上传成功~", 0.125f, 1f, 0.25f);
                }
            });
        }
    }

    private void PreparePanel()
    {
        // The labels are refilled from GlobalData every time the panel is enabled.
        UpdateCurOrderNoticeType();
        txtCurNoticeTel.text = GlobalData.nameCard.orderNoticeTel;
    }

    private void ResetPanel()
    {
    }

    //拍照或图片选择的回调
    private void CameraAndGalleryCB(string path)
    {
        // A null path means no image was returned, and in that case nothing happens. Otherwise the
        // indicator shows the compressing text until CompressPictureCB switches it to the upload
        // progress.
        if (path != null)
        {
            goUploadingPhoto.GetComponentInChildren<Text>().text = "正在压缩";
            goUploadingPhoto.SetActive(true);

            CompressPicture(path, CompressPictureCB);
        }
    }

    //更新当前预约通知模式
    void UpdateCurOrderNoticeType()
    {
        // 1 is shown as phone plus SMS, and every other value as SMS only.
        txtCurNoticeType.text = GlobalData.nameCard.orderNoticeType == 1 ? "电话 + 短信" : "只短信";
    }

    //压缩图片
    public void CompressPicture(string imagePath, System.Action<string> action)
    {
        FileInfo localImage = new FileInfo(imagePath);

        // The size is in whole KB using integer division. A 600,000-byte file gives 585 KB, which
        // is over 512, so it is compressed. A 500,000-byte file gives 488 KB and is uploaded as it
        // is. The small-file branch calls CompressPictureCB directly instead of the passed action.
        if (localImage.Length / 1024 > limitI)
        {
            UnityEngine.Debug.Log("开始压缩，图片原始大小为：" + localImage.Length / 1024 + "KB");
            StartCoroutine(Compress(imagePath, (str)=> {
                action(str);
            }));
        }
        else
        {
            CompressPictureCB(imagePath);
        }
    }

    private void CompressPictureCB(string path)
    {
        // Compress passes null when the file could not be loaded. In that case the indicator is
        // hidden and nothing is uploaded.
        if (path == null)
        {
            goUploadingPhoto.SetActive(false);
            return;
        }
        goUploadingPhoto.GetComponentInChildren<Text>().text = "" + "正在上传" + "  0%";
        // The file at path is uploaded with progress reported to ProgressCallback and the result
        // to FileUploadCallback.
        NosAPI.Upload2(path, "Avatar", FileUploadCallback, ProgressCallback, null);
    }

    IEnumerator Compress(string imagePath, System.Action<string> action)
    {
        // The image is loaded through a file URL, re-encoded as JPEG at quality 17 on the 0 to 100
        // scale, and written back over the original file. The same path is then handed to the
        // callback.
        int qualityI = 17;
        WWW www = new WWW("file:///" + imagePath);
        yield return www;
        if (www.error != null)
        {
            action(null);
        }
        else
        {
            Texture2D resTexture2D = www.texture;
            byte[] jpgData = resTexture2D.EncodeToJPG(qualityI);
            File.WriteAllBytes(imagePath, jpgData);
            action(imagePath);
        }
    }
}
