/*
 * Sells a level from 1 to 4. The toggles pick a target level, and RefreshApplyFee prices the step
 * up from GlobalData.nameCard.spriteLevel using the fee list given to SetApplyFee. The pay button
 * opens bottom dialog DLG12, offering Alipay or WeChat, and that choice is sent as ApplyLevelUp.
 * The server's order replies go to the CPay component, and OnApplyLevelUp later brings the new
 * name card; dismissing its DLG3 modal closes the panel and refreshes the UIWuS name card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KBEngine;

public class UILevelUp : MonoBehaviour {

    public GameObject panelWuS;
    public Button btnBack;
    public Button btnPay;
    public Text txtDiscount;

    public ToggleGroup tgSelLevel;
    public Toggle toggleLv1;
    public Toggle toggleLv2;
    public Toggle toggleLv3;
    public Toggle toggleLv4;

    /// <summary>
    /// Per-level fees indexed by level, replaced wholesale by SetApplyFee.
    /// </summary>
    private APPLY_FEE_LIST lFee = new APPLY_FEE_LIST();

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnPay.onClick.AddListener(OnClickPayBtn);
        toggleLv1.onValueChanged.AddListener(OnValueChangedTgLV1);
        toggleLv2.onValueChanged.AddListener(OnValueChangedTgLV2);
        toggleLv3.onValueChanged.AddListener(OnValueChangedTgLV3);
        toggleLv4.onValueChanged.AddListener(OnValueChangedTgLV4);

        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;
        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;

        KBEngine.Event.registerOut("OnReqAlipayOrder", this, "OnReqAlipayOrder");
        KBEngine.Event.registerOut("OnReqWechatPayOrder", this, "OnReqWechatPayOrder");
        KBEngine.Event.registerOut("OnApplyLevelUp", this, "OnApplyLevelUp");
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnPay.onClick.RemoveListener(OnClickPayBtn);
        toggleLv1.onValueChanged.RemoveListener(OnValueChangedTgLV1);
        toggleLv2.onValueChanged.RemoveListener(OnValueChangedTgLV2);
        toggleLv3.onValueChanged.RemoveListener(OnValueChangedTgLV3);
        toggleLv4.onValueChanged.RemoveListener(OnValueChangedTgLV4);

        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;
        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;

        KBEngine.Event.deregisterOut(this);
    }

    void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBackBtn();
        }
    }

    // 返回
    void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    // 支付按钮事件
    void OnClickPayBtn()
    {
        byte bSelLv = GetSelLevel();
        // Only upgrades are sold: a target level below or equal to the current one shows a tip and
        // opens no payment dialog.
        if (GlobalData.nameCard.spriteLevel > bSelLv)
        {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goInsErrorTips = Instantiate(goErrorTips, this.transform);
            goInsErrorTips.GetComponent<ErrorTipsCtl>().Show("与灵暂不支持降级哦~", 0.125f, 1f, 0.25f);
            return;
        }
        else if (GlobalData.nameCard.spriteLevel == bSelLv)
        {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goInsErrorTips = Instantiate(goErrorTips, this.transform);
            goInsErrorTips.GetComponent<ErrorTipsCtl>().Show("亲爱的，你现在已经是" + bSelLv.ToString() + "级了~", 0.125f, 1f, 0.25f);
            return;
        }

        GameObject goBottomDialog = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject goInsBtmDialog = Instantiate(goBottomDialog, this.transform);

        // DLG12 identifies this dialog to OnClickBtmDlgBtns, which receives clicks from every
        // bottom dialog and filters on that number.
        goInsBtmDialog.GetComponent<BtmDlgCtl>().MoveIn("支付宝支付", "微信支付", "取消", new Color(0, 0.478f, 1, 1), new Color(0, 0.478f, 1, 1), new Color(0, 0.478f, 1, 1), DlgDef.DLG12, true);
    }

    // 底部对话框按钮回调
    void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        if (dlgNo != DlgDef.DLG12)
        {
            return;
        }

        // Only indexes 1 and 2 are forwarded. The target level is read again from the toggles at
        // this moment, and the index goes to the server as the second argument.
        if (idx != 1 && idx != 2)
        {
            return;
        }

        KBEngine.Event.fireIn("ApplyLevelUp", GetSelLevel(), idx);
    }

    /// <summary>
    /// DLG3 is the number OnApplyLevelUp gives its success modal.
    /// </summary>
    void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        if (dlgNo != DlgDef.DLG3)
        {
            return;
        }

        gameObject.SetActive(false);
        panelWuS.GetComponent<UIWuS>().UpdateNameCard();
    }

    // 点击等级复选回调
    void OnValueChangedTgLV1(bool bIsOn)
    {
        RefreshApplyFee();
    }

    void OnValueChangedTgLV2(bool bIsOn)
    {
        RefreshApplyFee();
    }

    void OnValueChangedTgLV3(bool bIsOn)
    {
        RefreshApplyFee();
    }

    void OnValueChangedTgLV4(bool bIsOn)
    {
        RefreshApplyFee();
    }

    // 升级成功
    public void OnApplyLevelUp(NAME_CARD nameCard)
    {
        // 更新卡牌等级
        GlobalData.nameCard = nameCard;
        // 弹成功提示
        GameObject goMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        GameObject goInsMdlDlg = Instantiate(goMdlDlg, this.transform);
        goInsMdlDlg.GetComponent<MdlDlg1Ctl>().Show("恭喜", "亲爱的，你现在是LV" + nameCard.spriteLevel.ToString() + "了哦~", "好的", DlgDef.DLG3, true);
    }

    // 支付宝
    public void OnReqAlipayOrder(string sOrder)
    {
        // The order string goes straight to CPay, which must sit on this same GameObject.
        GetComponent<CPay>().AndroidAlipay(sOrder);
    }

    // 微信支付
    public void OnReqWechatPayOrder(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string sign)
    {
        GetComponent<CPay>().AndroidWeChatPay(appId, partnerId, prepayId, nonceStr, timeStamp, sign);
    }

    // 设置费用
    public void SetApplyFee(APPLY_FEE_LIST lFee)
    {
        this.lFee = lFee;
        RefreshApplyFee();
    }

    // 刷新费用
    void RefreshApplyFee()
    {
        // The button label shows the summed fee; the original-price label appears only when that
        // sum is below the flat 50 per level.
        if (GlobalData.nameCard.spriteLevel < GetSelLevel())
        {
            // 可以升级
            btnPay.GetComponentInChildren<Text>().text = "限时优惠 ￥" + GetLevelUpFee();
            if (IsDiscount())
            {
                txtDiscount.gameObject.SetActive(true);
                txtDiscount.text = "原价￥" + GetLevelUpFeeWithoutDisc();
            }
            else
            {
                txtDiscount.gameObject.SetActive(false);
            }
        }
        else
        {
            // 不能升级
            btnPay.GetComponentInChildren<Text>().text = "无法升级";
            txtDiscount.gameObject.SetActive(false);
        }
    }

    // 获取选择的等级
    public byte GetSelLevel()
    {
        // Returns the level of the first active toggle whose name contains 1, 2, 3 or 4, tested in
        // that order, so toggle names decide the level. With no toggle on, it falls back to 4.
        IEnumerable<Toggle> tgs = tgSelLevel.ActiveToggles();
        foreach (var tg in tgs)
        {
            if (tg.isOn)
            {
                if (tg.name.Contains("1"))
                {
                    return 1;
                }
                else if (tg.name.Contains("2"))
                {
                    return 2;
                }
                else if (tg.name.Contains("3"))
                {
                    return 3;
                }
                else if (tg.name.Contains("4"))
                {
                    return 4;
                }
            }
        }

        return 4;
    }

    // 获取升级费用
    float GetLevelUpFee()
    {
        // Sums lFee[i] for each level crossed; for example, going from level 1 to 3 adds lFee[1]
        // and lFee[2]. A target not above the current level costs 0.
        float fFee = 0;
        byte oldLv = GlobalData.nameCard.spriteLevel;
        byte selLv = GetSelLevel();
        if (oldLv < selLv)
        {
            for (int i = oldLv; i < selLv; i++)
            {
                fFee += lFee[i];
            }
        }

        return fFee;
    }

    // 获取无优惠的升级费用
    float GetLevelUpFeeWithoutDisc()
    {
        // The list price is a flat 50 per level; for example, level 1 to 3 gives 2*50 = 100.
        float fFee = 0;
        byte oldLv = GlobalData.nameCard.spriteLevel;
        byte selLv = GetSelLevel();
        if (oldLv < selLv)
        {
            fFee = (selLv - oldLv) * 50;
        }

        return fFee;
    }

    // 是否是优惠期
    bool IsDiscount()
    {
        // True when the actual fee is below the flat list price, for example 80 against 100.
        return (GetLevelUpFee() < GetLevelUpFeeWithoutDisc());
    }
}
