/*
 * Drives the panel where the user picks one of four levels, enters a real name and an Alipay
 * account, and applies. SetApplyFee supplies four fees indexed by level, and RefreshApplyFee turns
 * the selected fee into fMoney and the Next button label. Next validates the two fields, then
 * either applies for free at once or opens bottom dialog DLG15 to choose a payment; the chosen
 * button index is passed on to ApplySprite. ApplySprite fires ApplyForSprite or ApplyForSpriteFree
 * into KBEngine. Replies come back as out events that either hand payment orders to CPay or, on
 * success, store the name card and switch to panelApplySuccess.
 */
using KBEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Event = KBEngine.Event;

public class UISelectLevel : MonoBehaviour
{
    public GameObject panelCharacter;
    public GameObject panelApplySuccess;

    public Button btnLastStep;
    public Button btnNextStep;

    public Text txtDiscount;

    public InputField inputFieldRealName;
    public InputField inputFieldAlipayAct;

    public ToggleGroup tgSelLevel;
    public Toggle toggleLv1;
    public Toggle toggleLv2;
    public Toggle toggleLv3;
    public Toggle toggleLv4;

    /// <summary>
    /// Fee of the currently selected level, set by RefreshApplyFee. A value of 0 selects the free
    /// path in both OnClickNextStepBtn and ApplySprite.
    /// </summary>
    private float fMoney;
    /// <summary>
    /// Four fees, read at indices 0 to 3 for levels 1 to 4.
    /// </summary>
    private APPLY_FEE_LIST lFee = new APPLY_FEE_LIST();

    private void OnEnable()
    {
        btnLastStep.onClick.AddListener(OnClickLastStepBtn);
        btnNextStep.onClick.AddListener(OnClickNextStepBtn);

        toggleLv1.onValueChanged.AddListener(OnValueChangedTgLV1);
        toggleLv2.onValueChanged.AddListener(OnValueChangedTgLV2);
        toggleLv3.onValueChanged.AddListener(OnValueChangedTgLV3);
        toggleLv4.onValueChanged.AddListener(OnValueChangedTgLV4);

        // Every subscription made here is undone in OnDisable, so they exist only while the panel
        // is active.
        Event.registerOut("OnReqAlipayOrder", this, "OnReqAlipayOrder");
        Event.registerOut("OnReqWechatPayOrder", this, "OnReqWechatPayOrder");
        Event.registerOut("OnApplyForSprite", this, "OnApplyForSprite");
        DlgEvents.OnClickBtmDlgBtns += this.OnClickBtmDlgBtns;
    }

    private void OnDisable()
    {
        btnLastStep.onClick.RemoveListener(OnClickLastStepBtn);
        btnNextStep.onClick.RemoveListener(OnClickNextStepBtn);

        toggleLv1.onValueChanged.RemoveListener(OnValueChangedTgLV1);
        toggleLv2.onValueChanged.RemoveListener(OnValueChangedTgLV2);
        toggleLv3.onValueChanged.RemoveListener(OnValueChangedTgLV3);
        toggleLv4.onValueChanged.RemoveListener(OnValueChangedTgLV4);

        Event.deregisterOut(this);
        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;
    }

