/*
 * Shows the pending registration-fee refund, service hours and average score from
 * GlobalData.nameCard, and lets the user apply for the refund. The apply button checks three
 * conditions in order before firing ReturnRegFee. The OnCashChange reply zeroes the pending fee,
 * stores the new cash and opens a DLG4 dialog whose button closes this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReturnRegFee : MonoBehaviour
{
    public Button btnBack;
    public Button btnApply;
    public Text txtResidueRegFee;
    public Text txtTotalServeTime;
    public Text txtAverageScore;

    private void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnApply.onClick.AddListener(OnClickApplyBtn);

        KBEngine.Event.registerOut("OnCashChange", this, "OnCashChange");
        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;

        PreparePanel();
    }

    private void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnApply.onClick.RemoveListener(OnClickApplyBtn);

        KBEngine.Event.deregisterOut(this);
        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;

        ResetPanel();
    }

    private void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
            OnClickBackBtn();
    }

    /// <summary>
    /// 方法 OnClickBackBtn 返回按钮点击响应
    /// </summary>
    private void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 方法 OnClickApplyBtn 点击申请按钮
    /// </summary>
    private void OnClickApplyBtn()
    {
        if (GlobalData.nameCard.residueRegFee <= 0d)
        {
            GameObject obj = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject dlg = Instantiate(obj, transform);
            dlg.GetComponent<ErrorTipsCtl>().Show("所有的注册费用都返还您了哦~", 0.125f, 1f, 0.25f);
        }
        else if (GlobalData.nameCard.totalServeTime / 60d < 200d)
        {
            GameObject obj = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject dlg = Instantiate(obj, transform);
            dlg.GetComponent<ErrorTipsCtl>().Show("累计服务时长达到200小时才可以申请哦~", 0.125f, 1f, 0.25f);
        }
        else if (GlobalData.nameCard.averageScore < 90f)
        {
            GameObject obj = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject dlg = Instantiate(obj, transform);
            dlg.GetComponent<ErrorTipsCtl>().Show("评分至少达到90分才可以申请哦~", 0.125f, 1f, 0.25f);
        }
        else
        {
            KBEngine.Event.fireIn("ReturnRegFee");
        }
    }

    private void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        // Only the DLG4 dialog opened in OnCashChange closes the panel; other modal dialogs are
        // ignored.
        if (dlgNo == DlgDef.DLG4)
            gameObject.SetActive(false);
    }

    public void OnCashChange(float fCash)
    {
        // Zeroing the fee locally means a second apply stops at the first check without sending
        // another request.
        GlobalData.nameCard.residueRegFee = 0f;
        GlobalData.nameCard.cash = fCash;

        GameObject obj = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject dlg = Instantiate(obj, transform);
        dlg.GetComponent<MdlDlg1Ctl>().Show("注册费用返还成功", "已返还至您的现金账户，请查收~", "好的", DlgDef.DLG4, true);
    }

    /// <summary>
    /// 方法 PreparePanel 准备面板内容
    /// </summary>
    private void PreparePanel()
    {
        txtResidueRegFee.text = "待返还费用￥" + GlobalData.nameCard.residueRegFee;
        // Uses the same division by 60 as the apply check, shown with the 小时 suffix.
        txtTotalServeTime.text = (GlobalData.nameCard.totalServeTime / 60) + "小时";
        // The cast truncates rather than rounds.
        txtAverageScore.text = ((int)GlobalData.nameCard.averageScore) + "分";
    }

    /// <summary>
    /// 方法 ResetPanel 重置面板内容
    /// </summary>
    private void ResetPanel()
    {
    }
}
