/*
 * Switches which of the Xi, Jin and Wu panels is visible using four tab buttons. The Ling button
 * either hides them all or, if all are already hidden, refreshes the Ling panel. Every click
 * handler first checks the two loading panels and ignores the press while either of them is
 * active. The Wu tab shows one of two panels, C or S, chosen by GlobalData.nameCard.bSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenu : MonoBehaviour {
    public GameObject panelXi;
    public GameObject panelLing;
    public GameObject panelLingLoading;
    public GameObject panelJin;
    public GameObject panelJinLoading;
    public GameObject panelWuC;
    public GameObject panelWuS;
    public Button btnXi;
    public Button btnLing;
    public Button btnJin;
    public Button btnWu;

    void Awake() {
        btnXi.onClick.AddListener(OnClickXiBtn);
        btnLing.onClick.AddListener(OnClickLingBtn);
        btnJin.onClick.AddListener(OnClickJinBtn);
        btnWu.onClick.AddListener(OnClickWuBtn);
    }

    /// <summary>
    /// Mirrors Awake, removing each of the four listeners it added.
    /// </summary>
    void OnDestroy() {
        btnXi.onClick.RemoveListener(OnClickXiBtn);
        btnLing.onClick.RemoveListener(OnClickLingBtn);
        btnJin.onClick.RemoveListener(OnClickJinBtn);
        btnWu.onClick.RemoveListener(OnClickWuBtn);
    }

    void OnClickXiBtn() {
        if (panelLingLoading.activeSelf || panelJinLoading.activeSelf) {
            return;
        }

        panelXi.SetActive(true);
        panelJin.SetActive(false);
        ShowPanelWu(false);
    }

    void OnClickLingBtn() {
        if (panelLingLoading.activeSelf || panelJinLoading.activeSelf) {
            return;
        }

        // A Ling press refreshes the Ling panel through its UILing component only when Xi, Jin and
        // both Wu panels are already hidden; otherwise it just hides those panels.
        if (!panelXi.activeSelf && !panelJin.activeSelf && !panelWuC.activeSelf && !panelWuS.activeSelf) {
            UILing panelLingScript = panelLing.GetComponent<UILing>();
            panelLingScript.ReFreshPanel();
        }
        else {
            panelXi.SetActive(false);
            panelJin.SetActive(false);
            ShowPanelWu(false);
        }
    }

    void OnClickJinBtn() {
        if (panelLingLoading.activeSelf || panelJinLoading.activeSelf) {
            return;
        }

        panelXi.SetActive(false);
        panelJin.SetActive(true);
        ShowPanelWu(false);
    }

    void OnClickWuBtn() {
        if (panelLingLoading.activeSelf || panelJinLoading.activeSelf) {
            return;
        }

        panelXi.SetActive(false);
        panelJin.SetActive(false);
        ShowPanelWu(true);
    }

    void ShowPanelWu(bool bShow = true) {
        if (bShow) {
            // A bSprite of 0 selects panel C and any other value selects panel S; the other panel
            // is always turned off, so at most one Wu panel is active.
            if (GlobalData.nameCard.bSprite == 0) {
                panelWuC.SetActive(true);
                panelWuS.SetActive(false);
            }
            else {
                panelWuS.SetActive(true);
                panelWuC.SetActive(false);
            }
        }
        else {
            panelWuC.SetActive(false);
            panelWuS.SetActive(false);
        }
    }
}
