/*
 * Runs a statistics panel backed by two server requests. The refresh button fires CallWatchDog,
 * and the reply arrives in OnCallWatchDog, which fills every text field and shows a tip. The reset
 * button first asks for confirmation in dialog DLG61. Confirming it fires ResetWatchDog, answered
 * by OnResetWatchDog with a tip. All button, server and dialog subscriptions are made in OnEnable
 * and removed in OnDisable, so the panel only listens while it is active.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIIllegalWatchDog : MonoBehaviour
{

    public Text txtOlUserCnt;
    public Text txtOrderUserCnt;
    public Text txtWaitOrderUserCnt;
    public Text txtLoginCnt;
    public Text txtSignInCntToday;
    public Text txtSignInCoinToday;
    public Text txtSpriteCnt;
    public Text txtUserCnt;
    public Text txtMoney;
    public Text txtCashOutMoney;
    public Text txtOrderCnt;
    public Text txtGenOrderCnt;
    public Text txtFootStepCnt;
    public Text txtAvatarPoolCnt;

    public Button btnRefreshWatchDog;
    public Button btnResetWatchDog;
    public Text txtLastResetTime;

    /// <summary>
    /// Listeners are added on every enable and removed on every disable, so re-activating the panel
    /// keeps one subscription per handler.
    /// </summary>
    void OnEnable()
    {
        btnResetWatchDog.onClick.AddListener(OnClickResetWatchDogBtn);
        btnRefreshWatchDog.onClick.AddListener(OnClickRefreshWatchDogBtn);

        KBEngine.Event.registerOut("OnCallWatchDog", this, "OnCallWatchDog");
        KBEngine.Event.registerOut("OnResetWatchDog", this, "OnResetWatchDog");
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
    }

    void OnDisable()
    {
        btnResetWatchDog.onClick.RemoveListener(OnClickResetWatchDogBtn);
        btnRefreshWatchDog.onClick.RemoveListener(OnClickRefreshWatchDogBtn);

        KBEngine.Event.deregisterOut(this);
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
    }

    #region button events
    private void OnClickResetWatchDogBtn()
    {
        GameObject resourceDlg = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
        GameObject go_MdlDlg2 = Instantiate(resourceDlg, this.transform);
        MdlDlg2Ctl scr_MdlDlg2 = go_MdlDlg2.GetComponent<MdlDlg2Ctl>();
        scr_MdlDlg2.Show("提示", "确定还原？",
            "取消", "<color=#ff0027ff>确定</color>", DlgDef.DLG61, true);
    }

    private void OnClickRefreshWatchDogBtn()
    {
        KBEngine.Event.fireIn("CallWatchDog");
    }

    /// <summary>
    /// DlgEvents is shared with other listeners, such as CMainMgr, so only DLG61 is handled here.
    /// </summary>
    private void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG61)
        {
           KBEngine.Event.fireIn("ResetWatchDog");
        }
    }
    #endregion

    #region network events
    /// <summary>
    /// Only shows a tip. The displayed figures stay unchanged until the next refresh.
    /// </summary>
    public void OnResetWatchDog()
    {
        GameObject resourceErrorTip = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject go_ErrTips1 = Instantiate(resourceErrorTip, this.transform);
        ErrorTipsCtl scr_ErrTips1 = go_ErrTips1.GetComponent<ErrorTipsCtl>();
        scr_ErrTips1.Show("还原成功", 0.125f, 1f, 0.25f);
    }

    /// <summary>
    /// Counters that have an increment are shown as "total(added)". For example, iUserCnt 120 and
    /// iUserCntAdd 5 display "120(5)". The sign-in coin value is fixed to two decimals, while the
    /// money fields use default float formatting.
    /// </summary>
    public void OnCallWatchDog(KBEngine.WATCH_DOG oWatchDog)
    {
        txtOrderUserCnt.text = oWatchDog.iOrderUserCnt.ToString();
        txtOlUserCnt.text = oWatchDog.iOlUserCnt.ToString();
        txtWaitOrderUserCnt.text = oWatchDog.iWaitOrderUserCnt.ToString();
        txtLoginCnt.text = oWatchDog.iLoginCntToday.ToString();
        txtSignInCntToday.text = oWatchDog.iSignInToday.ToString();
        txtSignInCoinToday.text = oWatchDog.fSignInCoinToday.ToString("0.00");
        txtSpriteCnt.text = oWatchDog.iSpriteCnt.ToString() + "(" + oWatchDog.iSpriteCntAdd.ToString() + ")";
        txtUserCnt.text = oWatchDog.iUserCnt.ToString() + "(" + oWatchDog.iUserCntAdd.ToString() + ")";
        txtOrderCnt.text = oWatchDog.iOrderCnt.ToString() + "(" + oWatchDog.iOrderCntAdd.ToString() + ")";
        txtGenOrderCnt.text = oWatchDog.iGenOrderCnt.ToString() + "(" + oWatchDog.iGenOrderCntAdd.ToString() + ")";
        txtMoney.text = oWatchDog.fMoney.ToString() + "(" + oWatchDog.fMoneyAdd.ToString() + ")";
        txtCashOutMoney.text = oWatchDog.fCashOutMoney.ToString() + "(" + oWatchDog.fCashOutMoneyAdd.ToString() + ")";
        txtFootStepCnt.text = oWatchDog.iFootStepCnt.ToString() + "(" + oWatchDog.iFootStepCntAdd.ToString() + ")";
        txtAvatarPoolCnt.text = oWatchDog.iAvatarPoolCnt.ToString();

        // iResetTime is turned into text through the same ConvertStringToDateTime helper that
        // CMainMgr uses for server time.
        txtLastResetTime.text = "上次还原时间：  " + GlobalTools.ConvertStringToDateTime(oWatchDog.iResetTime.ToString());
        GameObject resourceErrorTip = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject go_ErrTips1 = Instantiate(resourceErrorTip, this.transform);
        ErrorTipsCtl scr_ErrTips1 = go_ErrTips1.GetComponent<ErrorTipsCtl>();
        scr_ErrTips1.Show("刷新成功", 0.125f, 1f, 0.25f);
    }
    #endregion
}
