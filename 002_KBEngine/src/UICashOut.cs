/*
 * Drives the cash-out panel. A ten-key pad builds a whole-number amount in strChargeCount. The pay
 * button checks that amount against GlobalData.nameCard.cash and sends a CashOut request through
 * KBEngine.Event. The server's OnCashOut reply either shows an error or stores the new balance and
 * opens a modal dialog. A side dialog, imgDialog, edits the real name and Alipay account and sends
 * ModifyRealName, whose reply updates the labels. Listeners are added in OnEnable and removed in
 * OnDisable, so showing the panel repeatedly never stacks handlers, and InitPanel fills labels and
 * input fields from a CASH_OUT record.
 */
using UnityEngine;
using KBEngine;
using UnityEngine.UI;

public class UICashOut : MonoBehaviour  
{
    public GameObject panelWuS;
    public GameObject panelCashAndCoin;
    public Button btnBack;
    public Button btnModifyAlipay;
    public Text txtCashCount;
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
    public InputField inputFieldRealName;
    public InputField inputFieldAlipayAct;
    public Button btnCancel;
    public Button btnModify;
    public Text txtTime;
    public Text txtAlipayAct;
    public Text txtRealName;

    /// <summary>
    /// Typed amount as digit text; it starts at "0", and UpdateChargeCount strips leading zeros, so
    /// the text always parses as an int.
    /// </summary>
    private string strChargeCount = "0";

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnModifyAlipay.onClick.AddListener(OnClickModifyAlipay);     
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
        btnCancel.onClick.AddListener(OnClickCancelBtn);
        btnModify.onClick.AddListener(OnClickModifyBtn);

        // The reply methods are bound by their name strings, so renaming OnCashOut or
        // OnModifyRealName means changing these strings too; deregisterOut(this) in OnDisable
        // drops both bindings.
        KBEngine.Event.registerOut("OnCashOut", this, "OnCashOut");
        KBEngine.Event.registerOut("OnModifyRealName", this, "OnModifyRealName");

        // Needed to learn when the success modal opened by OnCashOut is dismissed.
        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnModifyAlipay.onClick.RemoveListener(OnClickModifyAlipay);        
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
        btnCancel.onClick.RemoveListener(OnClickCancelBtn);
        btnModify.onClick.RemoveListener(OnClickModifyBtn);

