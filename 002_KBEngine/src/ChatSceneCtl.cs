/*
 * Drives the chat scene for the order held in GlobalData.nameCard: on wake it opens the panel
 * matching the order type, or the comment panel for an order that has already ended. While an
 * order runs, a per-minute countdown ends it once the client's coin no longer covers another
 * minute. A heartbeat every 20 seconds fires Hello and treats a missing OnHello reply within 2.5
 * seconds as a dropped connection. Server events for finishing and commenting on an order update
 * GlobalData and open dialogs whose clicks come back through DlgEvents to relogin or finish the
 * order. All timers use Invoke, so one CancelInvoke stops billing and heartbeat together.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using Newtonsoft.Json;
using NIMSDK;
using NIM;
using NIM.Nos;
using NIM.Extension;

public class ChatSceneCtl : MonoBehaviour
{
    public GameObject panelText;
    public GameObject panelVoice;
    public GameObject panelRTVoice;
    public GameObject panelRTVideo;
    public GameObject panelComment;
    /// <summary>
    /// Seconds of chat the client's coin still pays for; IHaveNoMoney lowers it by 60 each minute,
    /// and time spent paused is also taken off.
    /// </summary>
    int iSustainSecond;

    int iCheckNetworkInterval = 20;
    /// <summary>
    /// CheckNetwork clears this and OnHello sets it again; NetworkError reads it to tell whether
    /// the reply came back in time.
    /// </summary>
    bool bNetworkOk = true;

    /// <summary>
    /// Realtime timestamp taken when the app pauses, read again on resume.
    /// </summary>
    float fTimePause;

    /// <summary>
    /// Light palette: opaque grey toolbar with dark buttons and nickname.
    /// </summary>
    public static class WhiteSKin
    {
        public static Color cImgToolBar = new Color(0.92941177f, 0.92941177f, 0.92941177f, 0.9607843f);
        public static Color cToolBarLine = new Color(0.8235294f, 0.8235294f, 0.8235294f, 0.9607843f);

        public static Color cFinishChatBtn = new Color(0.09411765f, 0.09411765f, 0.09411765f, 1);
        public static Color cNickname = new Color(0.09411765f, 0.09411765f, 0.09411765f, 1);
        public static Color cThreeDot = new Color(0.09411765f, 0.09411765f, 0.09411765f, 1);

        public static Color cBgMask = new Color(0.92941177f, 0.92941177f, 0.92941177f, 1f);
        public static Color cImgFuncBar = new Color(0.9647059f, 0.9647059f, 0.9647059f, 0.9607843f);

        public static Color cPlaceholder = new Color(0.19607843f, 0.19607843f, 0.19607843f, 0.5019608f);
        public static Color cMsgText = new Color(0.19607843f, 0.19607843f, 0.19607843f, 1f);
        public static Color cSwitchChatModeBtn = new Color(0.3372549f, 0.3372549f, 0.3372549f, 1f);
    }

    /// <summary>
    /// Colored palette: the toolbar and its line have zero alpha so they vanish, and buttons,
    /// nickname and message text are white over a translucent mask.
    /// </summary>
    public static class ColorfulSKin
    {
        public static Color cImgToolBar = new Color(0.92941177f, 0.92941177f, 0.92941177f, 0);
        public static Color cToolBarLine = new Color(0.8235294f, 0.8235294f, 0.8235294f, 0);

        public static Color cFinishChatBtn = new Color(1, 1, 1, 1);
        public static Color cNickname = new Color(1, 1, 1, 1);
        public static Color cThreeDot = new Color(1, 1, 1, 1);

        public static Color cBgMask = new Color(0.0627451f, 0.05490196f, 0.105882354f, 0.1254902f);
        public static Color cImgFuncBar = new Color(0.9647059f, 0.9647059f, 0.9647059f, 0.078431375f);

        public static Color cPlaceholder = new Color(1f, 1f, 1f, 0.8509804f);
        public static Color cMsgText = new Color(1f, 1f, 1f, 1f);
        public static Color cSwitchChatModeBtn = new Color(1f, 1f, 1f, 1f);
    }

    void Awake()
    {
        // State 2 is treated as an order in progress and state 3 as one awaiting a comment; any
        // other state leaves the panels as they are in the scene.
        if (GlobalData.nameCard.orderData.state == 2)
        {
            // Types 1 to 4 pick text, voice, real-time voice or real-time video; any other type
            // opens no panel.
            switch (GlobalData.nameCard.orderData.type)
            {
                case 1:
                    panelText.SetActive(true);
                    break;
                case 2:
                    panelVoice.SetActive(true);
                    break;
                case 3:
                    panelRTVoice.SetActive(true);
                    break;
                case 4:
                    panelRTVideo.SetActive(true);
                    break;
                default:
                    break;
            }

            // Only the client pays, so the billing countdown runs only on the client side.
            if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)
            {
                // The cast truncates to whole affordable minutes before converting to seconds,
                // e.g. coin 100 at price 30 gives 3 minutes, 180 seconds.
                iSustainSecond = (int)(GlobalData.nameCard.coin / GlobalData.nameCard.orderData.price) * 60;
                // Zero delay makes the first call subtract a minute at once: 180 drops to 120,
                // then 60, then 0 at the third call, 120 seconds in, which ends the order; a
                // balance below one minute's price ends it on the first call.
                InvokeRepeating("IHaveNoMoney", 0, 60f);
            }

            InvokeRepeating("CheckNetwork", iCheckNetworkInterval, iCheckNetworkInterval);
        }
        else if (GlobalData.nameCard.orderData.state == 3)
        {
            panelText.SetActive(false);
            panelVoice.SetActive(false);
            panelRTVoice.SetActive(false);
            panelRTVideo.SetActive(false);

            panelComment.SetActive(true);
        }
    }

    void OnEnable()
    {
        // Handlers are bound by method-name strings, so renaming one of these methods silently
        // unbinds its event.
        KBEngine.Event.registerOut("OnFinishOrder", this, "OnFinishOrder");
        KBEngine.Event.registerOut("OnCommentOrder", this, "OnCommentOrder");

        KBEngine.Event.registerOut("OnHello", this, "OnHello");
        KBEngine.Event.registerOut("OnMoneyGivenMe", this, "OnMoneyGivenMe");

        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
        DlgEvents.OnClickMdlDlg2BtnLeft += OnClickMdlDlg2BtnLeft;
    }

    void OnDisable()
    {
        // Removes every out-event registration of this object in one call.
        KBEngine.Event.deregisterOut(this);

        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;
        DlgEvents.OnClickMdlDlg2BtnLeft -= OnClickMdlDlg2BtnLeft;
    }

    /// <summary>
    /// On resume the time spent away is taken off the countdown, e.g. 90 seconds in the background
    /// drops 180 to 90.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
            fTimePause = Time.realtimeSinceStartup;  //记录暂停前的时间
        else
            iSustainSecond -= (int)(Time.realtimeSinceStartup - fTimePause);  //扣除暂停期间经过的时间
    }

    #region 对话框事件
    void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        // DLG31 is the ended-order notice shown to the provider and DLG36 the network-loss notice;
        // both lead back to a fresh login.
        if (dlgNo == DlgDef.DLG31 || dlgNo == DlgDef.DLG36)
            UIMenu.ReLoginServer();
    }

    void OnClickMdlDlg2BtnLeft(ushort dlgNo)
    {
        // DLG32 is the end-order confirmation opened by FinishOrder, whose left button is labelled
        // confirm.
        if (dlgNo == DlgDef.DLG32)
            KBEngine.Event.fireIn("FinishOrder");
    }
    #endregion


    void IHaveNoMoney()
    {
        iSustainSecond -= 60;
        // Ends once less than a full minute of balance remains.
        if (iSustainSecond < 60)
        {
            // Cancels every Invoke on this component, heartbeat and any pending NetworkError
            // included.
            CancelInvoke();
            KBEngine.Event.fireIn("FinishOrder");
            GameObject prefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject nMdlDlg1 = Instantiate(prefabMdlDlg1, transform);
            nMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("订单已结束", "额...  - _ -||| 没有与灵币了~", "好的", DlgDef.DLG35, true);
        }
    }

    public void OnMoneyGivenMe()
    {
        // Clears the pending cash-out request once the payout arrives.
        GlobalData.nameCard.bApplyCashOut = 0;
        GlobalData.nameCard.applyCashCount = 0f;
    }

    #region 检测网络
    void NetworkError()
    {
        // Still false means no OnHello arrived in the 2.5 seconds after CheckNetwork.
        if (!bNetworkOk)
        {
            // Stops billing and further heartbeats before showing DLG36, whose button relogs in
            // through OnClickMdlDlg1Btn.
            CancelInvoke();

            GameObject prefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject nMdlDlg1 = Instantiate(prefabMdlDlg1, transform);
            nMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("通知", "网络原因导致您的订单中断", "回到订单", DlgDef.DLG36, true);

            // 视频或语音模式离线时离开云信服务器
            if (panelRTVoice.activeSelf)
                panelRTVoice.GetComponent<UIChatRTVoice>().LeaveChannel();
            if (panelRTVideo.activeSelf)
                panelRTVideo.GetComponent<UIChatRTVideo>().LeaveChannel();

        }
    }

    public void CheckNetwork()
    {
        // Cleared before Hello goes out, so only a reply to this probe can set it back.
        bNetworkOk = false;
        KBEngine.Event.fireIn("Hello");
        Invoke("NetworkError", 2.5f);
    }

    public void OnHello()
    {
        bNetworkOk = true;
    }
    #endregion


    #region 服务器通知订单已经结束
    public void OnFinishOrder(ORDER_DATA orderData)
    {
        // Stores the ended order, then CancelInvoke stops the countdown and heartbeat.
        GlobalData.nameCard.orderData = orderData;
        CancelInvoke();
        // The client moves straight to the comment panel; the provider gets DLG31, which leads to
        // a relogin.
        if (GlobalData.nameCard.dbID == orderData.dbIDClient)
        {
            panelText.SetActive(false);
            panelVoice.SetActive(false);
            panelRTVoice.SetActive(false);
            panelRTVideo.SetActive(false);

            panelComment.SetActive(true);
        }
        else
        {
            GameObject prefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject nMdlDlg1 = Instantiate(prefabMdlDlg1, transform);
            nMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("订单已结束", "您本次服务收益于客户评价后到账(客户评价限时4分钟)", "好的", DlgDef.DLG31, true);
        }
    }
    #endregion


    #region 客户评价订单完毕通知服务提供方账户到账
    public void OnCommentOrder(byte iScore,float fMoney,NAME_CARD nameCard)
    {
        // The whole name card is replaced, so the orderData checked below is the one sent with
        // this event.
        GlobalData.nameCard = nameCard;
        // Only the provider, and only when the order marks cash as added, gets the earnings
        // summary.
        if(GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDServer)
        {
            if(GlobalData.nameCard.orderData.bAddCashForServer == 1)
            {
                GameObject prefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
                GameObject nMdlDlg1 = Instantiate(prefabMdlDlg1, transform);
                string strScore = string.Format("<color=#ff0027ff>评分：{0}分</color>\n", iScore);
                string strMinute = string.Format("<color=#ff0027ff>时长：{0}分钟</color>\n", (nameCard.orderData.timeStopCharge - nameCard.orderData.timeStartCharge) / 60);
                string strCharge = string.Format("<color=#ff0027ff>费用：{0:N2}与灵币/分钟</color>\n", nameCard.orderData.price);
                string strMoney = string.Format("<color=#ff0027ff>收益：{0:N2}现金</color>", fMoney);
                nMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("<color=#ff0027ff>现金已到账</color>", strScore + strMinute + strCharge + strMoney, "好的", DlgDef.DLG33, true);
            }
        }
    }
    #endregion

    public void FinishOrder()
    {
        string strContent = string.Empty;
        // Minutes since charging began by server time; the division truncates, e.g. 1799 seconds
        // gives 29 and 1800 gives 30.
        int iMinute = (int)(GlobalTools.GetServerTime() - GlobalData.nameCard.orderData.timeStartCharge) / 60;
        // Under 30 minutes the client is told billing counts as 30 minutes, and the provider sees
        // a deduction of 30 times the price, e.g. price 2.5 shows 75.00.
        if (iMinute < 30)
        {
            if(GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)
                strContent = "结束将按30分钟计费(当前"+ iMinute + "分钟)";
            else
                strContent = "不足30分钟结束将扣除您" + (GlobalData.nameCard.orderData.price * 30).ToString("0.00") + "现金";
        }
        else
        {
            strContent = "确定要结束吗？";
        }

        GameObject prefabMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
        GameObject nMdlDlg2 = Instantiate(prefabMdlDlg2, transform);
        // A confirm click comes back through OnClickMdlDlg2BtnLeft, which fires FinishOrder.
        nMdlDlg2.GetComponent<MdlDlg2Ctl>().Show("结束订单", strContent, "确定", "取消", DlgDef.DLG32, true);
    }
}
