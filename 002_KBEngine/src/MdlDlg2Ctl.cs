/*
 * A two-button modal dialog. Show fills the title, content and both labels, stores the dialog
 * number and moves both buttons vertically to fit the laid-out panel. Left and right clicks raise
 * separate DlgEvents with the same number. Each click destroys the dialog unless bDestroy was
 * false, in which case it stays open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MdlDlg2Ctl : MonoBehaviour
{
    public Text txtTitle;
    public Text txtContent;
    public Button btnLeft;
    public Button btnRight;
    public Transform transBoarder;

    ushort dlgNo = 0;
    bool bDestroy = true;

    void OnEnable()
    {
        btnLeft.onClick.AddListener(OnClickLeftBtn);
        btnRight.onClick.AddListener(OnClickRightBtn);
    }

    void OnDisable()
    {
        btnLeft.onClick.RemoveListener(OnClickLeftBtn);
        btnRight.onClick.RemoveListener(OnClickRightBtn);
    }

    void OnClickLeftBtn()
    {
        DlgEvents.ClickMdlDlg2BtnLeftCB(dlgNo);

        // The event fires first, and Unity destroys the object only after the current update loop,
        // so handlers still see the dialog.
        if (bDestroy) Destroy(gameObject);
    }

    void OnClickRightBtn()
    {
        DlgEvents.ClickMdlDlg2BtnRightCB(dlgNo);

        if (bDestroy) Destroy(gameObject);
    }

    public void Show(string sTitle, string sContent, string sLeftBtnTxt, string sRightBtnText, ushort dlgNo, bool bDestroy = true)
    {
        txtTitle.text = sTitle;
        txtContent.text = sContent;
        btnLeft.GetComponentInChildren<Text>().text = sLeftBtnTxt;
        btnRight.GetComponentInChildren<Text>().text = sRightBtnText;
        this.dlgNo = dlgNo;
        this.bDestroy = bDestroy;

        Canvas.ForceUpdateCanvases();
        // Only y changes and each button keeps its x, so the two buttons stay side by side at the
        // same height.
        btnLeft.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnLeft.GetComponent<RectTransform>().anchoredPosition.x, 711 - transBoarder.GetComponent<VerticalLayoutGroup>().preferredHeight / 2f);
        btnRight.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnRight.GetComponent<RectTransform>().anchoredPosition.x, 711 - transBoarder.GetComponent<VerticalLayoutGroup>().preferredHeight / 2f);
    }
}
