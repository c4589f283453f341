/*
 * Runs the chat screen for the current order held in GlobalData.nameCard. Awake chooses which chat
 * panel, or the comment panel, to show from the order's state and type. For the paying side it
 * also works out how many chat seconds remain from coin, price, trial minutes and elapsed server
 * time. A repeating IHaveNoMoney check drains that budget. When too little is left, it leaves any
 * real-time channel and opens the renew dialog, and ContinueOrder refills the budget and rejoins.
 * While enabled, the class listens for engine events (kick, order finished, comment, payout,
 * gift), modal dialog buttons and network or NIM link changes, and sends the dialog numbers it
 * opened back to logout, FinishOrder or the coin-charge panel.
 */
using UnityEngine;

public class CChatMgr : MonoBehaviour
{
    public GameObject imgNetworkError;      // ui
    public GameObject panelVoice;           // ui
    public GameObject panelRTVoice;         // ui
    public GameObject panelRTVideo;         // ui
    public GameObject panelComment;         // ui

    public GameObject goRecvGift;

    public GameObject prefabSendGift;
    public GameObject prefabCoinCharge;

    GameObject panelSendGift;
    GameObject panelCoinCharge;

    // 聊天时长变量
    int iSustainSecond;

    // App进入后台时间戳
    float fTimePause;

    // property
    int iCheckMoneyInterval = 5;

