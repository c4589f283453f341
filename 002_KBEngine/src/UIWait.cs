/*
 * Waiting screen after an order is placed. It keeps the screen awake, runs a 120-second countdown
 * and shows progress messages whose switch points are partly randomised each time. It listens for
 * three server events. Acceptance stores the order and loads scene 3. A timeout shows the coin
 * compensation with a choice to complain. A complaint result, or declining to complain, returns to
 * the free-chat panel and restores the home page elements.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using KBEngine;
using Event = KBEngine.Event;

public class UIWait : MonoBehaviour
{
    public RawImage rawImgAvatar;

    public GameObject panelComplain;
    public GameObject panelFreeChatMode;

    public Transform transPanelChooseChatMode;

    public Text txtCountDown;

    public Text txtProg;

    /// <summary>
    /// Seconds left in the countdown; elapsed time is 120 minus this.
    /// </summary>
    private int iTime = 120;
    /// <summary>
    /// Elapsed-second boundaries for the progress messages. Steps 1, 5, 6, 11 and 12 are fixed;
    /// GenRandomStepTime fills the others before each countdown.
    /// </summary>
    private int iBeginTimeStep1 = 0;
    private int iBeginTimeStep2;
    private int iBeginTimeStep3;
    private int iBeginTimeStep4;
    private int iBeginTimeStep5 = 51;
    private int iBeginTimeStep6 = 60;
    private int iBeginTimeStep7;
    private int iBeginTimeStep8;
    private int iBeginTimeStep9;
    private int iBeginTimeStep10;
    private int iBeginTimeStep11 = 115;
    private int iBeginTimeStep12 = 117;

    /// <summary>
    /// Real time at which the app was paused, used to catch the countdown up on resume.
    /// </summary>
    private float fTimePause = 0;

    void OnEnable()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;  // 保持常亮

        Event.registerOut("OnSpriteAcceptOrder", this, "OnSpriteAcceptOrder");
        Event.registerOut("OnOrderTimeOut", this, "OnOrderTimeOut");
        Event.registerOut("OnComplain", this, "OnComplain");

        DlgEvents.OnClickMdlDlg2BtnLeft += OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;

        PreparePanel();
    }

    void OnDisable()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;   // 恢复设置
        Event.deregisterOut(this);

        DlgEvents.OnClickMdlDlg2BtnLeft -= OnClickMdlDlg2BtnLeft;
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;

        ResetPanel();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // The countdown ticks only while the app runs, so the real paused time is subtracted
            // on resume. Paused at 100 s and resumed at 130 s takes 30 s off iTime.
            fTimePause = Time.realtimeSinceStartup;
        }
        else
        {
            iTime -= (int)(Time.realtimeSinceStartup - fTimePause);

            int iMinute = iTime / 60;
            int iSecond = iTime % 60;

            // Minutes get a single leading 0; for example 75 s shows "01:15".
            txtCountDown.text = "0" + iMinute + ":" + (iSecond < 10 ? "0" + iSecond : iSecond.ToString());
        }
    }

    private void OnClickMdlDlg2BtnLeft(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG27)  // 您暂时未收到反馈结果，是否取消等待
        {
            gameObject.SetActive(false);
            transform.parent.gameObject.SetActive(false);
            panelFreeChatMode.SetActive(true);

            transform.parent.parent.GetComponent<UIHomePage>().ShowPanelElements(true);
        }
    }

    private void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG27)  // 您暂时未收到反馈结果，是否取消等待
        {
            // Sends the complaint for this order's server ID; the result comes back through
            // OnComplain.
            Event.fireIn("Complain", GlobalData.nameCard.orderData.dbIDServer);
        }
    }

    public void OnSpriteAcceptOrder(ORDER_DATA orderData)
    {
        GlobalData.nameCard.orderData = orderData;
        // Scene index 3 is loaded directly, so the accepted order is stored in GlobalData first
        // for that scene to read.
        SceneManager.LoadScene(3);
    }

    public void OnOrderTimeOut(NAME_CARD nameCard)
    {
        // Compensation is the new coin balance minus the old one, read before the stored name card
        // is replaced. 5.00 before and 7.50 after shows 2.50.
        float fCoinDiffLast = nameCard.coin - GlobalData.nameCard.coin;
        GlobalData.nameCard = nameCard;

        GameObject goPrefab = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
        GameObject goDlg2 = Instantiate(goPrefab, transform);
        goDlg2.GetComponent<MdlDlg2Ctl>().Show("订单超时", "已为您补偿" + fCoinDiffLast.ToString("0.00") + "与灵币，请查收！您可选择是否投诉本次服务", "不投诉", "投诉", DlgDef.DLG27, true);
    }

    public void OnComplain(float fScore)
    {
        gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
        panelFreeChatMode.SetActive(true);

        transform.parent.parent.GetComponent<UIHomePage>().ShowPanelElements(true);

        panelComplain.SetActive(true);
    }

    private void PreparePanel()
    {
        // Hides the first seven children of the chat-mode panel while waiting.
        for (int i = 0; i < 7; ++i)
        {
            transPanelChooseChatMode.GetChild(i).gameObject.SetActive(false);
        }

        GenRandomStepTime();

        iTime = 120;
        txtCountDown.text = "02:00";
        txtProg.text = "正在下发通知";

        StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.spriteData.avatar, rawImgAvatar, false));

        // The first tick comes after one second, then one each second until iTime reaches 0 or the
        // panel is disabled.
        InvokeRepeating("StartCountDown", 1.0f, 1.0f);
    }

    private void ResetPanel()
    {
        CancelInvoke();
    }

    private void StartCountDown()
    {
        --iTime;

        if (iTime <= 0)
        {
            txtCountDown.text = "00:00";
            CancelInvoke();
        }
        else
        {
            int iMinute = iTime / 60;
            int iSecond = iTime % 60;

            txtCountDown.text = "0" + iMinute + ":" + (iSecond < 10 ? "0" + iSecond : iSecond.ToString());

            // Elapsed seconds pick the message: the first boundary greater than iGoOnTime wins, so
            // the boundaries must rise in order.
            int iGoOnTime = 120 - iTime;

            if (iGoOnTime < iBeginTimeStep2)
            {
                txtProg.text = "正在下发通知";
            }
            else if (iGoOnTime < iBeginTimeStep3)
            {
                txtProg.text = "通知已下发";
            }
            else if (iGoOnTime < iBeginTimeStep4)
            {
                txtProg.text = "精灵客服可能正在赶来的路上~";
            }
            else if (iGoOnTime < iBeginTimeStep5)
            {
                txtProg.text = "这可能是一个慢吞吞的精灵...";
            }
            else if (iGoOnTime < iBeginTimeStep6)
            {
                // Counts down to the second notice at 60 s; at 55 s elapsed it shows 6.
                txtProg.text = (iBeginTimeStep6 - iGoOnTime + 1).ToString() + "秒后下发第二次通知";
            }
            else if (iGoOnTime < iBeginTimeStep7)
            {
                txtProg.text = "正在下发第二次通知";
            }
            else if (iGoOnTime < iBeginTimeStep8)
            {
                txtProg.text = "第二次通知已下发";
            }
            else if (iGoOnTime < iBeginTimeStep9)
            {
                txtProg.text = "精灵客服可能正在赶来的路上~";
            }
            else if (iGoOnTime < iBeginTimeStep10)
            {
                txtProg.text = "这个精灵可能出了一点小状况";
            }
            else if (iGoOnTime < iBeginTimeStep11)
            {
                txtProg.text = "即将得到与灵币补偿";
            }
            else if (iGoOnTime < iBeginTimeStep12)
            {
                txtProg.text = "正在计算与灵币补偿";
            }
            else
            {
                txtProg.text = "正在下发与灵币";
            }
        }
    }

    private void GenRandomStepTime()
    {
        // Each draw uses a new Random seeded from GlobalStory.GetRandomSeed.
        System.Random ran1 = new System.Random(GlobalStory.GetRandomSeed());
        System.Random ran1_1 = new System.Random(GlobalStory.GetRandomSeed());
        // Next(min, max) excludes max, so each gap is 2 to 4 s: step 2 falls in 2–4 and step 3 in
        // 4–8.
        iBeginTimeStep2 = ran1.Next(2, 5) + iBeginTimeStep1;
        iBeginTimeStep3 = ran1_1.Next(2, 5) + iBeginTimeStep2;

        System.Random ran2 = new System.Random(GlobalStory.GetRandomSeed());
        // Adds 25 to 39 s, so step 4 is at most 47, below the fixed step 5 at 51.
        iBeginTimeStep4 = ran2.Next(25, 40) + iBeginTimeStep3;

        System.Random ran3 = new System.Random(GlobalStory.GetRandomSeed());
        System.Random ran3_1 = new System.Random(GlobalStory.GetRandomSeed());
        // The second-notice phase mirrors the first, starting from the fixed 60 s: step 7 falls in
        // 62–64 and step 8 in 64–68.
        iBeginTimeStep7 = ran3.Next(2, 5) + iBeginTimeStep6;
        iBeginTimeStep8 = ran3_1.Next(2, 5) + iBeginTimeStep7;

        System.Random ran4 = new System.Random(GlobalStory.GetRandomSeed());
        // Step 9 is at most 107, and step 10 adds 0 to 5 for at most 112, so both stay below the
        // fixed 115.
        iBeginTimeStep9 = ran4.Next(25, 40) + iBeginTimeStep8;

        System.Random ran5 = new System.Random(GlobalStory.GetRandomSeed());
        iBeginTimeStep10 = ran5.Next(0, 6) + iBeginTimeStep9;
    }
}
