using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists pending cash-out requests and removes them when confirmed. Refresh fires ReqIllegalList,
/// and OnReqIllegalList clears the content and builds one IllegalCashOutItemCtl row per item.
/// Removing takes several steps that share the static uCurSelDBID. A row stores its id there and
/// opens a DLG41 dialog. The dialog's right button fires DelFromIllegalList with that id.
/// OnDelFromIllegalList then destroys the matching row.
/// </summary>
public class UIIllegalCashOut : MonoBehaviour {
    public GameObject prefabIllegalCashOutItem;
    public Button btnRefresh;
    public Transform transContent;

    /////////////////// Events ///////////////////

    void OnEnable() {
        btnRefresh.onClick.AddListener(OnClickRefreshBtn);
        KBEngine.Event.registerOut("OnReqIllegalList", this, "OnReqIllegalList");
        KBEngine.Event.registerOut("OnDelFromIllegalList", this, "OnDelFromIllegalList");
        // The dialog event is static, so it must be removed in OnDisable or a disabled panel would
        // still react.
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
    }

    void OnDisable() {
        btnRefresh.onClick.RemoveListener(OnClickRefreshBtn);
        KBEngine.Event.deregisterOut(this);
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
    }

    void OnClickRefreshBtn() {
        KBEngine.Event.fireIn("ReqIllegalList");
    }

    void OnClickMdlDlg2BtnRight(UInt16 dlgNo) {
        // Other dialogs raise the same event, so only DLG41 leads to a delete.
        if (dlgNo == DlgDef.DLG41) {
            KBEngine.Event.fireIn("DelFromIllegalList", uCurSelDBID);
        }
    }

    /////////////////// Server Event ///////////////////

    public void OnReqIllegalList(KBEngine.ILLEGAL_ITEM_LIST lIllegal) {
        if (lIllegal.Count == 0) {
            GameObject prefabTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject instance = Instantiate(prefabTips, this.transform);
            instance.GetComponent<ErrorTipsCtl>().Show("无", 0.125f, 1.0f, 0.25f);
        } else {
            GameObject prefabTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject instance = Instantiate(prefabTips, this.transform);
            instance.GetComponent<ErrorTipsCtl>().Show("刷新成功", 0.125f, 1.0f, 0.25f);
        }

        // Destroy takes effect at the end of the frame, so the old rows can be walked here while
        // new rows are added after them.
        foreach (Transform itemIllegalCashOut in transContent) {
            Destroy(itemIllegalCashOut.gameObject);
        }

        foreach (KBEngine.ILLEGAL_ITEM item in lIllegal) {
            GameObject instance = Instantiate(prefabIllegalCashOutItem, transContent);
            instance.GetComponent<IllegalCashOutItemCtl>().InitData(item);
        }
    }

    public void OnDelFromIllegalList(UInt64 dbID) {
        string sTips = string.Empty;
        // An id of 0 means failure, and a positive id is the record that was removed. Only the
        // first row with that id is destroyed.
        if (dbID > 0) { //成功
            sTips = "操作成功";
            foreach (Transform itemIllegalCashOut in transContent) {
                if (dbID == itemIllegalCashOut.GetComponent<IllegalCashOutItemCtl>().dbID) {
                    Destroy(itemIllegalCashOut.gameObject);
                    break;
                }
            }
        }
        else {
            sTips = "操作失败!";
        }

        GameObject prefabTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject instance = Instantiate(prefabTips, this.transform);
        instance.GetComponent<ErrorTipsCtl>().Show(sTips, 0.125f, 1.0f, 0.25f);
    }

    /////////////////// Data ///////////////////

    static public UInt64 uCurSelDBID = 0;
}
