/*
 * Shows the first-purchase offers: eight fixed amounts, each of which can be bought only once. A
 * bit in GlobalData.nameCard.firstChargeType marks each amount already bought. A click checks
 * phone binding and that bit, stores the amount in fCurSelMoney and opens a bottom dialog for
 * choosing the payment method. The chosen index and the amount go to KBEngine as "FirstCharge".
 * Order events returned from the server are passed to the CPay component. When OnFirstCharge
 * arrives, the page shows a congratulation dialog, stores the new bits and balance, and greys out
 * the bought buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using KBEngine;

public class UIFirstCharge : MonoBehaviour
{
    public GameObject panelBindTel;
    public GameObject panelWuC;
    public GameObject panelWuS;
    public Button btnBack;
    public Button btnMoney1;
    public Button btnMoney2;
    public Button btnMoney6;
    public Button btnMoney20;
    public Button btnMoney50;
    public Button btnMoney100;
    public Button btnMoney200;
    public Button btnMoney400;
    public GameObject goLabel6;
    public GameObject goLabel20;
    public GameObject goLabel100;
    public GameObject goLabel400;

    /// <summary>
    /// Set by ClickMoneyBtn before the payment dialog opens. It is read later by OnClickBtmDlgBtns
    /// and OnFirstCharge, so it must still hold the chosen amount when they run.
    /// </summary>
    private float fCurSelMoney;

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnMoney1.onClick.AddListener(OnClickMoney1Btn);
        btnMoney2.onClick.AddListener(OnClickMoney2Btn);
        btnMoney6.onClick.AddListener(OnClickMoney6Btn);
        btnMoney20.onClick.AddListener(OnClickMoney20Btn);
        btnMoney50.onClick.AddListener(OnClickMoney50Btn);
        btnMoney100.onClick.AddListener(OnClickMoney100Btn);
        btnMoney200.onClick.AddListener(OnClickMoney200Btn);
        btnMoney400.onClick.AddListener(OnClickMoney400Btn);
        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;
        // KBEngine.Event calls these handlers by method name, so the public methods below must
        // keep exactly these names.
        KBEngine.Event.registerOut("OnReqAlipayOrder", this, "OnReqAlipayOrder");
        KBEngine.Event.registerOut("OnReqWechatPayOrder", this, "OnReqWechatPayOrder");
        KBEngine.Event.registerOut("OnFirstCharge", this, "OnFirstCharge");
        PreparePanel();
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnMoney1.onClick.RemoveListener(OnClickMoney1Btn);
        btnMoney2.onClick.RemoveListener(OnClickMoney2Btn);
        btnMoney6.onClick.RemoveListener(OnClickMoney6Btn);
        btnMoney20.onClick.RemoveListener(OnClickMoney20Btn);
        btnMoney50.onClick.RemoveListener(OnClickMoney50Btn);
        btnMoney100.onClick.RemoveListener(OnClickMoney100Btn);
        btnMoney200.onClick.RemoveListener(OnClickMoney200Btn);
        btnMoney400.onClick.RemoveListener(OnClickMoney400Btn);
        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;
        // Removes every KBEngine handler this object registered. Without it the three handlers
        // would be registered again each time the page is enabled.
        KBEngine.Event.deregisterOut(this);
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            // Escape is ignored while the phone-binding panel is open.
            if (Input.GetKeyDown(KeyCode.Escape) && !panelBindTel.activeSelf)
            {
                OnClickBackBtn();
            }
        }
    }

    private void OnClickBackBtn()
    {
        gameObject.SetActive(false);
        // Only one name card is refreshed, and panelWuC is checked first when both panels are
        // active, so a purchase made here shows up on the page underneath.
        if (panelWuC.activeSelf)
        {
            panelWuC.GetComponent<UIWuC>().UpdateNameCard();
        }
        else if (panelWuS.activeSelf)
        {
            panelWuS.GetComponent<UIWuS>().UpdateNameCard();
        }
    }

    private void OnClickMoney1Btn()
    {
        ClickMoneyBtn(1);
    }

    private void OnClickMoney2Btn()
    {
        ClickMoneyBtn(2);
    }

    private void OnClickMoney6Btn()
    {
        ClickMoneyBtn(6);
    }

    private void OnClickMoney20Btn()
    {
        ClickMoneyBtn(20);
    }

    private void OnClickMoney50Btn()
    {
        ClickMoneyBtn(50);
    }

    private void OnClickMoney100Btn()
    {
        ClickMoneyBtn(100);
    }

    private void OnClickMoney200Btn()
    {
        ClickMoneyBtn(200);
    }

    private void OnClickMoney400Btn()
    {
        ClickMoneyBtn(400);
    }

    private void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        if (dlgNo == DlgDef.DLG51)
        {
            // Index 1 and 2 go to the server together with the stored amount. Any other button
            // index of DLG51 sends nothing.
            if (idx == 1 || idx == 2)              //支付宝支付／微信支付
            {
                KBEngine.Event.fireIn("FirstCharge", fCurSelMoney, idx);
            }
        }
    }

    public void OnReqAlipayOrder(string sOrder)
    {
        // The order string from the server is passed to CPay unchanged.
        GetComponent<CPay>().AndroidAlipay(sOrder);
    }

    public void OnReqWechatPayOrder(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string sign)
    {
        GetComponent<CPay>().AndroidWeChatPay(appId, partnerId, prepayId, nonceStr, timeStamp, sign);
    }

    //首次购币成功
    //firstChargeType 购币后的首次购币类型
    //fCoin 购币后最新余额
    public void OnFirstCharge(byte firstChargeType, float fCoin)
    {
        // The wording depends on the user's sex in nameCard: one phrase for a girl and the other
        // phrase otherwise.
        string sFriend = (GlobalData.nameCard.sex == (byte)SexType.Girl) ? "小哥哥" : "小姐姐";
        string sContent = string.Empty;
        // Choices of 50 or more show the credited amount. It is the new balance minus the old
        // stored balance: 10 stored and 70 received shows "60". This must be computed before coin
        // is overwritten below.
        if (fCurSelMoney >= 50)
        {
            sContent = (fCoin - GlobalData.nameCard.coin).ToString() + "与灵币成功到账，同时已为您开通永久免费试聊特权！";
        }
        else
        {
            sContent = "您已开通每日免费试聊特权！快去找心仪的客服" + sFriend + "下单叭~";
        }

        GameObject goMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject goTmpMdlDlg1 = Instantiate(goMdlDlg1, transform);
        goTmpMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("恭喜", sContent, "好的", DlgDef.DLG0, true);

        // The server's bitmask and balance replace the local values before the buttons are
        // refreshed, so RefreshMoneyBtns greys out the amount just bought.
        GlobalData.nameCard.firstChargeType = firstChargeType;
        GlobalData.nameCard.coin = fCoin;
        RefreshMoneyBtns();
    }

    private void PreparePanel()
    {
        RefreshMoneyBtns();
    }

    /// <summary>
    /// Each bought amount has all its button's Text children set to grey. For 6, 20, 100 and 400
    /// the extra label object is also hidden. Amounts not bought are left as they are.
    /// </summary>
    private void RefreshMoneyBtns()
    {
        if (IsMoneyHadBuy(1))
        {
            Text[] arrColorText = btnMoney1.GetComponentsInChildren<Text>();
            foreach (Text t in arrColorText)
            {
                t.color = new Color(0.785f, 0.785f, 0.785f, 1);
            }
        }
        if (IsMoneyHadBuy(2))
        {
            Text[] arrColorText = btnMoney2.GetComponentsInChildren<Text>();
            foreach (Text t in arrColorText)
            {
                t.color = new Color(0.785f, 0.785f, 0.785f, 1);
            }
        }
        if (IsMoneyHadBuy(6))
        {
            Text[] arrColorText = btnMoney6.GetComponentsInChildren<Text>();
            foreach (Text t in arrColorText)
            {
                t.color = new Color(0.785f, 0.785f, 0.785f, 1);
            }
            goLabel6.SetActive(false);
        }
        if (IsMoneyHadBuy(20))
        {
            Text[] arrColorText = btnMoney20.GetComponentsInChildren<Text>();
            foreach (Text t in arrColorText)
            {
                t.color = new Color(0.785f, 0.785f, 0.785f, 1);
            }
            goLabel20.SetActive(false);
        }
        if (IsMoneyHadBuy(50))
        {
            Text[] arrColorText = btnMoney50.GetComponentsInChildren<Text>();
            foreach (Text t in arrColorText)
            {
                t.color = new Color(0.785f, 0.785f, 0.785f, 1);
            }
        }
        if (IsMoneyHadBuy(100))
        {
            Text[] arrColorText = btnMoney100.GetComponentsInChildren<Text>();
            foreach (Text t in arrColorText)
            {
                t.color = new Color(0.785f, 0.785f, 0.785f, 1);
            }
            goLabel100.SetActive(false);
        }
        if (IsMoneyHadBuy(200))
        {
            Text[] arrColorText = btnMoney200.GetComponentsInChildren<Text>();
            foreach (Text t in arrColorText)
            {
                t.color = new Color(0.785f, 0.785f, 0.785f, 1);
            }
        }
        if (IsMoneyHadBuy(400))
        {
            Text[] arrColorText = btnMoney400.GetComponentsInChildren<Text>();
            foreach (Text t in arrColorText)
            {
                t.color = new Color(0.785f, 0.785f, 0.785f, 1);
            }
            goLabel400.SetActive(false);
        }
    }

    //查询本次充值金额是否购买过
    private bool IsMoneyHadBuy(int iMoney)
    {
        // Each amount maps to one bit: 1 to 0x01 and so on up to 400 to 0x80. Any other amount
        // keeps type 0, so the AND is 0 and the method returns false.
        byte type = 0;
        switch (iMoney)
        {
            case 1:
                type = 0x01;
                break;
            case 2:
                type = 0x02;
                break;
            case 6:
                type = 0x04;
                break;
            case 20:
                type = 0x08;
                break;
            case 50:
                type = 0x10;
                break;
            case 100:
                type = 0x20;
                break;
            case 200:
                type = 0x40;
                break;
            case 400:
                type = 0x80;
                break;
        }
        // True when the amount's bit is set. For example, firstChargeType 0x0C and amount 20
        // (0x08) give 0x08, which is non-zero, so the amount counts as bought.
        return !((GlobalData.nameCard.firstChargeType & type) == 0x00);
    }

    //点击充值按钮
    private void ClickMoneyBtn(int iMoney)
    {
        // Accounts without a bound phone get the binding prompt DLG64 instead, and no amount is
        // stored.
        if (!GlobalTools.IsBindTel())
        {
            GameObject goMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
            GameObject goTmpMdlDlg2 = Instantiate(goMdlDlg2, transform);
            goTmpMdlDlg2.GetComponent<MdlDlg2Ctl>().Show("提示", "您当前为临时帐号登录，绑定手机号码即可解锁全部功能！", "取消", "<color=#ff0027ff>去绑定</color>", DlgDef.DLG64, true);
        }
        else
        {
            if (IsMoneyHadBuy(iMoney))
            {
                GameObject goInfoTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                GameObject goTmpInfoTips = Instantiate(goInfoTips, transform);
                // A short tip; the three numbers are timing arguments of ErrorTipsCtl.Show.
                goTmpInfoTips.GetComponent<ErrorTipsCtl>().Show("看看其它的叭~", 0.125f, 1f, 0.25f);
            }
            else
            {
                fCurSelMoney = iMoney;
                GameObject prefabBtmDlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
                GameObject goBtmDlg = Instantiate(prefabBtmDlg, transform);
                // All three dialog buttons use the same blue. DLG51 is the number
                // OnClickBtmDlgBtns checks to tell this dialog apart from others.
                goBtmDlg.GetComponent<BtmDlgCtl>().MoveIn("支付宝支付", "微信支付", "取消", new Color(0f, 0.478f, 1f, 1), new Color(0f, 0.478f, 1f, 1), new Color(0f, 0.478f, 1f, 1), DlgDef.DLG51, true);
            }
        }
    }
}
