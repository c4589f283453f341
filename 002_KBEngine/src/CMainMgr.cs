/*
 * Drives the main screen's reactions to connectivity, server, NIM and dialog events. Awake
 * subscribes handlers to CAppMgr, EngineEvents, KBEngine out-events and DlgEvents, and OnDestroy
 * removes each of them. When the network comes up, one of two things happens. With auto-login set,
 * the client logs in, OnLoginSuccessfully asks for the name card, and OnReqNameCard receives it.
 * Without it, the name card already in GlobalData is used. Both paths show panelLing, log into NIM
 * and run OnlineCheck. Modal dialogs are built from prefabs and tagged with a dialog number, and
 * the click handlers branch on that number. GlobalData.nameCard is the shared state that most
 * handlers read or overwrite.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using KBEngine;

public class CMainMgr : MonoBehaviour
{
    /// <summary>
    /// Status image whose child Text is rewritten for disconnection, reconnection and avatar
    /// initialisation. OnUpdateAvatar hides it, and so does a failed avatar upload.
    /// </summary>
    public GameObject imgNetworkError;
    public GameObject panelLing;
    public GameObject panelLingLoading;
    public GameObject panelWuC;
    public GameObject panelWuS;
    public GameObject panelReShowWait;
    public GameObject panelOrder;
    public GameObject panelPopUpDlg;
    public GameObject panelBindTel;

    #region unity events
    /// <summary>
    /// Subscribing in Awake, before Start begins network checking, means OnNetworkChanged already
    /// has a listener when the first result arrives.
    /// </summary>
    void Awake()
    {
        CAppMgr.OnNetworkChanged += OnNetworkChanged;
        CAppMgr.OnNIMLinkChanged += OnNIMLinkChanged;
        EngineEvents.OnScriptVersionNotMatch += OnScriptVersionNotMatch;
        EngineEvents.OnKicked += OnKicked;
        EngineEvents.OnLoginFailed += EngineEvents_OnLoginFailed;
        // registerOut binds an out-event name to a method name on this object, so each string must
        // match a public method below exactly. OnDestroy removes all of these bindings with a
        // single deregisterOut(this).
        KBEngine.Event.registerOut("OnLoginSuccessfully", this, "OnLoginSuccessfully");
        KBEngine.Event.registerOut("OnReqNameCard", this, "OnReqNameCard");
        KBEngine.Event.registerOut("OnReceiveNewOrder", this, "OnReceiveNewOrder");
        KBEngine.Event.registerOut("OnCommentOrder", this, "OnCommentOrder");
        KBEngine.Event.registerOut("OnMoneyGivenMe", this, "OnMoneyGivenMe");
        KBEngine.Event.registerOut("OnUpdateAvatar", this, "OnUpdateAvatar");
        KBEngine.Event.registerOut("OnRecvInviterAward", this, "OnRecvInviterAward");
        KBEngine.Event.registerOut("OnGetPelveVexNotice", this, "OnGetPelveVexNotice");
        KBEngine.Event.registerOut("OnRecvGift", this, "OnRecvGift");
        KBEngine.Event.registerOut("OnResetMyData", this, "OnResetMyData");

        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
        DlgEvents.OnClickMdlDlg2BtnLeft += OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
    }

    void Start()
    {
        // Finds CAppMgr by the exact instance name "AppMgr(Clone)". If no such object exists, Find
        // returns null and the GetComponent call throws.
        GameObject AppMgr = GameObject.Find("AppMgr(Clone)");
        CAppMgr scrAppMgr = AppMgr.GetComponent<CAppMgr>();
        scrAppMgr.StartCheckNetwork(1f);
    }

    /// <summary>
    /// Mirrors Awake one for one. Without it, the static events would keep invoking handlers on
    /// this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        CAppMgr.OnNetworkChanged -= OnNetworkChanged;
        CAppMgr.OnNIMLinkChanged -= OnNIMLinkChanged;
        EngineEvents.OnScriptVersionNotMatch -= OnScriptVersionNotMatch;
        EngineEvents.OnKicked -= OnKicked;
        EngineEvents.OnLoginFailed -= EngineEvents_OnLoginFailed;
        KBEngine.Event.deregisterOut(this);
        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;
        DlgEvents.OnClickMdlDlg2BtnLeft -= OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
    }
    #endregion

    #region button events
    /// <summary>
    /// Every single-button dialog raises the same event, so dlgNo identifies which dialog was
    /// closed.
    /// </summary>
    private void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        // These four dialogs come from the kick, failed-login and account-reset handlers below,
        // and each ends the session. Auto-login is cleared before logging out, so OnNetworkChanged
        // will not take its auto-login branch while the flag stays false.
        if (dlgNo == DlgDef.DLG22 || dlgNo == DlgDef.DLG28 || dlgNo == DlgDef.DLG42 || dlgNo == DlgDef.DLG63)
        {
            GlobalPrefs.SetAutoLogin(false);
            GameObject AppMgr = GameObject.Find("AppMgr(Clone)");
            CAppMgr scrAppMgr = AppMgr.GetComponent<CAppMgr>();
            scrAppMgr.LoginOutServer();
        }else if (dlgNo == DlgDef.DLG29)
        {
            // DLG29 is the version-mismatch dialog, and its only button opens the site in
            // GlobalData.sAppWebsite.
            Application.OpenURL(GlobalData.sAppWebsite);
        }
    }

    /// <summary>
    /// DLG39 is the low-score dialog, and its left button opens a second confirmation, DLG62.
    /// Cancelling DLG62 calls CheckScoreLessThan40, which shows DLG39 again. The user therefore
    /// cycles between the two dialogs until they confirm the reset or quit.
    /// </summary>
    private void OnClickMdlDlg2BtnLeft(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG39)
        {
            GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
            GameObject go_MdlDlg2 = Instantiate(resourceDlg, this.transform);
            MdlDlg2Ctl scr_MdlDlg2 = go_MdlDlg2.GetComponent<MdlDlg2Ctl>();
            scr_MdlDlg2.Show("提示", "这将使您的帐号恢复至初始状态",
                "取消", "确定", DlgDef.DLG62, true);
        }
        else if (dlgNo == DlgDef.DLG62)
        {
            CheckScoreLessThan40();
        }
    }

    /// <summary>
    /// Right-hand buttons do the following. DLG39 quits by logging out. DLG62 confirms the reset,
    /// which the server answers through OnResetMyData. DLG64 opens the phone-binding panel.
    /// </summary>
    private void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG39)
        {
            GlobalPrefs.SetAutoLogin(false);
            GameObject AppMgr = GameObject.Find("AppMgr(Clone)");
            CAppMgr scrAppMgr = AppMgr.GetComponent<CAppMgr>();
            scrAppMgr.LoginOutServer();
        }
        else if (dlgNo == DlgDef.DLG62)
        {
            KBEngine.Event.fireIn("ResetMyData");
        }
        else if (dlgNo == DlgDef.DLG64)
        {
            panelBindTel.SetActive(true);
            // Moving the panel to last sibling draws it above the dialogs that are instantiated
            // under the same parent.
            panelBindTel.transform.SetAsLastSibling();
        }
    }
    #endregion

    #region app events
    /// <summary>
    /// bOk true means the connection is up and the session should (re)start. False only updates the
    /// status image.
    /// </summary>
    private void OnNetworkChanged(bool bOk)
    {
        if (bOk)
        {
            //see if has autologin
            if (GlobalPrefs.IsAutoLogin())
            {
                //login, then onLoginSuccessfully, then onReqNameCard below
                string tel = GlobalPrefs.GetAutoLoginTelOrPwd(true);
                string pwd = GlobalPrefs.GetAutoLoginTelOrPwd(false);
                // Sends an empty byte array as the third argument. Success returns through
                // OnLoginSuccessfully, and failure through EngineEvents.OnLoginFailed.
                EngineUtils.Login(tel, pwd, Encoding.UTF8.GetBytes(string.Empty));
            }
            else
            {
                //has login out, or first open app with no autologin
                GlobalPrefs.SetAutoLogin(true);
                // Turns auto-login back on for later starts, then opens the main panel without
                // contacting the login server. This branch reads GlobalData.nameCard directly, so
                // the card must already be filled.
                panelLingLoading.SetActive(false);
                panelLing.SetActive(true);
                // A non-empty avatarFilePath means an avatar change is pending and will be
                // processed once NIM links. The status image stays up until that finishes.
                if (GlobalData.avatarFilePath != string.Empty)
                {
                    imgNetworkError.GetComponentInChildren<Text>().text = "正在初始化";
                    imgNetworkError.SetActive(true);
                }

                GameObject AppMgr = GameObject.Find("AppMgr(Clone)");
                CAppMgr scrAppMgr = AppMgr.GetComponent<CAppMgr>();
                scrAppMgr.LoginInNIM(GlobalTools.GetNIMLoginAct(GlobalData.nameCard.NIMAct), GlobalData.COMMNIMTOKEN);
                OnlineCheck();
            }
        }
        else
        {
            GameObject AppMgr = GameObject.Find("AppMgr(Clone)");
            CAppMgr scrAppMgr = AppMgr.GetComponent<CAppMgr>();
            // Separates "device online but server link lost" (reconnecting text) from "device has
            // no network" (disconnected text).
            if (scrAppMgr.IsDeviceNetworking())
            {
                imgNetworkError.GetComponentInChildren<Text>().text = "断线重连中...";
            }
            else
            {
                imgNetworkError.GetComponentInChildren<Text>().text = "网络连接已断开";   
            }
            imgNetworkError.SetActive(true);
            
        }
    }
    #endregion

    #region network events
    /// <summary>
    /// Stops network checking so no reconnect or auto-login runs behind the blocking dialog. The
    /// dialog's only button, DLG29, opens the website.
    /// </summary>
    private void OnScriptVersionNotMatch(string verInfo, string serverVerInfo)
    {
        GameObject AppMgr = GameObject.Find("AppMgr(Clone)");
        CAppMgr scrAppMgr = AppMgr.GetComponent<CAppMgr>();
        scrAppMgr.StopCheckNetwork();

        GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
        MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
        scr_MdlDlg1.Show("新版本来了", "<color=#000000ff>请前往与灵App官方网站下载并安装最新版本登录，谢谢~</color>\n官网链接：www.app-site.example",
            "<color=#ff0027ff>立即前往</color>", DlgDef.DLG29, false);
    }

    /// <summary>
    /// Network checking always stops. Code 9 shows DLG22 and code 11 shows DLG42, and both lead to
    /// logout. Any other code shows nothing, leaving the user with checking stopped.
    /// </summary>
    public void OnKicked(ushort failedCode)
    {
        GameObject AppMgr = GameObject.Find("AppMgr(Clone)");
        CAppMgr scrAppMgr = AppMgr.GetComponent<CAppMgr>();
        scrAppMgr.StopCheckNetwork();

        if (failedCode == 9)
        {
            GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
            MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
            scr_MdlDlg1.Show("警告", "您的帐号已在其它设备登录，如非本人操作，密码可能已泄露，请立即修改！",
                "确定", DlgDef.DLG22, true);
        }
        else if (failedCode == 11)
        {
            GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
            MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
            scr_MdlDlg1.Show("通知", "与灵服务器正在维护，请稍后登录，谢谢支持！",
                "确定", DlgDef.DLG42, true);
        }
    }

    /// <summary>
    /// Ignores both parameters and requests the name card with the stored credentials. The reply
    /// arrives in OnReqNameCard.
    /// </summary>
    public void OnLoginSuccessfully(UInt64 rndUUID, Account account)
    {
        string tel = GlobalPrefs.GetAutoLoginTelOrPwd(true);
        string pwd = GlobalPrefs.GetAutoLoginTelOrPwd(false);
        KBEngine.Event.fireIn("ReqNameCard", tel, pwd);
    }

    /// <summary>
    /// Every failure disables auto-login. Code 6 also wipes the stored credentials, and code 23
    /// additionally wipes the free-registration credentials. All paths share DLG28, whose button
    /// logs out.
    /// </summary>
    void EngineEvents_OnLoginFailed(ushort errorCode)
    {
        GameObject AppMgr = GameObject.Find("AppMgr(Clone)");
        CAppMgr scrAppMgr = AppMgr.GetComponent<CAppMgr>();
        scrAppMgr.StopCheckNetwork();

        string msg = string.Empty;
        if (errorCode == 6)
        {
            GlobalPrefs.SetAutoLoginTelAndPwd(string.Empty, string.Empty);
            GlobalPrefs.SetAutoLogin(false);
            msg = "密码已失效，请重新登录";
        }
        else if (errorCode == 23)
        {
            GlobalPrefs.SetAutoLoginTelAndPwd(string.Empty, string.Empty);
            GlobalPrefs.SetAutoLogin(false);
            GlobalPrefs.SetFreeRegLoginTelAndPwd(string.Empty, string.Empty);
            msg = "由于长时间未使用，此帐号已被系统回收！";
        }
        else
        {
            GlobalPrefs.SetAutoLogin(false);
            Debug.LogError("登录失败，ERROR=" + KBEngineApp.app.serverErr(errorCode));
            msg = "与灵服务器正在维护，请稍后连接！";
        }

        GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
        MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
        scr_MdlDlg1.Show("自动登录失败", msg,
            "退出", DlgDef.DLG28, true);
    }

    /// <summary>
    /// The card and server time are stored first because the NIM login and OnlineCheck read them
    /// from GlobalData.
    /// </summary>
    public void OnReqNameCard(NAME_CARD nameCard, UInt32 iServerTime)
    {
        GlobalData.nameCard = nameCard;
        GlobalTools.InitServerTime(iServerTime);
        panelLingLoading.SetActive(false);
        panelLing.SetActive(true);

        GameObject AppMgr = GameObject.Find("AppMgr(Clone)");
        CAppMgr scrAppMgr = AppMgr.GetComponent<CAppMgr>();
        scrAppMgr.LoginInNIM(GlobalTools.GetNIMLoginAct(nameCard.NIMAct), GlobalData.COMMNIMTOKEN);
        OnlineCheck();
    }

    /// <summary>
    /// Clearing avatarFilePath stops a later NIM link from processing the same avatar again.
    /// homePagePhoto takes the avatar only when it is still empty.
    /// </summary>
    public void OnUpdateAvatar(string avatar)
    {
        GlobalData.avatarFilePath = string.Empty;
        GlobalData.nameCard.avatar = avatar;
        if (GlobalData.nameCard.homePagePhoto == string.Empty)
        {
            GlobalData.nameCard.homePagePhoto = avatar;
        }
        imgNetworkError.SetActive(false);
    }

    public void OnMoneyGivenMe()
    {
        GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
        MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
        scr_MdlDlg1.Show("通知", "您申请提现的现金已到账，请于支付宝查收！",
            "好的", DlgDef.DLG0, true);
    }

    public void OnReceiveNewOrder(ORDER_DATA orderData)
    {
        GlobalData.nameCard.orderData = orderData;
        panelOrder.SetActive(true);
    }

    /// <summary>
    /// The whole name card is replaced by the server copy before the comparison. The earnings
    /// dialog appears only when this user's dbID equals the order's dbIDServer.
    /// </summary>
    public void OnCommentOrder(byte iScore, float fMoney, NAME_CARD nameCard)
    {
        GlobalData.nameCard = nameCard;
        if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDServer)
        {
            GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
            MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
            string commentInfo = string.Format("<color=#ff0027ff>评分：{0}分</color>\n", iScore);
            // Duration is the charge interval divided by 60. For example, a difference of 930
            // shows as 15 with integer fields, because integer division truncates.
            string timeInfo = string.Format("<color=#ff0027ff>时长：{0}分钟</color>\n", (nameCard.orderData.timeStopCharge - nameCard.orderData.timeStartCharge) / 60);
            string priceInfo = string.Format("<color=#ff0027ff>费用：{0:N2}与灵币/分钟</color>\n", nameCard.orderData.price);
            string incomeInfo = string.Format("<color=#ff0027ff>收益：{0:N2}现金</color>", fMoney);

            scr_MdlDlg1.Show("<color=#ff0027ff>现金已到账</color>", commentInfo + timeInfo + priceInfo + incomeInfo,
                "好的", DlgDef.DLG33, true);
        }

        if (panelWuS.activeSelf)
        {
            panelWuS.GetComponent<UIWuS>().UpdateNameCard();
        }
        // Re-checks the score, since the new rating may have pulled averageScore below 40.
        CheckScoreLessThan40();
    }

    /// <summary>
    /// fCurrency is the new balance, not the award itself. The award is new minus old: coin 10.5
    /// and fCurrency 15.5 give addValue 5.00. iType 0 updates coin and 1 updates cash. Any other
    /// type changes nothing, so addValue stays 0 and no dialog is shown.
    /// </summary>
    public void OnRecvInviterAward(float fCurrency, byte iType)
    {
        float addValue = 0f;
        if (iType == 0)
        {
            addValue = fCurrency - GlobalData.nameCard.coin;
            GlobalData.nameCard.coin = fCurrency;
        }
        else if (iType == 1)
        {
            addValue = fCurrency - GlobalData.nameCard.cash;
            GlobalData.nameCard.cash = fCurrency;
        }

        // Refreshes only the panels that are currently visible. Hidden panels are left alone.
        if (panelWuC.activeSelf)
        {
            panelWuC.GetComponent<UIWuC>().UpdateNameCard();
        }

        if (panelWuS.activeSelf)
        {
            panelWuS.GetComponent<UIWuS>().UpdateNameCard();
        }

        if (addValue > 0f)
        {
            GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
            MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
            string notice = "恭喜您收到" + addValue.ToString("0.00") + (iType == 1 ? "现金" : "与灵币") + "的邀请人奖励!";
            scr_MdlDlg1.Show("<color=#ff0027ff>邀请人奖励</color>", notice,
                "再接再厉", DlgDef.DLG0, true);
        }
    }

    /// <summary>
    /// The stored notice time for this user is refreshed even when the notice is empty, so
    /// CheckPelveVexNotice compares against the updated value next time.
    /// </summary>
    public void OnGetPelveVexNotice(string sNotice)
    {

        GlobalPrefs.RefreshNoticeTime(GlobalData.nameCard.userID);
        if (sNotice != string.Empty)
        {
            GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
            MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
            scr_MdlDlg1.Show("<color=#ff0027ff>与灵公告</color>", sNotice,
                "<color=#000000ff>好的</color>", DlgDef.DLG0, true);
        }
    }

    /// <summary>
    /// Cash is increased locally by fMoney without a server round trip. The gift name is looked up
    /// in GlobalGift.dName by iType.
    /// </summary>
    public void OnRecvGift(byte iType, ushort iCnt, float fMoney, string sNickname, string sAvatar)
    {
        GlobalData.nameCard.cash += fMoney;
        string sCnt = sNickname + "向您赠送了<color=#ff0027><b>" + GlobalGift.dName[iType] + " X" + iCnt.ToString() + "</b></color>，价值" + fMoney.ToString("0.00") + "现金，已到账请查收！";

        GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
        MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
        scr_MdlDlg1.Show("收到礼物", sCnt,
            "好的", DlgDef.DLG67, true);

        if (panelWuS.activeSelf)
        {
            panelWuS.GetComponent<UIWuS>().UpdateNameCard();
        }
    }

    /// <summary>
    /// Server reply to the ResetMyData request fired from DLG62. Its button, DLG63, logs the user
    /// out.
    /// </summary>
    public void OnResetMyData()
    {
        GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
        MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
        scr_MdlDlg1.Show("恭喜", "您的帐号已重置成功！",
            "重新登录", DlgDef.DLG63, true);
    }
    #endregion

    #region nim events
    /// <summary>
    /// On link up there are three cases. An https avatar path is saved and sent to the server
    /// directly. A local file path is saved and then uploaded two seconds later. With no pending
    /// path, the current avatar is cached. On link loss, scene 0 is loaded.
    /// </summary>
    private void OnNIMLinkChanged(bool bLinked)
    {
        if (bLinked)
        {
            if (GlobalData.avatarFilePath != string.Empty)
            {
                if (GlobalData.avatarFilePath.StartsWith("https://"))
                {
                    StartCoroutine(GlobalTools.SaveAvatarByUrl(GlobalData.avatarFilePath));
                    KBEngine.Event.fireIn("UpdateAvatar", GlobalData.avatarFilePath);
                }
                else
                {
                    StartCoroutine(GlobalTools.SaveAvatarByFilePath(GlobalData.avatarFilePath));
                    // Invoke looks BeginUploadAvatar up by its string name, so renaming that
                    // method breaks the upload without a compile error.
                    Invoke("BeginUploadAvatar", 2);
                }
            }
            else
            {
                StartCoroutine(GlobalTools.SaveAvatarByUrl(GlobalData.nameCard.avatar));
            }
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }

    private void BeginUploadAvatar()
    {
        // Uploads the local avatar file. The result arrives in FileUploadCallback.
        NIM.Nos.NosAPI.Upload2(GlobalData.avatarFilePath, "Avatar", new NIM.Nos.UploadResultHandler(FileUploadCallback), null, null);
    }

    private void FileUploadCallback(int rescode, string avatar)
    {
        // Work is queued onto the main thread before it touches imgNetworkError or fires KBEngine
        // events, because Unity objects must be used from the main thread.
        Loom.QueueOnMainThread(() => {
            // On code 200, the server reply comes back through OnUpdateAvatar, which hides the
            // status image. On any other code the image is hidden here, and avatarFilePath stays
            // set.
            if (rescode == 200)
            {
                KBEngine.Event.fireIn("UpdateAvatar", avatar);
            }
            else
            {
                imgNetworkError.SetActive(false);
            }
        });
    }
    #endregion

    #region custom methods
    /// <summary>
    /// Runs once the name card is in place. Each check may instantiate its own dialog under this
    /// transform, so later ones stack on top. CheckHappeningPelveVexOrder may load another scene.
    /// </summary>
    private void OnlineCheck()
    {
        CheckMeetGift();
        CheckLocalTimeDeviateTooMuch();
        CheckPelveVexNotice();
        CheckHappeningPelveVexOrder();
        CheckScoreLessThan40();
    }

    private void CheckMeetGift()
    {
        // A timeLastSignIn of 0 triggers the welcome-gift popup.
        if (GlobalData.nameCard.timeLastSignIn == 0)
        {
            panelPopUpDlg.SetActive(true);
            panelPopUpDlg.GetComponent<UIPopUpDlg>().PopUpMeetGiftDlg();
        }
    }

    private void CheckLocalTimeDeviateTooMuch()
    {
        if (GlobalTools.IsLocalTimeDeviateTooMuch())
        {
            // The current server time, formatted as a date-time string, is shown as the time the
            // user should set on the phone.
            string sServerTime = GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString());
            string sDeviceTime = "是否发现您手机上的部分应用使用时出现异常？将您的<color=#ff0027ff>手机时间调整到" + sServerTime + "左右</color>可以解决问题哦~";

            GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject go_MdlDlg1 = Instantiate(resourceDlg, this.transform);
            MdlDlg1Ctl scr_MdlDlg1 = go_MdlDlg1.GetComponent<MdlDlg1Ctl>();
            scr_MdlDlg1.Show("温馨提示", sDeviceTime,
                "原来如此", DlgDef.DLG0, true);
        }
    }

    private void CheckPelveVexNotice()
    {
        string sNoticeTime = GlobalPrefs.GetNoticeTime(GlobalData.nameCard.userID);
        // Only the first 10 characters of the formatted server time are compared with the stored
        // value. The notice is requested only when that prefix differs.
        string sCurrentTime = GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString()).Substring(0, 10);
        if (sNoticeTime != sCurrentTime)
        {
            KBEngine.Event.fireIn("GetPelveVexNotice");
        }
    }

    /// <summary>
    /// State 1 shows the waiting panel if this user is the client and the order panel otherwise.
    /// State 2 loads scene 3 for either side. State 3 loads scene 3 only for the client. Other
    /// states do nothing.
    /// </summary>
    private void CheckHappeningPelveVexOrder()
    {
        if (GlobalData.nameCard.orderData.state == 1)
        {
            if (GlobalData.nameCard.orderData.dbIDClient == GlobalData.nameCard.dbID)
            {
                panelReShowWait.SetActive(true);
            }
            else
            {
                panelOrder.SetActive(true);
            }

        }
        else if (GlobalData.nameCard.orderData.state == 2)
        {
            SceneManager.LoadScene(3);
        }
        else if (GlobalData.nameCard.orderData.state == 3 &&
            GlobalData.nameCard.orderData.dbIDClient == GlobalData.nameCard.dbID)
        {
            SceneManager.LoadScene(3);
        }
    }

    /// <summary>
    /// Below an average of 40, the message depends on bSprite == 1. Both messages use DLG39, whose
    /// left button starts the reset confirmation and whose right button logs out.
    /// </summary>
    private void CheckScoreLessThan40()
    {
        if (GlobalData.nameCard.averageScore < 40f)
        {
            string sMsg = string.Empty;
            if (GlobalData.nameCard.bSprite == 1)
            {
                sMsg = "很抱歉！由于您总评分低于40分，根据《精灵客服公约》第八条约定，与灵已将您当前帐号永久封号";
            }
            else
            {
                sMsg = "此帐号涉嫌违规，暂时无法登录！";
            }

            GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
            GameObject go_MdlDlg2 = Instantiate(resourceDlg, this.transform);
            MdlDlg2Ctl scr_MdlDlg2 = go_MdlDlg2.GetComponent<MdlDlg2Ctl>();
            scr_MdlDlg2.Show("帐号异常", sMsg,
                "<color=#ff0027ff>重置帐号</color>", "退出", DlgDef.DLG39, true);
        }
    }


    #endregion
}
