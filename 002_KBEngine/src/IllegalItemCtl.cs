/*
 * Fills one list row from an ILLEGAL_ITEM; clicking Done stores the row's dbID in
 * UIIllegal.uCurSelDBID and opens a DLG41 confirmation naming the person and amount.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;


public class IllegalItemCtl : MonoBehaviour
{
    public Button btnDone;
    public Text txtMoney;
    public Text txtAlipayAct;
    public Text txtRealName;
    public Text txtTel;
    public Text txtTime;

    public ulong dbID;

    void OnEnable()
    {
        btnDone.onClick.AddListener(OnClickDoneBtn);
    }

    void OnDisable()
    {
        btnDone.onClick.RemoveListener(OnClickDoneBtn);
    }

    void OnClickDoneBtn()
    {
        // Set before the dialog opens, so the DLG41 handler knows which record to act on.
        UIIllegal.uCurSelDBID = dbID;
        GameObject prefabMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
        // Parented four levels up so the dialog sits outside the row and its list; here cancel is
        // the left button and confirm the right.
        GameObject nMdlDlg2 = Instantiate(prefabMdlDlg2, transform.parent.parent.parent.parent);
        string strContent = txtRealName.text + "：" + txtMoney.text;
        nMdlDlg2.GetComponent<MdlDlg2Ctl>().Show("Done?", strContent, "取消", "<color=#ff0027ff>确定</color>", DlgDef.DLG41, true);
    }

    public void InitData(ILLEGAL_ITEM oItem)
    {
        dbID = oItem.dbID;

        txtMoney.text = "￥" + oItem.applyCashCount.ToString();
        txtAlipayAct.text = oItem.alipayAccount;
        txtRealName.text = oItem.realName;
        txtTel.text = oItem.tel;
        txtTime.text = GlobalTools.ConvertStringToDateTime(oItem.applyCashTime.ToString());
    }
}
