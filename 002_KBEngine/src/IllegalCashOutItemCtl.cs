/*
 * Shows one cash-out request as a row and starts its confirm-and-delete step. InitData fills the
 * texts from a server item and keeps its record id and account. The done button puts that id in
 * UIIllegalCashOut.uCurSelDBID and opens a two-button dialog tagged DLG41, which UIIllegalCashOut
 * handles. The account field puts back the stored account whenever its text is edited.
 */
using UnityEngine;
using UnityEngine.UI;

public class IllegalCashOutItemCtl : MonoBehaviour {

    public Button btnDone;
    public Text txtMoney;
    public InputField inputFieldAlipay;
    public Text txtRealName;
    public Text txtTel;
    public Text txtTime;

    /////////////////// Data ///////////////////

    [HideInInspector]
    public ulong dbID;
    /// <summary>
    /// Account kept from InitData, so edits to the input field can be overwritten with it.
    /// </summary>
    private string sAlipay;

    /////////////////// Events ///////////////////

    void OnEnable() {
        btnDone.onClick.AddListener(OnClickDoneBtn);
        inputFieldAlipay.onValueChanged.AddListener(OnValueChangedAlipay);
    }

    void OnDisable() {
        btnDone.onClick.RemoveListener(OnClickDoneBtn);
        inputFieldAlipay.onValueChanged.RemoveListener(OnValueChangedAlipay);
    }

    private void OnClickDoneBtn() {
        // Must be set before the dialog opens, because UIIllegalCashOut reads this shared field
        // when the right button of the DLG41 dialog is clicked.
        UIIllegalCashOut.uCurSelDBID = dbID;

        GameObject prefabMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2") as GameObject;
        // The dialog is attached to the ancestor four levels up, so this depends on how deep the
        // row sits in the hierarchy.
        GameObject instance = Instantiate(prefabMdlDlg2, transform.parent.parent.parent.parent);
        string sContent = txtRealName.text + "：" + txtMoney.text ;
        instance.GetComponent<MdlDlg2Ctl>().Show("Done?", sContent, "取消", "<color=#ff0027ff>确定</color>", DlgDef.DLG41, true);
    }

    private void OnValueChangedAlipay(string sContent) {
        // Any edit is replaced with the stored account, so the field shows the value but its text
        // cannot be changed.
        inputFieldAlipay.text = sAlipay;
    }

    /////////////////// Server Events ///////////////////

    public void InitData(KBEngine.ILLEGAL_ITEM oItem) {
        dbID = oItem.dbID;
        sAlipay = oItem.alipayAccount;

        txtMoney.text = "￥" + oItem.applyCashCount.ToString();
        inputFieldAlipay.text = oItem.alipayAccount;
        txtRealName.text = oItem.realName;
        txtTel.text = oItem.tel;
        txtTime.text = GlobalTools.ConvertStringToDateTime(oItem.applyCashTime.ToString());
    }
}
