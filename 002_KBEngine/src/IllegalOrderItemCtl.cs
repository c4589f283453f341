/*
 * Shows one order as a row. InitData keeps the server nickname and phone in fields and fills the
 * texts. Start hooks select and deselect triggers to the name field through GlobalTools. While the
 * field is selected it shows only the phone, and otherwise it shows "nickname--phone".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IllegalOrderItemCtl : MonoBehaviour {
    public InputField inputFieldNameAndTel;
    public Text txtOrderKey;
    public Text txtOrderTime;
    public Text txtOrderState;
    public Text txtCoin;

    /// <summary>
    /// Both start empty, so deselecting before InitData shows just "--".
    /// </summary>
    private string sNickname = String.Empty;
    private string sTel = String.Empty;

    /////////////////// Events ///////////////////

    void Start() {
        GlobalTools.AddTriggersListener(inputFieldNameAndTel.gameObject, EventTriggerType.Select, OnSelectInputField);
        GlobalTools.AddTriggersListener(inputFieldNameAndTel.gameObject, EventTriggerType.Deselect, OnDeselectInputField);
    }

    public void OnSelectInputField(BaseEventData arg0) {
        inputFieldNameAndTel.text = sTel;
    }

    public void OnDeselectInputField(BaseEventData arg0) {
        inputFieldNameAndTel.text = sNickname + "--" + sTel;
    }

    /////////////////// Client Function ///////////////////

    public void InitData(KBEngine.ILLEGALORDERMGR_ITEM oData) {
        sNickname = oData.serverNickname;
        sTel = oData.serverTel;
        inputFieldNameAndTel.text = oData.serverNickname + "--" + oData.serverTel;
        // Spaces are put around each ampersand, so "a&b" is shown as "a & b".
        txtOrderKey.text = "订单Key：" + oData.orderKey.Replace("&", " & ");
        txtOrderTime.text = "下单时间：" + GlobalTools.ConvertStringToDateTime(oData.orderTime.ToString());
        RefreshOrderState(oData.orderState);
        // Two decimals, so 5 is shown as "5.00" and 3.456 as "3.46".
        txtCoin.text = oData.clientCoin.ToString("0.00");
    }

    /// <summary>
    /// Only states 1, 2 and 3 have a label and colour. Any other value leaves the previous text and
    /// colour as they were.
    /// </summary>
    private void RefreshOrderState(byte iState) {
        if (iState == 1) {
            txtOrderState.text = "等待接单";
            txtOrderState.color = new Color32(255, 74, 128, 255);//红色
        } else if (iState == 2) {
            txtOrderState.text = "正在进行";
            txtOrderState.color = new Color32(118, 243, 128, 255);//绿色
        } else if (iState == 3) {
            txtOrderState.text = "待评价";
            txtOrderState.color = new Color32(118, 218, 243, 255);
        }
    }
}