    void Awake()
    {
        // Only state 2 opens a live chat panel and only state 3 opens the comment panel; any other
        // state leaves every panel as the scene set it.
        if (GlobalData.nameCard.orderData.state == 2)
        {
            // Types 1 and 2 share the same panel; an unknown type shows no chat panel at all.
            switch (GlobalData.nameCard.orderData.type)
            {
                case 1:
                    panelVoice.SetActive(true);
                    break;
                case 2:
                    panelVoice.SetActive(true);
                    break;
                case 3:  // 语音
                    panelRTVoice.SetActive(true);
                    break;
                case 4:  // 视频
                    panelRTVideo.SetActive(true);
                    break;
                default:
                    break;
            }

            // Only the client (paying) side starts the budget check here; the serving side never
            // runs IHaveNoMoney.
            if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)
            {
                // Example: coin 30 at price 3 per minute gives 10 minutes, or 600 s. Adding 2
                // trial minutes makes 720 s, and subtracting 100 s since timeStartCharge leaves
                // 620 s. The int cast truncates the fractional seconds.
                iSustainSecond = (int)(GlobalData.nameCard.coin / GlobalData.nameCard.orderData.price * 60.0f);
                iSustainSecond += GlobalData.nameCard.orderData.iTryChatMinu * 60;
                iSustainSecond -= (int)(GlobalTools.GetServerTime() - GlobalData.nameCard.orderData.timeStartCharge);

                // The first check runs after iCheckMoneyInterval seconds and then repeats at that
                // interval; each call subtracts the same interval, so the count stays in step with
                // elapsed time.
                InvokeRepeating("IHaveNoMoney", iCheckMoneyInterval, iCheckMoneyInterval);
            }
        }
        else if (GlobalData.nameCard.orderData.state == 3)
        {
            // All three chat panels are hidden so the comment panel is the only one left visible.
            panelVoice.SetActive(false);
            panelRTVoice.SetActive(false);
            panelRTVideo.SetActive(false);

            panelComment.SetActive(true);
        }
    }

    void OnEnable()
    {
        // Each subscription here is undone in OnDisable; deregisterOut(this) drops all four
        // registerOut handlers in one call.
        KBEngine.EngineEvents.OnKicked += OnKicked;  // 服务器端强制Logout
        KBEngine.Event.registerOut("OnFinishOrder", this, "OnFinishOrder");
        KBEngine.Event.registerOut("OnCommentOrder", this, "OnCommentOrder");
        KBEngine.Event.registerOut("OnMoneyGivenMe", this, "OnMoneyGivenMe");  // 提现成功通知
        KBEngine.Event.registerOut("OnRecvGift", this, "OnRecvGift");          // 收到礼物 

        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
        DlgEvents.OnClickMdlDlg2BtnLeft += OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
        CAppMgr.OnNetworkChanged += OnNetworkChanged;
		CAppMgr.OnNIMLinkChanged += OnNIMLinkChanged;
    }

    void OnDisable()
    {
        KBEngine.EngineEvents.OnKicked -= OnKicked;
        KBEngine.Event.deregisterOut(this);

        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;
        DlgEvents.OnClickMdlDlg2BtnLeft -= OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
        CAppMgr.OnNetworkChanged -= OnNetworkChanged;
        CAppMgr.OnNIMLinkChanged -= OnNIMLinkChanged;

        // Destroys any open gift panel so a later enable starts without a stale one.
        ResetPanel();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            fTimePause = Time.realtimeSinceStartup;
        }
        else
        {
            // On resume, the time spent paused is subtracted from the remaining chat seconds, so
            // the budget follows real elapsed time.
            iSustainSecond -= (int)(Time.realtimeSinceStartup - fTimePause);
        }
    }

    // 弹出框按钮 
    void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        // DLG31 is the dialog shown to the serving side in OnFinishOrder; confirming it logs out.
        if (dlgNo == DlgDef.DLG31)   // 服务者订单结束确认 退出登录
        {
            GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
        }
        else if (dlgNo == DlgDef.DLG22 || dlgNo == DlgDef.DLG42)
        {
            GlobalPrefs.SetAutoLogin(false);
            GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
        }

    }

    // 弹出框按钮 左侧
    void OnClickMdlDlg2BtnLeft(ushort dlgNo)
    {
        // DLG32 comes from FinishOrder's confirm prompt and DLG35 from OpenNoMoneyDlg's hang-up
        // button; both ask the engine to finish the order.
        if (dlgNo == DlgDef.DLG32 || dlgNo == DlgDef.DLG35)  // 结束订单 没钱 方挂断
        {
            KBEngine.Event.fireIn("FinishOrder");
        }
    }

    // 弹出框按钮 右侧
    void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        // The right button of the no-money dialog opens the coin-charge panel, reusing an existing
        // one or creating it under this transform in renew mode.
        if (dlgNo == DlgDef.DLG35)  // 没钱 方挂断
        {
            if (panelCoinCharge)
            {
                panelCoinCharge.SetActive(true);
            }
            else
            {
                panelCoinCharge = Instantiate(prefabCoinCharge, transform);
                panelCoinCharge.GetComponent<UICoinCharge>().SetPanelType(UICoinCharge.PanelType.OpenByOrderRenew);
            }
        }
    }

    // 检查网络通断
    void OnNetworkChanged(bool bOk)
    {
        // Only a drop is handled; a restored connection does nothing here. CancelInvoke stops
        // every pending invoke on this behaviour, including the budget check.
        if (!bOk)
        {
            CancelInvoke();

            // The banner text depends on whether the device itself still has a network:
            // reconnecting if it does, disconnected if it does not.
            if (GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().IsDeviceNetworking())
            {
                imgNetworkError.GetComponentInChildren<UnityEngine.UI.Text>().text = "断线重连中...";
            }
            else
            {
                imgNetworkError.GetComponentInChildren<UnityEngine.UI.Text>().text = "网络连接已断开";
            }

            imgNetworkError.SetActive(true);

            if (panelRTVoice.activeSelf)
            {
                panelRTVoice.GetComponent<UIChatRTVoice>().LeaveChannel();
            }

            if (panelRTVideo.activeSelf)
            {
                panelRTVideo.GetComponent<UIChatRTVideo>().LeaveChannel();
            }
        }
    }

    void OnNIMLinkChanged(bool bLinked)
    {
        if (!bLinked)
        {
            // NIM broken
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        else
        {
            // NIM reconnect success
        }
    }
	    
	//## 其它设备登录, 账
    public void OnKicked(ushort failedCode)
    {
        // Network checking is stopped before the kick dialog appears.
        GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().StopCheckNetwork();

        // Code 9 shows dialog DLG22 and code 11 shows DLG42; any other code shows nothing. Both
        // dialogs lead to logout with auto-login off through OnClickMdlDlg1Btn.
        if (failedCode == 9)
        {
            Object objMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject));
            GameObject objPanel = Instantiate(objMdlDlg as GameObject, transform);
            objPanel.GetComponent<MdlDlg1Ctl>().Show("警告", "您的帐号已在其它设备登录，如非本人操作，密码可能已泄露，请立即修改！", "确定", DlgDef.DLG22, true);
        }
        // 服务器意外中断检查
        else if (failedCode == 11)
        {
            Object objMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject));
            GameObject objPanel = Instantiate(objMdlDlg as GameObject, transform);
            objPanel.GetComponent<MdlDlg1Ctl>().Show("通知", "与灵服务器正在维护，请稍后登录，谢谢支持！", "确定", DlgDef.DLG42, true);
        }
    }

    public void OnMoneyGivenMe()
    {
        // DLG0 is not handled by any button handler here, so closing this dialog triggers nothing
        // further.
        Object objMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject));
        GameObject objPanel = Instantiate(objMdlDlg as GameObject, transform);
        objPanel.GetComponent<MdlDlg1Ctl>().Show("通知", "您申请提现的现金已到账，请于支付宝查收！", "好的", DlgDef.DLG0, true);
    }

    //## 订单结束方
    public void OnFinishOrder(KBEngine.ORDER_DATA orderData)
    {
        // 刷新本机订单缓存 并判断消息发自己方
        GlobalData.nameCard.orderData = orderData;
        // The budget check stops on both sides once the order ends.
        CancelInvoke();

        // The paying side drops the gift panel and switches to the comment panel; the serving side
        // gets the DLG31 dialog, which logs out when confirmed.
        if (GlobalData.nameCard.dbID == orderData.dbIDClient)      // 付费方订单结束
        {
            // 关闭赠送甜心界面
            if (panelSendGift)
            {
                Destroy(panelSendGift);
                panelSendGift = null;
            }

            // 聊天界面显示评论先关闭聊天窗口
            panelVoice.SetActive(false);
            panelRTVoice.SetActive(false);
            panelRTVideo.SetActive(false);

            panelComment.SetActive(true);
        }
        else
        {
            Object objMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject));
            GameObject objPanel = Instantiate(objMdlDlg as GameObject, transform);
            objPanel.GetComponent<MdlDlg1Ctl>().Show("订单已结束", "您本次服务收益于客户评价后到账(客户评价限时4分钟)", "好的", DlgDef.DLG31, true);
        }
    }

    //## 订单结束方评论完成 通知计费方 弹窗
    public void OnCommentOrder(byte iScore, float fMoney, KBEngine.NAME_CARD nameCard)
    {
        // Replaces the whole cached name card, order included, with the server's copy before the
        // check below.
        GlobalData.nameCard = nameCard;

        // Only the serving side sees the earnings summary; the paying side receives the event
        // silently.
        if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDServer)   // 服务方订单评论完成
        {
            Object objMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject));
            GameObject objPanel = Instantiate(objMdlDlg as GameObject, transform);
            string strDlg = string.Format("<color=#ff0027ff>评分：{0}分</color>\n", iScore);
            // Duration is the charge window divided by 60, so for example 600 s of charging shows
            // 10.
            string strTime = string.Format("<color=#ff0027ff>时长：{0}分钟</color>\n", (nameCard.orderData.timeStopCharge - nameCard.orderData.timeStartCharge) / 60);
            // N2 formats with two decimals, so a price of 3 shows as 3.00.
            string strPrice = string.Format("<color=#ff0027ff>费用：{0:N2}与灵币/分钟</color>\n", nameCard.orderData.price);
            string strMoney = string.Format("<color=#ff0027ff>收益：{0:N2}现金</color>", fMoney);
            objPanel.GetComponent<MdlDlg1Ctl>().Show("<color=#ff0027ff>现金已到账</color>", strDlg + strTime + strPrice + strMoney, "好的", DlgDef.DLG33, true);
        }
    }

    public void OnRecvGift(byte iType, ushort iCnt, float fMoney, string sNickname, string sAvatar)
    {
        // The gift's money is added to the local cash before the receive animation runs.
        GlobalData.nameCard.cash += fMoney;

        goRecvGift.SetActive(true);

        goRecvGift.GetComponent<UIRecvGift>().RecvOneGift(sNickname, sAvatar, iType, iCnt);
    }

    //## 请求结束订单
    public void FinishOrder()
    {
        Object objMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject));
        GameObject objPanel = Instantiate(objMdlDlg as GameObject, transform);
        objPanel.GetComponent<MdlDlg2Ctl>().Show("提示", "要结束订单吗？", "确定", "取消", DlgDef.DLG32, true);
    }

    /// <summary>
    /// Builds the real-time channel name from the client and server ids, so for example 12 and 34
    /// give "12&amp;34". Both sides build the same string and so meet in the same channel.
    /// </summary>
    public static string GenChannelNo()
    {
        string sClient = GlobalData.nameCard.orderData.dbIDClient.ToString();
        string sServer = GlobalData.nameCard.orderData.dbIDServer.ToString();
        return sClient + "&" + sServer;
    }

    /// <summary>
    /// Adds the new coin's seconds, then restarts the repeating check that IHaveNoMoney cancelled
    /// and rejoins the channel it left.
    /// </summary>
    public void ContinueOrder(float fCoinAdd)
    {
        RefreshSustainSecond(fCoinAdd);

        InvokeRepeating("IHaveNoMoney", iCheckMoneyInterval, iCheckMoneyInterval);

        if (panelRTVoice.activeSelf)
        {
            panelRTVoice.GetComponent<UIChatRTVoice>().JoinChannel(GenChannelNo());
        }

        if (panelRTVideo.activeSelf)
        {
            panelRTVideo.GetComponent<UIChatRTVideo>().JoinChannel(GenChannelNo());
        }
    }

    public void RefreshSustainSecond(float fCoinAdd)
    {
        // Example: 6 coin at price 3 adds 2 minutes, or 120 s.
        iSustainSecond += (int)(fCoinAdd / GlobalData.nameCard.orderData.price * 60.0f);
    }

    public float GetMyRealCoin()
    {
        // Converts the remaining seconds back to coin. For example, 620 s is about 10.33 minutes,
        // which at price 3 is about 31.
        float fMinut = ((float)iSustainSecond) / 60.0f;
        return fMinut * GlobalData.nameCard.orderData.price;
    }

    public void OpenSendGiftPanel()
    {
        if (panelSendGift)
        {
            panelSendGift.SetActive(true);
        }
        else
        {
            panelSendGift = Instantiate(prefabSendGift, transform);
            panelSendGift.GetComponent<UISendGift>().SetPanelType(UISendGift.PanelType.InOrder);
        }
    }

    public void OpenNoMoneyDlg()
    {
        string sDlg = string.Empty;

        // Shows the trial-ended wording whenever the order has trial minutes, and the out-of-coin
        // wording otherwise. The left button finishes the order and the right button opens coin
        // charging.
        if (GlobalData.nameCard.orderData.iTryChatMinu > 0)
        {
            sDlg = "试聊结束，要继续本次聊天吗？";
        }
        else
        {
            sDlg = "没有与灵币了，要继续本次聊天吗？";
        }

        Object objMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject));
        GameObject objPanel = Instantiate(objMdlDlg as GameObject, transform);
        objPanel.GetComponent<MdlDlg2Ctl>().Show("提示", sDlg, "残忍挂断", "<color=#ff0027ff>继续</color>", DlgDef.DLG35, true);
    }

    void ResetPanel()
    {
        if (panelSendGift)
        {
            Destroy(panelSendGift);
            panelSendGift = null;
        }
    }

    void IHaveNoMoney()
    {
        // Example: with 22 s left, one tick leaves 17, which is below 20, so the check fires.
        // Because the repeat is cancelled, the dialog opens only once until ContinueOrder restarts
        // it.
        iSustainSecond -= iCheckMoneyInterval;

        if (iSustainSecond < 20)
        {
            CancelInvoke();

            if (panelRTVoice.activeSelf)
            {
                panelRTVoice.GetComponent<UIChatRTVoice>().LeaveChannel();
            }

            if (panelRTVideo.activeSelf)
            {
                panelRTVideo.GetComponent<UIChatRTVideo>().LeaveChannel();
            }

            OpenNoMoneyDlg();
        }
    }

    #region 白天皮肤/黑夜皮肤

    /// <summary>
    /// Each component is a hex byte divided by 255 to fit Color's 0–1 range; for example, alpha
    /// 0xf5 becomes about 0.96.
    /// </summary>
    public static class WhiteSKin
    {
        //imgToolbar  0xedededf5
        public static Color cImgToolBar = new Color(0xed / 255f, 0xed / 255f, 0xed / 255f, 0xf5 / 255f);

        //lineToolbar 0xd2d2d2f5
        public static Color cToolBarLine = new Color(0xd2 / 255f, 0xd2 / 255f, 0xd2 / 255f, 0xf5 / 255f);

        //finishOrder 0x181818ff#
        public static Color cFinishChatBtn = new Color(0x18 / 255f, 0x18 / 255f, 0x18 / 255f, 1f);

        //nickname 0x181818ff#
        public static Color cNickname = new Color(0x18 / 255f, 0x18 / 255f, 0x18 / 255f, 1f);

        //threedot 0x181818ff#
        public static Color cThreeDot = new Color(0x18 / 255f, 0x18 / 255f, 0x18 / 255f, 1f);

        //bgmask 0xedededff#
        public static Color cBgMask = new Color(0xed / 255f, 0xed / 255f, 0xed / 255f, 1f);

        //imgFuncbar 0xf6f6f6f5
        public static Color cImgFuncBar = new Color(0xf6 / 255f, 0xf6 / 255f, 0xf6 / 255f, 0xf5 / 255f);

        //playholder 0x32323280
        public static Color cPlaceholder = new Color(0x32 / 255f, 0x32 / 255f, 0x32 / 255f, 0x80 / 255f);

        //message 0x323232ff
        public static Color cMsgText = new Color(0x32 / 255f, 0x32 / 255f, 0x32 / 255f, 1f);

        //switchchatmode 0x565656ff
        public static Color cSwitchChatModeBtn = new Color(0x56 / 255f, 0x56 / 255f, 0x56 / 255f, 1f);

        //recvGift x文字颜色 0xff4a4aff
        public static Color cPanelRecvGiftX = new Color(0xff / 255f, 0x4a / 255f, 0x4a / 255f, 1f);
    }

    /// <summary>
    /// Same fields as WhiteSKin; the toolbar colors here have alpha 0, so they draw fully
    /// transparent.
    /// </summary>
    public static class ColorfulSKin
    {
        //imgToolbar  
        public static Color cImgToolBar = new Color(0xed / 255f, 0xed / 255f, 0xed / 255f, 0x00 / 255f);

        //lineToolbar 
        public static Color cToolBarLine = new Color(0xd2 / 255f, 0xd2 / 255f, 0xd2 / 255f, 0x00 / 255f);

        //finishOrder 
        public static Color cFinishChatBtn = new Color(1f, 1f, 1f, 1f);

        //nickname 
        public static Color cNickname = new Color(1f, 1f, 1f, 1f);

        //threedot 
        public static Color cThreeDot = new Color(1f, 1f, 1f, 1f);

        //bgmask 
        public static Color cBgMask = new Color(16 / 255f, 14 / 255f, 27 / 255f, 32 / 255f);

        //imgFuncbar 
        public static Color cImgFuncBar = new Color(246 / 255f, 246 / 255f, 246 / 255f, 20 / 255f);

        //playholder 
        public static Color cPlaceholder = new Color(1f, 1f, 1f, 217 / 255f);

        //message 
        public static Color cMsgText = new Color(1f, 1f, 1f, 1f);

        //switchchatmode
        public static Color cSwitchChatModeBtn = new Color(1f, 1f, 1f, 1f);

        //recvGift
        public static Color cPanelRecvGiftX = new Color(1f, 1f, 1f, 1f);
    }

    #endregion
}