        KBEngine.Event.deregisterOut(this);

        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;
    }

	void Update () 
    {
        // Escape works the same as the back button.
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBackBtn();
        }			
	}

    // 返回按钮事件
    void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    void OnClickModifyAlipay()
    {
        imgDialog.SetActive(true);
    }

    // 提现按钮事件
    void OnClickPayBtn()
    {
        // The amount is checked against the cached balance before anything is sent; for example,
        // typing 150 with cash 120.5 shows the not-enough-cash tip and no request goes out.
        float fMoney = float.Parse(strChargeCount);
        if (fMoney > GlobalData.nameCard.cash)
        {
            // 弹错误提示
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goInsErrorTips = Instantiate(goErrorTips, this.transform);
            goInsErrorTips.GetComponent<ErrorTipsCtl>().Show("没有这么多现金", 0.125f, 1f, 0.25f);
            return;
        }
        else if (fMoney == 0)
        {
            // 弹错误提示
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goInsErrorTips = Instantiate(goErrorTips, this.transform);
            goInsErrorTips.GetComponent<ErrorTipsCtl>().Show("请输入提现金额", 0.125f, 1f, 0.25f);
            return;
        }

        // 请求提现
        KBEngine.Event.fireIn("CashOut", fMoney);
    }

    #region 数字按钮事件
    /// <summary>
    /// Each digit button appends its digit and then normalises through UpdateChargeCount; for
    /// example, "0" plus "7" becomes "07" and is rewritten as "7".
    /// </summary>
    void OnClick0Btn()
    {
        strChargeCount += "0";
        UpdateChargeCount();
    }

    void OnClick1Btn()
    {
        strChargeCount += "1";
        UpdateChargeCount();
    }

    void OnClick2Btn()
    {
        strChargeCount += "2";
        UpdateChargeCount();
    }

    void OnClick3Btn()
    {
        strChargeCount += "3";
        UpdateChargeCount();
    }

    void OnClick4Btn()
    {
        strChargeCount += "4";
        UpdateChargeCount();
    }

    void OnClick5Btn()
    {
        strChargeCount += "5";
        UpdateChargeCount();
    }

    void OnClick6Btn()
    {
        strChargeCount += "6";
        UpdateChargeCount();
    }

    void OnClick7Btn()
    {
        strChargeCount += "7";
        UpdateChargeCount();
    }

    void OnClick8Btn()
    {
        strChargeCount += "8";
        UpdateChargeCount();
    }

    void OnClick9Btn()
    {
        strChargeCount += "9";
        UpdateChargeCount();
    }

    /// <summary>
    /// Removes the last digit, and deleting the only digit leaves "0" rather than an empty string,
    /// so the text stays parseable. It sets the label directly, because removing a trailing digit
    /// can neither create a leading zero nor exceed the cap.
    /// </summary>
    void OnClickDeleteBtn()
    {
        if (strChargeCount.Length > 1)
        {
            strChargeCount = strChargeCount.Substring(0, strChargeCount.Length - 1);
        }
        else if (strChargeCount.Length == 1)
        {
            strChargeCount = "0";
        }

        txtCashCount.text = "￥" + strChargeCount;
    }
    #endregion

    // 取消修改
    void OnClickCancelBtn()
    {
        imgDialog.SetActive(false);
    }

    // 确定修改
    void OnClickModifyBtn()
    {
        string errorMsg = string.Empty;
        if (inputFieldRealName.text == string.Empty)
        {
            errorMsg = "真实姓名不能为空";
        }
        else if (inputFieldAlipayAct.text == string.Empty)
        {
            errorMsg = "支付宝账号不能为空";
        }

        if (errorMsg != string.Empty)
        {
            // 弹错误提示
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goInsErrorTips = Instantiate(goErrorTips, this.transform);
            goInsErrorTips.GetComponent<ErrorTipsCtl>().Show(errorMsg, 0.125f, 1f, 0.25f);
            return;
        }

        KBEngine.Event.fireIn("ModifyRealName", inputFieldRealName.text, inputFieldAlipayAct.text);
    }

    /// <summary>
    /// DLG40 is the number OnCashOut gives its success modal, so only that dialog's button closes
    /// this panel and panelCashAndCoin and reloads the name card. Any other dialog number is
    /// ignored.
    /// </summary>
    void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG40)
        {
            gameObject.SetActive(false);
            panelCashAndCoin.SetActive(false);
            panelWuS.GetComponent<UIWuS>().UpdateNameCard();
        }
    }

    // 提现
    public void OnCashOut(float fMoney)
    {
        if (fMoney < 0)
        {
            // 弹错误提示
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goInsErrorTips = Instantiate(goErrorTips, this.transform);
            goInsErrorTips.GetComponent<ErrorTipsCtl>().Show("没有这么多现金", 0.125f, 1f, 0.25f);
            return;
        }

        // 更新卡牌数据
        GlobalData.nameCard.cash = fMoney;        

        // 弹成功模态提示
        GameObject goMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject goInsMdlDlg = Instantiate(goMdlDlg, this.transform);
        goInsMdlDlg.GetComponent<MdlDlg1Ctl>().Show("成功", "现金将于24h内到账，请注意查收！", "好的", DlgDef.DLG40, true);
    }

    // 修改实名信息
    public void OnModifyRealName(byte bSuccess)
    {
        imgDialog.SetActive(false);

        string tips = string.Empty;
        if (bSuccess == 1)
        {
            tips = "修改成功";
            txtRealName.text = "真实姓名：" + inputFieldRealName.text;
            txtAlipayAct.text = "到账支付宝：" + inputFieldAlipayAct.text;
        }
        else
        {
            tips = "修改失败";
        }

        // 弹错误提示
        GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject goInsErrorTips = Instantiate(goErrorTips, this.transform);
        goInsErrorTips.GetComponent<ErrorTipsCtl>().Show(tips, 0.125f, 1f, 0.25f);
    }

    // 刷新界面
    public void InitPanel(CASH_OUT dCashOut)
    {
        txtTime.text = "预计到账时间：" + GlobalTools.ConvertStringToDateTime((GlobalTools.GetServerTime() + 24 * 60 * 60).ToString()) + "之前";
        txtAlipayAct.text = "到账支付宝：" + dCashOut.alipayAccount;
        txtRealName.text = "真实姓名：" + dCashOut.realName;
        inputFieldAlipayAct.text = dCashOut.alipayAccount;
        inputFieldRealName.text = dCashOut.realName;
    }

    // 更新充值额度
    void UpdateChargeCount()
    {
        strChargeCount = int.Parse(strChargeCount).ToString();

        if (int.Parse(strChargeCount) > 1000000)
        {
            strChargeCount = "999999";
        }

        txtCashCount.text = "￥" + strChargeCount;
    }
}