    private void Update()
    {
        // Escape acts as the back button.
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape)) this.OnClickLastStepBtn();
    }

    private void OnClickLastStepBtn()
    {
        panelCharacter.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnClickNextStepBtn()
    {
        string szError = string.Empty;
        // The real name is checked before the account, so only the first missing field is
        // reported.
        if (inputFieldRealName.text == string.Empty) szError = "不写真实姓名没办法提现的哟~";
        else if (inputFieldAlipayAct.text == string.Empty) szError = "不写支付宝账号没办法提现的哟~";

        if (szError != string.Empty)
        {
            GameObject tmp_obj = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject obj = UnityEngine.Object.Instantiate(tmp_obj, this.transform);
            obj.GetComponent<ErrorTipsCtl>().Show(szError);

            return;
        }

        // A free level skips the payment dialog and applies with index 1.
        if (fMoney == 0f)
        {
            this.ApplySprite(1);
            return;
        }

        GameObject tmp_dlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject dlg = UnityEngine.Object.Instantiate(tmp_dlg, this.transform);

        dlg.GetComponent<BtmDlgCtl>().MoveIn("支付宝支付", "微信支付", "取消", new Color(0f, 0.478f, 1f, 1f), new Color(0f, 0.478f, 1f, 1f), new Color(0f, 0.478f, 1f, 1f), DlgDef.DLG15, true);
    }

    private void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        // The bottom dialog event is shared, so only DLG15 is handled here. Indices 1 and 2 are
        // the two payment buttons; any other index is ignored.
        if (dlgNo == DlgDef.DLG15)
        {
            if (idx == 1 || idx == 2) this.ApplySprite(idx);
        }
    }

    private void OnValueChangedTgLV1(bool bIsOn)
    {
        // The bIsOn argument is unused. RefreshApplyFee reads each toggle's current isOn state
        // instead, and it runs whether a toggle turns on or off.
        this.RefreshApplyFee();
    }
    private void OnValueChangedTgLV2(bool bIsOn)
    {
        this.RefreshApplyFee();
    }
    private void OnValueChangedTgLV3(bool bIsOn)
    {
        this.RefreshApplyFee();
    }
    private void OnValueChangedTgLV4(bool bIsOn)
    {
        this.RefreshApplyFee();
    }

    public void OnApplyForSprite(NAME_CARD nameCard)
    {
        GlobalData.nameCard = nameCard;
        panelApplySuccess.SetActive(true);
        this.gameObject.SetActive(false);        
    }

    public void OnReqAlipayOrder(string sOrder)
    {
        // Requires a CPay component on this same GameObject.
        base.GetComponent<CPay>().AndroidAlipay(sOrder);
    }

    public void OnReqWechatPayOrder(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string sign)
    {
        base.GetComponent<CPay>().AndroidWeChatPay(appId, partnerId, prepayId, nonceStr, timeStamp, sign);
    }

    public void SetApplyFee(APPLY_FEE_LIST lFee)
    {
        this.lFee = lFee;
        this.RefreshApplyFee();
    }

    private void RefreshApplyFee()
    {
        // The label is reset to its prefix on every call, so a fee is appended only once. Toggles
        // are tested from level 1 to 4 and the first one on wins. With none on, the label stays at
        // the prefix and fMoney keeps its old value.
        this.btnNextStep.GetComponentInChildren<Text>().text = "限时优惠 ￥";

        if (toggleLv1.isOn)
        {
            fMoney = this.lFee[0];

            if (this.lFee[0] == 0f) this.btnNextStep.GetComponentInChildren<Text>().text = "限时免费申请 ！！";
            else  this.btnNextStep.GetComponentInChildren<Text>().text += this.lFee[0];

            // Example: a level 1 fee of 30 gives a label ending in 30 and shows the discount text
            // with the 50 list price. A fee of 0 replaces the label with the free-application text
            // and still shows the discount, since 0 is below 50.
            if (this.lFee[0] < 50f)
            {
                this.txtDiscount.gameObject.SetActive(true);
                this.txtDiscount.text = "原价￥50";
            }
            else this.txtDiscount.gameObject.SetActive(false);
        }
        else if (toggleLv2.isOn)
        {
            fMoney = this.lFee[1];

            if (this.lFee[1] == 0f) this.btnNextStep.GetComponentInChildren<Text>().text = "限时免费申请 ！！";
            else this.btnNextStep.GetComponentInChildren<Text>().text += this.lFee[1];

            if (this.lFee[1] < 100f)
            {
                this.txtDiscount.gameObject.SetActive(true);
                this.txtDiscount.text = "原价￥100";
            }
            else this.txtDiscount.gameObject.SetActive(false);
        }
        else if (toggleLv3.isOn)
        {
            fMoney = this.lFee[2];

            if (this.lFee[2] == 0f) this.btnNextStep.GetComponentInChildren<Text>().text = "限时免费申请 ！！";
            else this.btnNextStep.GetComponentInChildren<Text>().text += this.lFee[2];

            if (this.lFee[2] < 150f)
            {
                this.txtDiscount.gameObject.SetActive(true);
                this.txtDiscount.text = "原价￥150";
            }
            else this.txtDiscount.gameObject.SetActive(false);
        }
        else if (toggleLv4.isOn)
        {
            fMoney = this.lFee[3];

            if (this.lFee[3] == 0f) this.btnNextStep.GetComponentInChildren<Text>().text = "限时免费申请 ！！";
            else this.btnNextStep.GetComponentInChildren<Text>().text += this.lFee[3];

            if (this.lFee[3] < 200f)
            {
                this.txtDiscount.gameObject.SetActive(true);
                this.txtDiscount.text = "原价￥200";
            }
            else this.txtDiscount.gameObject.SetActive(false);
        }
        
    }

    private void ApplySprite(byte idx)
    {
        string szCharName = GlobalData.nameCard.character;
        string szRealName = inputFieldRealName.text;
        string szAlipayAcount = inputFieldAlipayAct.text;
        // Level 2 is the fallback when no active toggle's name matches a digit.
        byte iLevel = (byte)NameCardLv.NAME_CARD_LV2;

        IEnumerable<Toggle> ActiveToggles = tgSelLevel.ActiveToggles();

        foreach (Toggle t in ActiveToggles)
        {
            if (t.isOn)
            {
                // The level is read from a digit in the toggle's GameObject name, so each level
                // toggle's name must contain its digit. Digits are tested from 1 upward, so a name
                // containing both 1 and 2 yields level 1.
                if (t.name.Contains("1"))
                {
                    iLevel = (byte)NameCardLv.NAME_CARD_LV1;
                    break;
                }

                if (t.name.Contains("2"))
                {
                    iLevel = (byte)NameCardLv.NAME_CARD_LV2;
                    break;
                }

                if (t.name.Contains("3"))
                {
                    iLevel = (byte)NameCardLv.NAME_CARD_LV3;
                    break;
                }
                if (t.name.Contains("4"))
                {
                    iLevel = (byte)NameCardLv.NAME_CARD_LV4;
                    break;
                }
            }
        }

        // idx is 1 on the free path, or the dialog button index on the paid path. fMoney decides
        // which KBEngine event receives the same five arguments.
        if (fMoney == 0f) KBEngine.Event.fireIn("ApplyForSpriteFree", szCharName, szRealName, szAlipayAcount, iLevel, idx);
        else KBEngine.Event.fireIn("ApplyForSprite", szCharName, szRealName, szAlipayAcount, iLevel, idx);
    }
}
