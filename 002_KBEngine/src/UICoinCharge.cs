/*
 * Runs a coin top-up panel. A digit keypad builds the amount as a decimal string. The pay button
 * checks for a bound phone and a nonzero amount, then opens bottom dialog DLG19, and the choice
 * made there fires an Alipay or WeChat order request into KBEngine. The server's order replies go
 * to the CPay component on the same GameObject. OnCoinChange, fired after a top-up, shows a
 * success dialog and updates whichever screen opened the panel, as recorded by SetPanelType.
 * Button, KBEngine and DlgEvents listeners exist only between OnEnable and OnDisable.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;

public class UICoinCharge : MonoBehaviour
{
    public Button btnBack;
    public Button btnInviter;
    public Text txtChargeCount;
    public Button btnPay;

    public Button btn0;
    public Button btn1;
    public Button btn2;
    public Button btn3;
    public Button btn4;
    public Button btn5;
    public Button btn6;
    public Button btn7;
    public Button btn8;
    public Button btn9;
    public Button btnDelete;

    public GameObject imgDialog;
    public InputField inputFieldInviter;
    public Button btnSubmit;
    public Button btnCancel;

    public enum PanelType
    {
        OpenByWu = 0,
        OpenByHomePageSendGift = 1,
        OpenByInOrderSendGift = 2,
        OpenByOrderRenew = 3
    }

    /// <summary>
    /// Holds digits only. It starts at 10, and UpdateChargeCount normalizes and caps it on each key
    /// press. The code sets no label from it until a key is pressed.
    /// </summary>
    private string strChargeCount = "10";   // 充值金额
    /// <summary>
    /// Stays OpenByWu (0) until SetPanelType is called. It decides Escape handling, back behaviour
    /// and what OnCoinChange refreshes.
    /// </summary>
    private PanelType ePanelType;

    #region Unity lifecycle
    private void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnInviter.onClick.AddListener(OnClickInviterBtn);
        btnPay.onClick.AddListener(OnClickPayBtn);
        btn0.onClick.AddListener(OnClick0Btn);
        btn1.onClick.AddListener(OnClick1Btn);
        btn2.onClick.AddListener(OnClick2Btn);
        btn3.onClick.AddListener(OnClick3Btn);
        btn4.onClick.AddListener(OnClick4Btn);
        btn5.onClick.AddListener(OnClick5Btn);
        btn6.onClick.AddListener(OnClick6Btn);
        btn7.onClick.AddListener(OnClick7Btn);
        btn8.onClick.AddListener(OnClick8Btn);
        btn9.onClick.AddListener(OnClick9Btn);
        btnDelete.onClick.AddListener(OnClickDeleteBtn);
        btnSubmit.onClick.AddListener(OnClickSubmitBtn);
        btnCancel.onClick.AddListener(OnClickCancelBtn);

        KBEngine.Event.registerOut("OnReqAlipayOrder", this, "OnReqAlipayOrder");
        KBEngine.Event.registerOut("OnReqWechatPayOrder", this, "OnReqWechatPayOrder");
        KBEngine.Event.registerOut("OnCoinChange", this, "OnCoinChange");
        KBEngine.Event.registerOut("OnSetInviter", this, "OnSetInviter");

        // DlgEvents are static events shared by every dialog, so the handlers filter on dialog
        // numbers. The matching removals in OnDisable stop a hidden panel from reacting.
        DlgEvents.OnClickBtmDlgBtns += new OnClickBtmDlgBtnsHandler(OnClickBtmDlgBtns);
        DlgEvents.OnClickMdlDlg1Btn += new OnClickMdlDlg1BtnHandler(OnClickMdlDlg1Btn);
    }

    private void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnInviter.onClick.RemoveListener(OnClickInviterBtn);
        btnPay.onClick.RemoveListener(OnClickPayBtn);
        btn0.onClick.RemoveListener(OnClick0Btn);
        btn1.onClick.RemoveListener(OnClick1Btn);
        btn2.onClick.RemoveListener(OnClick2Btn);
        btn3.onClick.RemoveListener(OnClick3Btn);
        btn4.onClick.RemoveListener(OnClick4Btn);
        btn5.onClick.RemoveListener(OnClick5Btn);
        btn6.onClick.RemoveListener(OnClick6Btn);
        btn7.onClick.RemoveListener(OnClick7Btn);
        btn8.onClick.RemoveListener(OnClick8Btn);
        btn9.onClick.RemoveListener(OnClick9Btn);
        btnDelete.onClick.RemoveListener(OnClickDeleteBtn);
        btnSubmit.onClick.RemoveListener(OnClickSubmitBtn);
        btnCancel.onClick.RemoveListener(OnClickCancelBtn);

        KBEngine.Event.deregisterOut(this);

        DlgEvents.OnClickBtmDlgBtns -= new OnClickBtmDlgBtnsHandler(OnClickBtmDlgBtns);
        DlgEvents.OnClickMdlDlg1Btn -= new OnClickMdlDlg1BtnHandler(OnClickMdlDlg1Btn);
    }

    private void Update()
    {
        if (this.gameObject.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // In the Wu and home-page gift contexts, Escape closes the panel only while
                // Panel_BindTel under Canvas is inactive. Both objects must exist, because a null
                // Find result makes this line throw.
                if (ePanelType == PanelType.OpenByWu || ePanelType == PanelType.OpenByHomePageSendGift)
                {
                    if (!GameObject.Find("Canvas").transform.Find("Panel_BindTel").gameObject.activeSelf)
                    {
                        OnClickBackBtn();
                    }
                }
                else
                {
                    OnClickBackBtn();
                }
            }
        }
    }
    #endregion

    #region Button event handler
    private void OnClickBackBtn()
    {
        this.gameObject.SetActive(false);

        // Going back from a renewal reopens the no-money dialog. This needs a CChatMgr on the
        // parent transform.
        if (ePanelType == PanelType.OpenByOrderRenew)
        {
            this.transform.parent.GetComponent<CChatMgr>().OpenNoMoneyDlg();
        }
    }

    private void OnClickInviterBtn()
    {
        imgDialog.SetActive(true);
    }

    private void OnClickSubmitBtn()
    {
        string strTips = string.Empty;

        // Empty text, or text shorter than 7 characters, is rejected with a tip. Longer text must
        // parse as an int and pass GlobalTools.IsLegalID. For example, "123" gets the invalid-ID
        // tip, and text beyond int range fails TryParse and gets the same tip.
        if (inputFieldInviter.text.Length < 7)
        {
            if (inputFieldInviter.text == string.Empty)
            {
                strTips = "还没有填写邀请人哦~";
            }
            else
            {
                strTips = "邀请人ID无效哦~";
            }
        }
        else
        {
            int iInviter;
            if (!int.TryParse(inputFieldInviter.text, out iInviter) || !GlobalTools.IsLegalID(iInviter))
            {
                strTips = "邀请人ID无效哦~";
            }
            else
            {
                // Sends the raw text. The server's answer arrives in OnSetInviter.
                KBEngine.Event.fireIn("SetInviter", inputFieldInviter.text);
            }
        }

        if (strTips != string.Empty)
        {
            GameObject objErrTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject errTipsPanel = Instantiate(objErrTips, this.transform.parent);
            errTipsPanel.GetComponent<ErrorTipsCtl>().Show(strTips, 0.125f, 1.0f, 0.25f);
        }
    }

    private void OnClickCancelBtn()
    {
        imgDialog.SetActive(false);
    }

    /// <summary>
    /// Accounts without a bound phone get prompt dialog DLG64 and stop here. An amount of 0 shows a
    /// tip. Any other amount opens DLG19, whose clicks come back through OnClickBtmDlgBtns.
    /// </summary>
    private void OnClickPayBtn()
    {
        // 看看是不是临时帐号登录
        if (!GlobalTools.IsBindTel())
        {
            // 需要绑定手机号的弹出框
            GameObject objMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
            GameObject mdlDlg2 = Instantiate(objMdlDlg2, this.transform);
            mdlDlg2.GetComponent<MdlDlg2Ctl>().Show("提示", "您当前为临时帐号登录，绑定手机号码即可解锁全部功能！", "取消", "<color=#ff0027ff>去绑定</color>", DlgDef.DLG64);

            return;
        }

        if (uint.Parse(strChargeCount) == 0)
        {
            GameObject objErrTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject errTipsPanel = Instantiate(objErrTips, this.transform.parent);
            errTipsPanel.GetComponent<ErrorTipsCtl>().Show("还没有输入充值金额哦~", 0.125f, 1.0f, 0.25f);
        }
        else
        {
            GameObject objBtmDlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
            GameObject mdlDlg = Instantiate(objBtmDlg, this.transform);
            mdlDlg.GetComponent<BtmDlgCtl>().MoveIn("支付宝支付", "微信支付", "取消", new Color(0.0f, 0.478f, 1.0f, 1.0f), new Color(0.0f, 0.478f, 1.0f, 1.0f), new Color(0.0f, 0.478f, 1.0f, 1.0f), DlgDef.DLG19);
        }
    }

    /// <summary>
    /// Each digit handler appends and then normalizes. For example, "10" plus "5" gives "105", and
    /// "0" plus "7" gives "07", which becomes "7".
    /// </summary>
    private void OnClick0Btn()
    {
        strChargeCount += "0";
        UpdateChargeCount();
    }

    private void OnClick1Btn()
    {
        strChargeCount += "1";
        UpdateChargeCount();
    }

    private void OnClick2Btn()
    {
        strChargeCount += "2";
        UpdateChargeCount();
    }

    private void OnClick3Btn()
    {
        strChargeCount += "3";
        UpdateChargeCount();
    }

    private void OnClick4Btn()
    {
        strChargeCount += "4";
        UpdateChargeCount();
    }

    private void OnClick5Btn()
    {
        strChargeCount += "5";
        UpdateChargeCount();
    }

    private void OnClick6Btn()
    {
        strChargeCount += "6";
        UpdateChargeCount();
    }

    private void OnClick7Btn()
    {
        strChargeCount += "7";
        UpdateChargeCount();
    }

    private void OnClick8Btn()
    {
        strChargeCount += "8";
        UpdateChargeCount();
    }

    private void OnClick9Btn()
    {
        strChargeCount += "9";
        UpdateChargeCount();
    }

    /// <summary>
    /// Drops the last digit, and a single digit becomes "0", so "105" goes to "10", then "1", then
    /// "0". The string is never empty. This handler sets both labels itself, and at "0" the pay
    /// label shows no amount.
    /// </summary>
    private void OnClickDeleteBtn()
    {
        if (strChargeCount.Length > 1)
        {
            strChargeCount = strChargeCount.Substring(0, strChargeCount.Length - 1);
        }
        else if (strChargeCount.Length == 1)
        {
            strChargeCount = "0";
        }

        txtChargeCount.text = strChargeCount + "与灵币";

        if (strChargeCount != "0")
        {
            btnPay.GetComponentInChildren<Text>().text = "立即支付 ￥" + strChargeCount;
        }
        else
        {
            btnPay.GetComponentInChildren<Text>().text = "立即支付";
        }
    }

    /// <summary>
    /// Only DLG19 is handled. Index 1 fires ReqAlipayOrder and index 2 fires ReqWechatPayOrder,
    /// each with the amount as a uint. Any other index does nothing.
    /// </summary>
    private void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        if (dlgNo == DlgDef.DLG19 && idx == 1)
        {
            KBEngine.Event.fireIn("ReqAlipayOrder", uint.Parse(strChargeCount));
        }
        else if (dlgNo == DlgDef.DLG19 && idx == 2)
        {
            KBEngine.Event.fireIn("ReqWechatPayOrder", uint.Parse(strChargeCount));
        }
    }

    /// <summary>
    /// DLG1 is the success dialog raised by OnCoinChange. Confirming it hides this panel. In the Wu
    /// and home-page gift contexts it also hides Panel_Wu_S2_CashAndCoin under Canvas.
    /// </summary>
    private void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG1)
        {
            this.gameObject.SetActive(false);

            if (ePanelType == PanelType.OpenByWu || ePanelType == PanelType.OpenByHomePageSendGift)
            {
                GameObject.Find("Canvas").transform.Find("Panel_Wu_S2_CashAndCoin").gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region KBEngine event handler
    /// <summary>
    /// Needs a CPay component on this GameObject. The server's order string goes to the Android
    /// plugin path.
    /// </summary>
    public void OnReqAlipayOrder(string sOrder)
    {
        GetComponent<CPay>().AndroidAlipay(sOrder);
    }

    public void OnReqWechatPayOrder(string appId, string partnerId, string prepayId,
        string nonceStr, string timeStamp, string sign)
    {
        GetComponent<CPay>().AndroidWeChatPay(appId, partnerId, prepayId, nonceStr, timeStamp, sign);
    }

    public void OnCoinChange(float coin)
    {
        // The delta must be taken before nameCard.coin is overwritten. For example, an old value
        // of 10 and a new value of 30 give 20, shown as "20.00".
        float fCoinDelta = coin - GlobalData.nameCard.coin;
        // Marking the account as charged and hiding the inviter button keeps the rule that
        // InitPanel applies on the next SetPanelType.
        GlobalData.nameCard.bHaveCharged = 1;
        GlobalData.nameCard.coin = coin;

        this.btnInviter.gameObject.SetActive(false);

        // 弹出充值成功的框
        GameObject objMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject mdlDlg1 = Instantiate(objMdlDlg1, this.transform);
        mdlDlg1.GetComponent<MdlDlg1Ctl>().Show("充值成功", "恭喜，您已成功充值" + fCoinDelta.ToString("0.00") + "与灵币", "好的", DlgDef.DLG1);

        // 如果是从首页送礼物的充值界面过来，还需要更新礼物框上当前与灵币数额
        if (ePanelType == PanelType.OpenByHomePageSendGift)
        {
            GlobalTools.GetComponentInChildrenByName<UISendGift>("Panel_SendGift(Clone)", this.transform.parent).RefreshCurCoin();
        }
        else if (ePanelType == PanelType.OpenByInOrderSendGift)
        {
            // In-order gifts first pass the delta to the chat's sustain-time refresh, then refresh
            // the gift panel's coin display. Renewals pass the delta to ContinueOrder instead.
            this.transform.parent.GetComponent<CChatMgr>().RefreshSustainSecond(fCoinDelta);
            GlobalTools.GetComponentInChildrenByName<UISendGift>("Panel_SendGift(Clone)", this.transform.parent).RefreshCurCoin();
        }
        else if (ePanelType == PanelType.OpenByOrderRenew)
        {
            this.transform.parent.GetComponent<CChatMgr>().ContinueOrder(fCoinDelta);
        }
    }

    public void OnSetInviter(byte bSuccess)
    {
        // A zero result clears the input and leaves the dialog open. Any other value closes the
        // dialog. The tip is parented to this panel, not to its parent as in OnClickSubmitBtn.
        if (bSuccess == 0)
        {
            inputFieldInviter.text = string.Empty;
        }
        else
        {
            imgDialog.SetActive(false);
        }

        string strTips = bSuccess == 0 ? "邀请人ID无效哦~" : "邀请人设置成功~";

        GameObject objErrTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject errTipsPanel = Instantiate(objErrTips, this.transform);
        errTipsPanel.GetComponent<ErrorTipsCtl>().Show(strTips, 0.125f, 1.0f, 0.25f);
    }
    #endregion

    #region Public functions
    /// <summary>
    /// Stores the opening context and refreshes the inviter button to match the charged flag.
    /// </summary>
    public void SetPanelType(PanelType ePanelType)
    {
        this.ePanelType = ePanelType;

        InitPanel();
    }

    private void InitPanel()
    {
        // The inviter button is offered only to accounts that have never charged.
        if (GlobalData.nameCard.bHaveCharged == 0)
        {
            btnInviter.gameObject.SetActive(true);
        }
        else
        {
            btnInviter.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Private functions
    private void UpdateChargeCount()
    {
        // Parsing to uint and back strips leading zeros. The cap keeps the string at 6 digits at
        // most, so one more append gives 7 digits and cannot overflow uint. For example, "999999"
        // plus "9" parses to 9999999, which is clamped back to "999999".
        strChargeCount = uint.Parse(strChargeCount).ToString();

        // 999999最大
        if (uint.Parse(strChargeCount) > 999999)
        {
            strChargeCount = "999999";
        }

        txtChargeCount.text = strChargeCount + "与灵币";
        btnPay.GetComponentInChildren<Text>().text = "立即支付 ￥" + strChargeCount;
    }
    #endregion
}
