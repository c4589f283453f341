/*
 * Shows the order rating panel: a score field clamped to 100, a comment field, and a submit button
 * that works only while a countdown is running. PreparePanel sets the countdown to 240 minus the
 * seconds since the order's charging stopped, and StartCountDown lowers it once per second.
 * Submitting fires CommentOrder to KBEngine. The OnCommentOrder reply stores the returned name
 * card and, for the client side, shows a success dialog. Closing either the success dialog or the
 * time-out dialog logs out through CAppMgr.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using KBEngine;

public class UIComment : MonoBehaviour 
{
    public RawImage rawImgAvatar;
    public InputField inputFieldScore;
    public InputField inputFieldContent;
    public Button btnSubmit;

    private int iSurvivalTime;

    void OnEnable()
    {
        btnSubmit.onClick.AddListener(OnClickSubmitBtn);

        // The reply is delivered to the method named OnCommentOrder on this object; deregisterOut
        // in OnDisable removes it.
        KBEngine.Event.registerOut("OnCommentOrder", this, "OnCommentOrder");

        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
        inputFieldScore.onValueChanged.AddListener(OnScoreTextChanged);

        PreparePanel();
    }

    void OnDisable()
    {
        btnSubmit.onClick.RemoveListener(OnClickSubmitBtn);

        KBEngine.Event.deregisterOut(this);

        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;
        inputFieldScore.onValueChanged.RemoveListener(OnScoreTextChanged);
        CancelInvoke();
    }

    void OnClickSubmitBtn()
    {
        if (iSurvivalTime <= 0)
        {
            GameObject prefabMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject objMdlDlg = Instantiate(prefabMdlDlg, transform);
            objMdlDlg.GetComponent<MdlDlg1Ctl>().Show("失败", "由于您未及时评价，系统已默认好评！", "好的", DlgDef.DLG34, true);
            return;
        }

        byte iScore;
        // Empty or non-numeric text, negatives and values above 255 fail the parse and show a tip.
        if (!byte.TryParse(inputFieldScore.text, out iScore))
        {
            GameObject prefabErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject objErrorTips = Instantiate(prefabErrorTips, transform);
            objErrorTips.GetComponent<ErrorTipsCtl>().Show("还没有输入评分哦~", 0.125f, 1f, 0.25f);
            return;
        }

        KBEngine.Event.fireIn("CommentOrder", iScore, inputFieldContent.text);
    }

    void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG30 || dlgNo == DlgDef.DLG34)
        {
            GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
        }
    }

    void OnScoreTextChanged(string sScore)
    {
        int iScore;
        // Typing a number over 100, such as 150, resets the field to 100.
        if (sScore != string.Empty && int.TryParse(sScore, out iScore) && iScore > 100)
        {
            inputFieldScore.text = "100";
        }
    }

    public void OnCommentOrder(byte iScore, float fMoney, NAME_CARD nameCard)
    {
        GlobalData.nameCard = nameCard;

        if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)
        {
            GameObject prefabMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject objMdlDlg = Instantiate(prefabMdlDlg, transform);
            objMdlDlg.GetComponent<MdlDlg1Ctl>().Show("成功", nameCard.orderData.nicknameServer + "已经收到了你想告诉Ta的话", "好的", DlgDef.DLG30, true);
        }   
    }

    private void PreparePanel()
    {
        StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarServer, rawImgAvatar, false));

        // If the server time is 1000 and charging stopped at 900, 140 seconds remain. A value
        // already at or below zero still gets one tick, and that tick cancels the countdown.
        iSurvivalTime = 240 - (int)(GlobalTools.GetServerTime() - GlobalData.nameCard.orderData.timeStopCharge);

        InvokeRepeating("StartCountDown", 0f, 1f);

        inputFieldScore.text = "100";
    }

    private void StartCountDown()
	{
        iSurvivalTime--;

        if (iSurvivalTime <= 0)
        {
            CancelInvoke();
        }
	}
}
