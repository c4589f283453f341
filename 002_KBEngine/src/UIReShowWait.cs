/*
 * Keeps the user waiting on a sent order for the rest of its 120-second window. It shows the
 * server side's avatar and home photo, a countdown, and a progress message that advances at
 * randomized thresholds. PreparePanel draws the thresholds and computes the remaining time, and
 * StartCountDown ticks once a second, choosing the message from the seconds already waited. An
 * accepted order loads scene 3. A timeout shows the coin compensation in a DLG27 dialog: its left
 * button closes the panel, and its right button files a complaint, whose OnComplain reply switches
 * to panelComplain.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Event = KBEngine.Event;

public class UIReShowWait : MonoBehaviour {
    public GameObject panelComplain;
    public RawImage rawImgAvatar;
    public Text txtCountDown;
    public Text txtProg;

    /// <summary>
    /// Thresholds, in seconds waited, for the progress messages; each message holds while the wait
    /// is at most its step. Steps 1, 5, 6, 11 and 12 are fixed, and GenRandomStepTime draws the
    /// rest from the step before each.
    /// </summary>
    private int iBeginTimeStep1 = 1;
    private int iBeginTimeStep2; // 开始下发时间戳
    private int iBeginTimeStep3; // 正在下发时间戳
    private int iBeginTimeStep4; // 客服已收到通知时间戳
    private int iBeginTimeStep5 = 51;
    private int iBeginTimeStep6 = 61;
    private int iBeginTimeStep7; // 开始再次下发时间戳
    private int iBeginTimeStep8; // 正在下发时间戳
    private int iBeginTimeStep9; // 客服已收到通知时间戳
    private int iBeginTimeStep10; // 客服已收到通知时间戳
    private int iBeginTimeStep11 = 116; // 即将得到与灵币补偿
    private int iBeginTimeStep12 = 118; // 正在计算与灵币补偿
    private int iTime = 120; // 超时时间120s
    private float fTimePause; // 暂停时间

    void OnEnable() {
        // 屏幕常亮
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // 注册KBE事件
        Event.registerOut("OnSpriteAcceptOrder", this, "OnSpriteAcceptOrder");
        Event.registerOut("OnOrderTimeOut", this, "OnOrderTimeOut");
        Event.registerOut("OnComplain", this, "OnComplain");

        // 注册对话框事件
        DlgEvents.OnClickMdlDlg2BtnLeft += OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;

        // 初始化
        PreparePanel();
    }

    void OnDisable() {
        // 熄屏常亮
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        // 注销KBE事件
        Event.deregisterOut(this);

        // 注销对话框事件
        DlgEvents.OnClickMdlDlg2BtnLeft -= OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;

        // 重置数据
        ResetPanel();
    }

    void OnApplicationPause(bool pause) {
        if (pause) {
            fTimePause = Time.realtimeSinceStartup;
        }
        else {
            // Subtracts the whole seconds spent paused, with no lower clamp. The next
            // StartCountDown tick treats a value at or below zero by showing 00:00 and stopping.
            iTime -= (int)(Time.realtimeSinceStartup - fTimePause);
            int iMin = iTime / 60;
            int iSec = iTime % 60;
            txtCountDown.text = "0" + iMin.ToString() + ":" + (iSec < 10 ? "0" + iSec.ToString() : iSec.ToString());
        }
    }
    
    void OnClickMdlDlg2BtnLeft(ushort dlgNo) {
        if (dlgNo == DlgDef.DLG27) {
            this.gameObject.SetActive(false);
        }
    }

    void OnClickMdlDlg2BtnRight(ushort dlgNo) {
        if (dlgNo == DlgDef.DLG27) {
            // The complaint carries dbIDServer from the stored order.
            Event.fireIn("Complain", GlobalData.nameCard.orderData.dbIDServer);
        }
    }

    /// <summary>
    /// 精灵接到订单事件
    /// </summary>
    /// <param name="orderData">订单信息</param>
    public void OnSpriteAcceptOrder(ORDER_DATA orderData) {
        // 保存订单信息并转入聊界面
        GlobalData.nameCard.orderData = orderData;
        SceneManager.LoadScene(3);
    }

    /// <summary>
    /// 订单超时事件
    /// </summary>
    /// <param name="nameCard">精灵namecard</param>
    public void OnOrderTimeOut(NAME_CARD nameCard) {
        // 与灵币补偿
        float fCoin = nameCard.coin - GlobalData.nameCard.coin;
        GlobalData.nameCard = nameCard;

        // 弹框提示
        GameObject prefabMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
        GameObject goMdlDlg2 = Instantiate(prefabMdlDlg2, this.transform);
        string strMdlTips = "已为您补偿" + fCoin.ToString("0.00") + "与灵币，请查收！您可选择是否投诉本次服务";
        goMdlDlg2.GetComponent<MdlDlg2Ctl>().Show("订单超时", strMdlTips, "不投诉", "投诉", DlgDef.DLG27);
    }

    public void OnComplain(float fScore) {
        // Replaces this panel with panelComplain.
        this.gameObject.SetActive(false);
        panelComplain.SetActive(true);
    }

    /// <summary>
    /// 初始化对话框
    /// </summary>
    void PreparePanel() {
        // 生成随机重试时间
        GenRandomStepTime();

        // 计算等待时间
        iTime = 120 - (int)(GlobalTools.GetServerTime() - GlobalData.nameCard.orderData.timeGenOrder);

        // 加载头像
        StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarServer, rawImgAvatar, false));
        StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.homePagePhotoServer, GetComponent<Image>()));

        // 倒计时
        InvokeRepeating("StartCountDown", 1f, 1f);
    }

    /// <summary>
    /// 重置对话框
    /// </summary>
    void ResetPanel() {
        this.CancelInvoke();
    }

    void StartCountDown() {
        iTime--;
        if (iTime <= 0) {
            txtCountDown.text = "00:00";
            this.CancelInvoke();
        }
        else {
            int iMin = iTime / 60;
            int iSec = iTime % 60;
            txtCountDown.text = "0" + iMin.ToString() + ":" + (iSec < 10 ? "0" + iSec.ToString() : iSec.ToString());

            // Seconds already waited; for example, iTime 60 gives 60.
            int iWaitTime = 120 - iTime;
            if (iWaitTime <= iBeginTimeStep2) {
                txtProg.text = "正在下发通知";
            }
            else if (iWaitTime <= iBeginTimeStep3) {
                txtProg.text = "通知已下发";
            }
            else if (iWaitTime <= iBeginTimeStep4) {
                txtProg.text = "精灵客服可能正在赶来的路上~";
            }
            else if (iWaitTime <= iBeginTimeStep5) {
                txtProg.text = "这可能是一个慢吞吞的精灵...";
            }
            else if (iWaitTime <= iBeginTimeStep6) {
                // Counts down to step 6: a wait of 55 shows 6 seconds until the second notice, and
                // a wait of 61 shows 0.
                txtProg.text = (10 - (iWaitTime - iBeginTimeStep5)).ToString() + "秒后下发第二次通知";
            }
            else if (iWaitTime <= iBeginTimeStep7) {
                txtProg.text = "正在下发第二次通知";
            }
            else if (iWaitTime <= iBeginTimeStep8) {
                txtProg.text = "第二次通知已下发";
            }
            else if (iWaitTime <= iBeginTimeStep9) {
                txtProg.text = "精灵客服可能正在赶来的路上~";
            }
            else if (iWaitTime <= iBeginTimeStep10) {
                txtProg.text = "这个精灵可能出了一点小状况";
            }
            else if (iWaitTime <= iBeginTimeStep11) {
                txtProg.text = "即将得到与灵币补偿";
            }
            else if (iWaitTime <= iBeginTimeStep12) {
                txtProg.text = "正在计算与灵币补偿";
            }
            else {
                txtProg.text = "正在下发与灵币";
            }
        }
    }

    void GenRandomStepTime() {
        // A separate System.Random is built for each draw, each seeded by its own GetRandomSeed
        // call.
        System.Random rRandom1 = new System.Random(GlobalStory.GetRandomSeed());
        // Next excludes its upper bound, so step 2 is 5 to 10, step 3 adds 1 to 6, and step 4 adds
        // 25 to 35, ending at most at 51, which is step 5. Likewise step 10 ends at most at 116,
        // which is step 11, so the stages stay in order.
        iBeginTimeStep2 = rRandom1.Next(4, 10) + iBeginTimeStep1;
        System.Random rRandom2 = new System.Random(GlobalStory.GetRandomSeed());
        iBeginTimeStep3 = rRandom2.Next(1, 7) + iBeginTimeStep2;
        System.Random rRandom3 = new System.Random(GlobalStory.GetRandomSeed());
        iBeginTimeStep4 = rRandom3.Next(25, 36) + iBeginTimeStep3;
        System.Random rRandom4 = new System.Random(GlobalStory.GetRandomSeed());
        iBeginTimeStep7 = rRandom4.Next(4, 10) + iBeginTimeStep6;
        System.Random rRandom5 = new System.Random(GlobalStory.GetRandomSeed());
        iBeginTimeStep8 = rRandom5.Next(1, 7) + iBeginTimeStep7;
        System.Random rRandom6 = new System.Random(GlobalStory.GetRandomSeed());
        iBeginTimeStep9 = rRandom6.Next(25, 36) + iBeginTimeStep8;
        System.Random rRandom7 = new System.Random(GlobalStory.GetRandomSeed());
        iBeginTimeStep10 = rRandom7.Next(0, 6) + iBeginTimeStep9;
    }

}
