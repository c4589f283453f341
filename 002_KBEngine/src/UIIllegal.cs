/*
 * Drives a panel with four sub-views that one button cycles through: server counters, a list of
 * illegal items, a notice editor and an avatar-pool uploader. Button clicks either fire KBEngine
 * input events or open confirmation dialogs. Server replies come back through the public handlers
 * registered by name in OnEnable; these rebuild rows, update counters and pop a short tip.
 * Confirmed dialogs return through OnClickMdlDlg2BtnRight, which picks the request by dialog
 * number. An avatar is first uploaded through NIM Nos, and only the reference returned by the
 * upload is then sent to the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIIllegal : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared by every instance; it is sent with DelFromIllegalList when a DLG41
    /// dialog is confirmed. Nothing in this class assigns it.
    /// </summary>
    public static ulong uCurSelDBID = 0;

    public GameObject prefabIllegalItem;

    public Button btnBack;
    public Button btnSwitch;
        public GameObject goEmptyWatchDog;
        public GameObject goEmptyCashOut;
        public GameObject goEmptyPelveVexNotice;
        public GameObject goEmptyAvatarPool;
    public Text txtOnlineCnt;
    public Text txtSpriteCnt;
    public Text txtAvatarPool;
    public Button btnRefreshWatchDog;
    public Button btnRefreshCashOut;

    public Transform transContent;

    public InputField inputFieldPelveVexNotice;
    public Button btnLocalPreview;
    public Button btnSetPelveVexNotice;
    public Button btnClearPelveVexNotice;
    public Button btnViewPelveVexNotice;
    
    public Text txtCurAvatarCnt;
    public RawImage rawImgAvatar;
    public Button btnSelAvatar;
    public Button btnUploadAvatar;

    /// <summary>
    /// Counts Switch clicks; its value modulo 4 picks the visible sub-view.
    /// </summary>
    int iClickCnt;
    /// <summary>
    /// Rows made by OnReqIllegalList, kept so they can be destroyed on refresh or on single
    /// deletion.
    /// </summary>
    List<GameObject> goItemList = new List<GameObject>();
    
    /// <summary>
    /// Every listener added here is removed in OnDisable, so hiding and reshowing the panel never
    /// stacks duplicate handlers.
    /// </summary>
    void OnEnable() {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnSwitch.onClick.AddListener(OnClickSwitchBtn);
        btnRefreshWatchDog.onClick.AddListener(OnClickRefreshWatchDogBtn);
        btnRefreshCashOut.onClick.AddListener(OnClickRefreshCashOutBtn);
        btnLocalPreview.onClick.AddListener(OnClickLocalPreviewBtn);
        btnSetPelveVexNotice.onClick.AddListener(OnClickSetPelveVexNoticeBtn);
        btnClearPelveVexNotice.onClick.AddListener(OnClickClearPelveVexNoticeBtn);
        btnViewPelveVexNotice.onClick.AddListener(OnClickViewPelveVexNoticeBtn);
        btnSelAvatar.onClick.AddListener(OnClickSelAvatarBtn);
        btnUploadAvatar.onClick.AddListener(OnClickUploadAvatarBtn);

        // registerOut binds by method-name string, so these strings must keep matching the public
        // handler names below.
        KBEngine.Event.registerOut("OnReqIllegalList", this, "OnReqIllegalList");
        KBEngine.Event.registerOut("OnDelFromIllegalList", this, "OnDelFromIllegalList");
        KBEngine.Event.registerOut("OnCallWatchDog", this, "OnCallWatchDog");
        KBEngine.Event.registerOut("OnSetPelveVexNotice", this, "OnSetPelveVexNotice");
        KBEngine.Event.registerOut("OnAddAvatarToPool", this, "OnAddAvatarToPool");

        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
    }

    void OnDisable() {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnSwitch.onClick.RemoveListener(OnClickSwitchBtn);
        btnRefreshWatchDog.onClick.RemoveListener(OnClickRefreshWatchDogBtn);
        btnRefreshCashOut.onClick.RemoveListener(OnClickRefreshCashOutBtn);
        btnLocalPreview.onClick.RemoveListener(OnClickLocalPreviewBtn);
        btnSetPelveVexNotice.onClick.RemoveListener(OnClickSetPelveVexNoticeBtn);
        btnClearPelveVexNotice.onClick.RemoveListener(OnClickClearPelveVexNoticeBtn);
        btnViewPelveVexNotice.onClick.RemoveListener(OnClickViewPelveVexNoticeBtn);
        btnSelAvatar.onClick.RemoveListener(OnClickSelAvatarBtn);
        btnUploadAvatar.onClick.RemoveListener(OnClickUploadAvatarBtn);

        // Removes all KBEngine out registrations held by this object in one call.
        KBEngine.Event.deregisterOut(this);

        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
    }

    void OnClickBackBtn() {
        gameObject.SetActive(false);
    }

    void OnClickSwitchBtn() {
        // The count starts at 0, so the first click shows the cash-out view (1 % 4 == 1) and the
        // fourth click returns to the watch-dog view (4 % 4 == 0).
        iClickCnt++;

        if (iClickCnt % 4 == 0) {
            goEmptyWatchDog.SetActive(true);
            goEmptyCashOut.SetActive(false);
            goEmptyPelveVexNotice.SetActive(false);
            goEmptyAvatarPool.SetActive(false);
        }
        else if (iClickCnt % 4 == 1) {
            goEmptyWatchDog.SetActive(false);
            goEmptyCashOut.SetActive(true);
            goEmptyPelveVexNotice.SetActive(false);
            goEmptyAvatarPool.SetActive(false);
        }
        else if (iClickCnt % 4 == 2) {
            goEmptyWatchDog.SetActive(false);
            goEmptyCashOut.SetActive(false);
            goEmptyPelveVexNotice.SetActive(true);
            goEmptyAvatarPool.SetActive(false);
        }
        else if (iClickCnt % 4 == 3) {
            goEmptyWatchDog.SetActive(false);
            goEmptyCashOut.SetActive(false);
            goEmptyPelveVexNotice.SetActive(false);
            goEmptyAvatarPool.SetActive(true);
        }
    }

    void OnClickRefreshWatchDogBtn() {
        KBEngine.Event.fireIn("CallWatchDog");
    }

    void OnClickRefreshCashOutBtn() {
        KBEngine.Event.fireIn("ReqIllegalList");
    }

    void OnClickLocalPreviewBtn() {
        // Trim rejects whitespace-only input, but the untrimmed text is what gets previewed.
        if (inputFieldPelveVexNotice.text.Trim() == string.Empty) {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject goInstance = Instantiate(goErrorTips, transform);
            goInstance.GetComponent<ErrorTipsCtl>().Show("请输入公告内容");
        }
        else {
            GameObject goMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1") as GameObject;
            GameObject goInstance = Instantiate(goMdlDlg1, transform);
            // Preview is local only: the text goes into a one-button DLG48 dialog and nothing is
            // sent to the server.
            goInstance.GetComponent<MdlDlg1Ctl>().Show("<color=#ff0027ff>与灵公告</color>", inputFieldPelveVexNotice.text, "<color=#000000ff>好的</color>", DlgDef.DLG48);
        }
    }

    void OnClickSetPelveVexNoticeBtn() {
        if (inputFieldPelveVexNotice.text.Trim() == string.Empty) {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject goInstance = Instantiate(goErrorTips, transform);
            goInstance.GetComponent<ErrorTipsCtl>().Show("请输入公告内容");
        }
        else {
            GameObject goMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2") as GameObject;
            GameObject goInstance = Instantiate(goMdlDlg2, transform);
            // Nothing is sent yet; the request goes out only when the right button of this DLG49
            // dialog is pressed.
            goInstance.GetComponent<MdlDlg2Ctl>().Show("警告", "要发布这条公告吗？", "取消", "<color=#ff0027ff>确定</color>", DlgDef.DLG49);
        }
    }

    void OnClickClearPelveVexNoticeBtn() {
        GameObject goMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2") as GameObject;
        GameObject goInstance = Instantiate(goMdlDlg2, transform);
        // Like publishing, clearing waits for the right button of the DLG50 dialog.
        goInstance.GetComponent<MdlDlg2Ctl>().Show("警告", "要清除现在的公告吗？", "取消", "<color=#ff0027ff>确定</color>", DlgDef.DLG50);
    }

    void OnClickViewPelveVexNoticeBtn() {
        KBEngine.Event.fireIn("GetPelveVexNotice");
    }

    void OnClickSelAvatarBtn() {
        // Picking an image is left to GenAvatar on the avatar-pool view; OnClickUploadAvatarBtn
        // reads the chosen path from GlobalData.avatarFilePath.
        goEmptyAvatarPool.GetComponent<GenAvatar>().OpenAlbum();
    }

    void OnClickUploadAvatarBtn() {
        if (GlobalData.avatarFilePath != string.Empty) {
            btnUploadAvatar.GetComponentInChildren<Text>().text = "请稍候...";
            // Disabling the Button component blocks repeat uploads until FileUploadCallback, on
            // failure, or OnAddAvatarToPool, on success, turns it back on.
            btnUploadAvatar.enabled = false;
            NIM.Nos.NosAPI.Upload2(GlobalData.avatarFilePath, "Avatar", FileUploadCallback, null, null);
        }
        else {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject goInstance = Instantiate(goErrorTips, transform);
            goInstance.GetComponent<ErrorTipsCtl>().Show("没有选择头像");
        }
    }

    #region RPC端口
    /// <summary>
    /// The right-button click of every two-button dialog arrives here, so dlgNo decides the action
    /// and any other number is ignored. This class never opens a DLG41 dialog itself.
    /// </summary>
    void OnClickMdlDlg2BtnRight(ushort dlgNo) {
        if (dlgNo == DlgDef.DLG41) {
            KBEngine.Event.fireIn("DelFromIllegalList", uCurSelDBID);
        }
        else if (dlgNo == DlgDef.DLG49) {
            // The text is read when the dialog is confirmed and sent untrimmed.
            KBEngine.Event.fireIn("SetPelveVexNotice", inputFieldPelveVexNotice.text);
        }
        else if (dlgNo == DlgDef.DLG50) {
            // Clearing reuses SetPelveVexNotice with an empty string, so OnSetPelveVexNotice
            // reports it the same way as a publish.
            KBEngine.Event.fireIn("SetPelveVexNotice", string.Empty);
        }
    }

    public void OnReqIllegalList(KBEngine.ILLEGAL_ITEM_LIST lIllegal) {
        // Old rows are destroyed first, so a refresh replaces the list instead of appending to it.
        foreach (GameObject go in goItemList) {
            Destroy(go);
        }
        goItemList.Clear();
        // An empty list still clears the old rows and shows a tip, so stale entries never remain.
        if (lIllegal.Count == 0) {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject goInstance = Instantiate(goErrorTips, transform);
            goInstance.GetComponent<ErrorTipsCtl>().Show("无");
        }
        else {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject goInstance = Instantiate(goErrorTips, transform);
            goInstance.GetComponent<ErrorTipsCtl>().Show("OK");

            foreach (KBEngine.ILLEGAL_ITEM IllegalItem in lIllegal) {
                GameObject go = Instantiate(prefabIllegalItem, transContent);
                go.GetComponent<IllegalItemCtl>().InitData(IllegalItem);
                goItemList.Add(go);
            }
        }
    }

    public void OnDelFromIllegalList(ulong dbID) {
        string sInfo = string.Empty;

        // A zero dbID signals failure; any positive value names the row to remove.
        if (dbID > 0) {
            sInfo = "操作成功";
            foreach (GameObject go in goItemList) {
                if (dbID == go.GetComponent<IllegalItemCtl>().dbID) {
                    Destroy(go);
                    goItemList.Remove(go);
                    // The break is required: removing from goItemList inside its own foreach would
                    // make the next iteration throw. Only the first row with a matching dbID is
                    // removed.
                    break;
                }
            }
        }
        else {
            sInfo = "操作失败，DBID: " + dbID.ToString();
        }

        GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject goInstance = Instantiate(goErrorTips, transform);
        goInstance.GetComponent<ErrorTipsCtl>().Show(sInfo);
    }

    public void OnCallWatchDog(KBEngine.WATCH_DOG oWatchDog) {
        // The three counters come straight from the WATCH_DOG reply; the tip confirms that the
        // refresh arrived.
        txtOnlineCnt.text = oWatchDog.iOlUserCnt.ToString();
        txtSpriteCnt.text = oWatchDog.iSpriteCnt.ToString();
        txtAvatarPool.text = oWatchDog.iAvatarPoolCnt.ToString();

        GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject goInstance = Instantiate(goErrorTips, transform);
        goInstance.GetComponent<ErrorTipsCtl>().Show("刷新成功");
    }

    public void OnSetPelveVexNotice() {
        GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject goInstance = Instantiate(goErrorTips, transform);
        goInstance.GetComponent<ErrorTipsCtl>().Show("公告修改成功");
    }

    public void OnAddAvatarToPool(ushort uCurAvatarCnt) {
        txtCurAvatarCnt.text = uCurAvatarCnt.ToString();

        GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject goInstance = Instantiate(goErrorTips, transform);
        goInstance.GetComponent<ErrorTipsCtl>().Show("成功放入池子");
        
        // Restores the label and re-enables the button that OnClickUploadAvatarBtn disabled, which
        // ends a successful upload round trip.
        btnUploadAvatar.GetComponentInChildren<Text>().text = "补  充";
        btnUploadAvatar.enabled = true;
    }
    #endregion

    /// <summary>
    /// rescode 200 counts as success; any other code only restores the button, so the user can
    /// retry with the same file.
    /// </summary>
    void FileUploadCallback(int rescode, string avatar) {
        if (rescode == 200) {
            // Both branches queue their work onto the main thread, so UI and KBEngine calls run
            // there whichever thread delivers this callback.
            Loom.QueueOnMainThread(() => {
                // Clearing the path means the next upload click shows the no-avatar tip until a
                // new image is picked; the button stays disabled until OnAddAvatarToPool.
                GlobalData.avatarFilePath = string.Empty;
                KBEngine.Event.fireIn("AddAvatarToPool", avatar);
            });
        } else {
            Loom.QueueOnMainThread(() => {
                btnUploadAvatar.GetComponentInChildren<Text>().text = "补  充";
                btnUploadAvatar.enabled = true;
            });
        }
    }
}
