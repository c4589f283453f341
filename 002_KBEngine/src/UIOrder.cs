/*
 * Shows an incoming order read from GlobalData.nameCard.orderData, with the client's avatar,
 * nickname, order title and a 120-second reply countdown, and lets the user accept it. OnEnable
 * registers the button, KBE and dialog handlers and then fills the panel; OnDisable undoes each
 * registration and stops the countdown. Server replies arrive as KBE events. An accepted order
 * loads scene 3. A closed, timed-out or force-broken order raises a one-button dialog, and a DLG26
 * or DLG44 click on it deactivates this panel. A complaint updates the score and may raise a
 * second, two-button dialog.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Event = KBEngine.Event;

public class UIOrder : MonoBehaviour {
    // UI变量
    public RawImage rawImgBg;
    public RawImage rawImgAvatar;
    public Text txtNickname;
    public GameObject prefabSexAndAge;
    public Text txtCountDown;
    public Text txtOrderTitle;
    public GameObject emptyFree;
    public GameObject emptyTopic;
    public GameObject emptyStory;
    public GameObject emptyEmotion;
    public GameObject emptyGame;
    public GameObject emptyLover;
    public GameObject emptyCustom;
    public Button btnAccept;

    // 订单详情
    public Text txtTopic;
    public Text txtStoryTime;
    public Text txtStoryScene;
    public Text txtStoryRole;
    public Text txtEmotionType;
    public Text txtTipsTryChat;

    /// <summary>
    /// Remaining seconds of the reply window. It is unsigned, so each subtraction from it is
    /// guarded against dropping below zero.
    /// </summary>
    private uint iTime = 120; // 超时时间120秒
    private float fTimePause; // 暂停时间

    void OnEnable() {
        // 屏幕常亮
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // 注册按钮事件
        btnAccept.onClick.AddListener(OnClickAcceptBtn);

        // 注册KBE事件
        Event.registerOut("OnSpriteAcceptOrder", this, "OnSpriteAcceptOrder");
        Event.registerOut("OnOrderTimeOut", this, "OnOrderTimeOut");
        Event.registerOut("OnForceBreakOrder", this, "OnForceBreakOrder");
        Event.registerOut("OnComplain", this, "OnComplain");

        // 注册对话框事件
        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;

        PreparePanel();
    }

    void OnDisable() {
        // 熄屏常亮
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        // 注销按钮事件
        btnAccept.onClick.RemoveListener(OnClickAcceptBtn);

        // 注销KBE事件
        Event.deregisterOut(this);

        // 注销对话框事件
        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;

        ResetPanel();
    }

    void OnApplicationPause(bool pause) {
        if (pause) {
            fTimePause = Time.realtimeSinceStartup;
        }
        else {
            // Mathf.Min keeps the unsigned value from wrapping: with iTime 50 and a 70-second
            // pause, 50 is subtracted and the display reads 00:00. The cast drops any fraction of
            // a second.
            iTime -= (uint)Mathf.Min(iTime, Time.realtimeSinceStartup - fTimePause);
            uint iMin = iTime / 60;
            uint iSec = iTime % 60;
            // The format is "0" + minutes + ":" + two-digit seconds, so 95 seconds shows 01:35. It
            // relies on fewer than ten minutes remaining, which the 120-second window keeps.
            txtCountDown.text = "0" + iMin.ToString() + ":" + (iSec < 10 ? "0" + iSec.ToString() : iSec.ToString());
        }
    }

    void OnClickAcceptBtn() {
        // Only sends the request; the panel changes when the server answers through
        // OnSpriteAcceptOrder.
        Event.fireIn("SpriteAcceptOrder");
    }

    /// <summary>
    /// 对话框事件
    /// </summary>
    /// <param name="dlgNo">对话框编号</param>
    void OnClickMdlDlg1Btn(ushort dlgNo) {
        // 关闭窗口
        if (dlgNo == DlgDef.DLG26 || dlgNo == DlgDef.DLG44) {
            // DLG26 comes from the order-closed dialogs and DLG44 from the timeout dialog; other
            // numbers, such as the DLG0 warning, leave the panel open.
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 精灵接到订单事件
    /// </summary>
    /// <param name="orderData">订单信息</param>
    public void OnSpriteAcceptOrder(ORDER_DATA orderData) {
        // 保存订单信息
        GlobalData.nameCard.orderData = orderData;
        // The order is stored before the state check, so even a closed order replaces the saved
        // one. State 0 shows the closed dialog, state 2 enters scene 3, and any other state only
        // stores the data.
        if (orderData.state == 0) {
            // 订单关闭
            GameObject prefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject goMdlDlg1 = Instantiate(prefabMdlDlg1, this.transform);
            goMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("订单关闭", "很抱歉，由于客户离线，订单已被系统关闭！", "好的", DlgDef.DLG26);
        }
        else if (orderData.state == 2) {
            // 转入聊界面
            SceneManager.LoadScene(3);
        }
    }

    /// <summary>
    /// 订单超时事件
    /// </summary>
    /// <param name="nameCard">精灵name card</param>
    public void OnOrderTimeOut(NAME_CARD nameCard) {
        // 扣现金
        float fCash = GlobalData.nameCard.cash - nameCard.cash;
        GlobalData.nameCard = nameCard;

        // 警告提示框
        GameObject prefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject goMdlDlg1 = Instantiate(prefabMdlDlg1, this.transform);
        string strTimeStamp = GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString());
        string strMdlTips = strTimeStamp + " 您的订单超时未响应，根据《精灵客服公约》第四条约定，与灵已扣除您" + fCash.ToString("0.00") + "现金，并关闭您的接单状态!";
        goMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("订单超时", strMdlTips, "我知道了", DlgDef.DLG44);
    }

    /// <summary>
    /// 订单被顾客强制取消
    /// </summary>
    /// <param name="nameCard">精灵name card</param>
    public void OnForceBreakOrder(NAME_CARD nameCard) {
        // 保存精灵数据
        GlobalData.nameCard = nameCard;

        // 弹出对话框回到物界面
        GameObject prefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject goMdlDlg1 = Instantiate(prefabMdlDlg1, this.transform);
        goMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("订单关闭", "很抱歉，由于客户离线，订单已被系统关闭！", "好的", DlgDef.DLG26);
    }

    /// <summary>
    /// 客户投诉
    /// </summary>
    /// <param name="fScore">综合得分</param>
    public void OnComplain(float fScore) {
        // 提示并弹框
        GlobalData.nameCard.averageScore = fScore;
        GameObject goPrefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject goMdlDlg1 = Instantiate(goPrefabMdlDlg1, this.transform);
        string strTimeStamp = GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString());
        string strMdlTips = strTimeStamp + " 您因订单超时被客户投诉，根据《精灵客服公约》第四条约定，本次服务记0分！";
        // OnClickMdlDlg1Btn does not handle DLG0, so this warning leaves the order panel open.
        goMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("警告", strMdlTips, "下次注意", DlgDef.DLG0);

        // 检查分数
        CheckScoreLessThan40();
    }

    void PreparePanel() {
        // 隐藏所有说明
        emptyFree.SetActive(false);
        emptyTopic.SetActive(false);
        emptyStory.SetActive(false);
        emptyEmotion.SetActive(false);
        emptyGame.SetActive(false);
        emptyLover.SetActive(false);
        emptyCustom.SetActive(false);

        // 倒计时
        InvokeRepeating("StartCountDown", 1f, 1f);

        // 加载头像
        StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarClient, rawImgAvatar, false));
        StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarClient, rawImgBg, false));

        // 刷新基本信息
        txtNickname.text = GlobalData.nameCard.orderData.nicknameClient;
        prefabSexAndAge.GetComponent<SexAndAgeCtl>().InitData(GlobalData.nameCard.orderData.sexClient, GlobalTools.GetAgeByBirthDate(GlobalData.nameCard.orderData.birthdayClient).ToString());
        // The arithmetic is unsigned: 30 seconds after the order was created this gives 90. Past
        // 120 seconds, or with a server time earlier than the creation time, the result wraps
        // above 120. The check below then sets 0 or 120 respectively; for example, a server time 5
        // seconds early first yields 125 and then 120.
        iTime = 120u - (GlobalTools.GetServerTime() - GlobalData.nameCard.orderData.timeGenOrder);
        if (iTime > 120u) {
            iTime = GlobalTools.GetServerTime() < GlobalData.nameCard.orderData.timeGenOrder ? 120u : 0u;
        }
        uint iMin = iTime / 60;
        uint iSec = iTime % 60;
        txtCountDown.text = "0" + iMin.ToString() + ":" + (iSec < 10 ? "0" + iSec.ToString() : iSec.ToString());
        // GetOrderTitle also shows the detail group for the order mode, so it must run after all
        // seven groups are hidden at the top of this method.
        txtOrderTitle.text = GetOrderTitle();
        // The try-chat tip appears only when iTryChatMinu is positive.
        txtTipsTryChat.gameObject.SetActive(GlobalData.nameCard.orderData.iTryChatMinu > 0);
    }

    void ResetPanel() {
        // CancelInvoke with no arguments stops every Invoke on this behaviour, which here is only
        // the countdown.
        this.CancelInvoke();
    }

    /// <summary>
    /// 获取订单标题
    /// </summary>
    /// <returns>订单标题</returns>
    string GetOrderTitle() {
        // Builds "type-mode" from two codes: type 1 to 4 picks the channel and mode 1 to 7 picks
        // the chat mode. An unknown code adds nothing, leaving for example "-" followed by the
        // mode. Besides returning the title, it fills and shows the one detail group for the mode.
        byte iOrderType = GlobalData.nameCard.orderData.type;
        byte iOrderMode = GlobalData.nameCard.orderData.mode;
        string strOrderTitle = string.Empty;

        switch (iOrderType) {
            case 1:
                strOrderTitle = "文字聊天";
                break;
            case 2:
                strOrderTitle = "语音聊天";
                break;
            case 3:
                strOrderTitle = "语音通话";
                break;
            case 4:
                strOrderTitle = "视频通话";
                break;
            default:
                break;
        }

        strOrderTitle += "-";
        switch (iOrderMode) {
            case 1:
                strOrderTitle += "自由聊天";
                emptyFree.SetActive(true);
                break;
            case 2:
                strOrderTitle += "话题";
                txtTopic.text = GlobalData.nameCard.orderData.argv;
                emptyTopic.SetActive(true);
                break;
            case 3:
                strOrderTitle += "故事模式";
                // The story argv must hold at least three '&'-separated parts (time, scene and
                // role); with fewer, the indexing throws.
                string[] strStoryDetail = GlobalData.nameCard.orderData.argv.Split('&');
                txtStoryTime.text = strStoryDetail[0];
                txtStoryScene.text = strStoryDetail[1];
                txtStoryRole.text = strStoryDetail[2];
                emptyStory.SetActive(true);
                break;
            case 4:
                strOrderTitle += "拯救不开心";
                txtEmotionType.text = GlobalData.nameCard.orderData.argv;
                emptyEmotion.SetActive(true);
                break;
            case 5:
                strOrderTitle += "真心话大冒险";
                emptyGame.SetActive(true);
                break;
            case 6:
                strOrderTitle += "恋爱体验";
                emptyLover.SetActive(true);
                break;
            case 7:
                strOrderTitle += "私人定制";
                emptyCustom.SetActive(true);
                break;
            default:
                break;
        }

        return strOrderTitle;
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    void StartCountDown() {
        // Decrements only while positive, so the unsigned counter never wraps. Reaching zero shows
        // 00:00 and stops the repeating invoke.
        if (iTime > 0) {
            iTime--;
        }
        if (iTime <= 0) {
            txtCountDown.text = "00:00";
            this.CancelInvoke();
        }
        else {
            uint iMin = iTime / 60;
            uint iSec = iTime % 60;
            txtCountDown.text = "0" + iMin.ToString() + ":" + (iSec < 10 ? "0" + iSec.ToString() : iSec.ToString());
        }
    }

    /// <summary>
    /// 检查分数
    /// </summary>
    void CheckScoreLessThan40() {
        // Below 40, bSprite 1 gets the account-ban message and any other value gets the generic
        // one. The two-button dialog is parented to this panel's parent, so deactivating this
        // panel does not hide it.
        if (GlobalData.nameCard.averageScore < 40f) {
            string strMdlDlg2Tips = string.Empty;
            if (GlobalData.nameCard.bSprite == 1) {
                strMdlDlg2Tips = "很抱歉！由于您总评分低于40分，根据《精灵客服公约》第八条约定，与灵已将您当前帐号永久封号";
            }
            else {
                strMdlDlg2Tips = "此帐号涉嫌违规，暂时无法登录！";
            }

            // 弹框
            GameObject goPrefabMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
            GameObject goMdlDlg2 = Instantiate(goPrefabMdlDlg2, this.transform.parent);
            goMdlDlg2.GetComponent<MdlDlg2Ctl>().Show("帐号异常", strMdlDlg2Tips, "<color=#ff0027ff>重置帐号</color>", "退出", DlgDef.DLG39);
        }
    }

}
