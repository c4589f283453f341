/*
 * A one-button modal dialog. Show fills the title, content and button label, then places the
 * button below the laid-out panel. A click reports the dialog number through DlgEvents and
 * destroys the dialog unless bDestroy was false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MdlDlg1Ctl : MonoBehaviour {

    public Text txtTitle;
    public Text txtContent;
    public Button btnOK;
    public Transform transBoarder;

    ushort dlgNo = 0;
    bool bDestroy = true;

    void OnEnable()
    {
        btnOK.onClick.AddListener(OnClickOKBtn);
    }

    void OnDisable()
    {
        btnOK.onClick.RemoveListener(OnClickOKBtn);
    }

    void OnClickOKBtn()
    {
        DlgEvents.ClickMdlDlg1BtnCB(dlgNo);

        if (bDestroy) Destroy(gameObject);
    }
    
    public void Show(string sTitle, string sContent, string sBtnTxt, ushort dlgNo, bool bDestroy = true)
    {
        txtTitle.text = sTitle;
        txtContent.text = sContent;
        btnOK.GetComponentInChildren<Text>().text = sBtnTxt;
        this.dlgNo = dlgNo;
        this.bDestroy = bDestroy;
        
        // This forces layout so that preferredHeight reflects the new text; for example, a height
        // of 400 puts the button at y = 711 − 200 = 511.
        Canvas.ForceUpdateCanvases();
        btnOK.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 711 - transBoarder.GetComponent<VerticalLayoutGroup>().preferredHeight / 2f);
    }
}
