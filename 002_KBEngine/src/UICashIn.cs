/*
 * A recharge keypad panel. The digit buttons build a whole-number amount, capped at 1000, and show
 * it in the amount text and on the pay button. Paying with an amount of 0 shows an error tip.
 * Otherwise a bottom dialog offers two payment choices, and picking one fires "CashIn" to KBEngine
 * with the amount and the choice index. Server replies come back as registered out-events: order
 * data goes to the CPay component, and a cash change updates GlobalData.nameCard.cash and opens a
 * success dialog whose button closes this panel and panelCashAndCoin. All listeners are added in
 * OnEnable and removed in OnDisable, so the handlers run only while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICashIn : MonoBehaviour
{
    //面板
    public GameObject panelCashAndCoin;
    //按钮
    public Button btnBack;
    //充值金额
    public Text txtChargeCount;
    //立即支付
    public Button btnPay;
    //小键盘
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

    /// <summary>
    /// Holds the amount as decimal digits with no leading zero, and "0" means nothing has been
    /// entered. UpdateChargeCount and OnClickDeleteBtn keep this form, and both OnClickPayBtn and
    /// OnClickBtmDlgBtns parse it directly.
    /// </summary>
    private string strChargeCount = "0";


    //------------------------------------------------------
    // Unity 方法
    //------------------------------------------------------
    private void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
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

        // The third argument names a method of this object, so the public handlers
        // OnReqAlipayOrder, OnReqWechatPayOrder and OnCashChange must keep exactly these names.
        KBEngine.Event.registerOut("OnReqAlipayOrder", this, "OnReqAlipayOrder");
        KBEngine.Event.registerOut("OnReqWechatPayOrder", this, "OnReqWechatPayOrder");
        KBEngine.Event.registerOut("OnCashChange", this, "OnCashChange");
        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;
        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
        
        PreparePanel();
    }

    private void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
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

        // One call drops every out-event this object registered in OnEnable.
        KBEngine.Event.deregisterOut(this);
        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;
        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;

        ResetPanel();
    }


    private void Update()
    {
        // The Escape key, which is also the Android back key in Unity, closes the panel the same
        // way the back button does.
        if (this.gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBackBtn();
        }
    }

    //------------------------------------------------------
    // 自定义方法
    //------------------------------------------------------
    //点击返回按钮
    private void OnClickBackBtn()
    {
        this.gameObject.SetActive(false);
    }

    //点击支付按钮
    private void OnClickPayBtn()
    {
        // Because the string never has leading zeros, the only zero value is "0". The error tip is
        // created under this panel's parent rather than under the panel itself.
        if (uint.Parse(strChargeCount) == 0)
        {
            GameObject preErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject newErrorTips = Instantiate(preErrorTips, this.transform.parent);
            ErrorTipsCtl ctlErrorTips = newErrorTips.GetComponent<ErrorTipsCtl>();
            ctlErrorTips.Show("还没有输入充值金额哦~", 0.125f, 1f, 0.25f);
        }
        else
        {
            GameObject preBtmDlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
            GameObject newBtmDlg = Instantiate(preBtmDlg, this.transform);
            BtmDlgCtl ctlBtmDlg = newBtmDlg.GetComponent<BtmDlgCtl>();
            // DLG16 tags this dialog so that OnClickBtmDlgBtns can tell its clicks apart. Only
            // button indices 1 and 2 are acted on there.
            ctlBtmDlg.MoveIn("支付宝支付", "微信支付", "取消", new Color(0f, 0.478f, 1f, 1f), new Color(0f, 0.478f, 1f, 1f), new Color(0f, 0.478f, 1f, 1f), DlgDef.DLG16, true);
        }
    }

    //点击数字0
    private void OnClick0Btn()
    {
        // Appending to "0" gives "00" or "05". UpdateChargeCount then normalises the result back
        // to "0" or "5".
        strChargeCount += "0";
        UpdateChargeCount();
    }

    //点击数字1
    private void OnClick1Btn()
    {
        strChargeCount += "1";
        UpdateChargeCount();
    }

    //点击数字2
    private void OnClick2Btn()
    {
        strChargeCount += "2";
        UpdateChargeCount();
    }

    //点击数字3
    private void OnClick3Btn()
    {
        strChargeCount += "3";
        UpdateChargeCount();
    }

    //点击数字4
    private void OnClick4Btn()
    {
        strChargeCount += "4";
        UpdateChargeCount();
    }

    //点击数字5
    private void OnClick5Btn()
    {
        strChargeCount += "5";
        UpdateChargeCount();
    }

    //点击数字6
    private void OnClick6Btn()
    {
        strChargeCount += "6";
        UpdateChargeCount();
    }

    //点击数字7
    private void OnClick7Btn()
    {
        strChargeCount += "7";
        UpdateChargeCount();
    }

    //点击数字8
    private void OnClick8Btn()
    {
        strChargeCount += "8";
        UpdateChargeCount();
    }

    //点击数字9
    private void OnClick9Btn()
    {
        strChargeCount += "9";
        UpdateChargeCount();
    }

    //点击数字删除按钮
    private void OnClickDeleteBtn()
    {
        // Deleting trims one digit, so "125" becomes "12", and a single digit such as "7" falls
        // back to "0". The string never becomes empty.
        if (strChargeCount.Length > 1)
        {
            strChargeCount = strChargeCount.Substring(0, strChargeCount.Length - 1);
        }
        else if (strChargeCount.Length == 1)
        {
            strChargeCount = "0";
        }
        txtChargeCount.text = strChargeCount + "现金";

        if (strChargeCount != "0")
        {
            // The pay button shows the amount only when one has been entered. Otherwise it goes
            // back to the plain label.
            btnPay.GetComponentInChildren<Text>().text = "立即支付" + " " + "￥" + strChargeCount;
        }
        else
        {
            btnPay.GetComponentInChildren<Text>().text = "立即支付";
        }
    }
    
    //点击底部对话框按钮
    private void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        //底部对话框占位符：充值支付宝…微信
        if (dlgNo == DlgDef.DLG16)
        {
            if (idx == 1 || idx == 2)
            {
                // The amount and the dialog button index (1 for the first option, 2 for the
                // second) are sent to the server. The server's reply arrives through
                // OnReqAlipayOrder or OnReqWechatPayOrder.
                KBEngine.Event.fireIn("CashIn", float.Parse(strChargeCount), idx);
            }
        }
    }

    //点击中间对话框按钮
    private void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        //中间对话框占位符：充值成功
        if (dlgNo == DlgDef.DLG2)
        {
            // DLG2 is the success dialog opened by OnCashChange. Confirming it closes this panel
            // and the surrounding cash-and-coin panel.
            this.gameObject.SetActive(false);
            panelCashAndCoin.SetActive(false);
        }
    }

    //请求支付宝Order
    public void OnReqAlipayOrder(string sOrder)
    {
        GetComponent<CPay>().AndroidAlipay(sOrder);
    }

    //请求微信支付
    public void OnReqWechatPayOrder(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string sign)
    {
        GetComponent<CPay>().AndroidWeChatPay(appId, partnerId, prepayId, nonceStr, timeStamp, sign);
    }

    //现金变化
    public void OnCashChange(float fCash)
    {
        // The difference must be taken before the stored cash is overwritten. For example, with
        // stored cash 50 and fCash 150, the dialog reports 100.
        float fCashChange = fCash - GlobalData.nameCard.cash;
        GlobalData.nameCard.cash = fCash;

        GameObject preMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject newMdlDlg1 = Instantiate(preMdlDlg1, this.transform);
        MdlDlg1Ctl ctlMdlDlg1 = newMdlDlg1.GetComponent<MdlDlg1Ctl>();
        ctlMdlDlg1.Show("充值成功", "恭喜，您已成功充值" + fCashChange + "现金", "好的", DlgDef.DLG2, true);
    }

    private void PreparePanel()
    {
    }

    private void ResetPanel()
    {
    }
    
    //更新充值金额方法
    void UpdateChargeCount()
    {
        // Parsing and reprinting strips leading zeros, so "05" becomes "5". A 5-digit value such
        // as "10005" is clamped to "1000". Since the string is at most "1000" before a press, it
        // never exceeds 5 digits, which keeps it well inside the uint range.
        strChargeCount = uint.Parse(strChargeCount).ToString();

        if (uint.Parse(strChargeCount) > 1000)
        {
            strChargeCount = "1000";
        }

        txtChargeCount.text = strChargeCount + "现金";
        btnPay.GetComponentInChildren<Text>().text = "立即支付" + " " + "￥" + strChargeCount;
    }
}
