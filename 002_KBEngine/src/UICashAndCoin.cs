/*
 * Runs the wallet panel, which shows cash and coin actions. Each button either opens a sub-panel
 * directly or fires a KBEngine request whose reply comes back through a handler registered in
 * OnEnable. Listeners, the dialog event and the KBEngine registrations are added in OnEnable and
 * removed in OnDisable, so they are live only while the panel is shown. The iCurrencyType field
 * carries the choice of log type from the button click to the later OnReqCurrencyList reply. The
 * lazily built coin-charge panel is destroyed on disable, so every new opening starts with a fresh
 * instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Newtonsoft.Json;

public class UICashAndCoin : MonoBehaviour
{
    public GameObject panelCashOut;
    public GameObject panelCashOuting;
    public GameObject panelCashIn;
    public GameObject panelCoinLog;    //与灵币明细
    public Button btnBack;
    public Button btnCashOut;          //现金提现
    public Button btnCashIn;           //现金充值
    public Button btnCashLog;          //现金明细
    public Button btnCoinCharge;       //与灵币充值
    public Button btnCoinLog;          //与灵币明细
    public GameObject prefabCoinCharge;
    /// <summary>
    /// Instantiated under this panel's parent rather than under this panel, so hiding this panel
    /// does not hide it; ResetPanel destroys it instead.
    /// </summary>
    private GameObject panelCoinCharge;
    /// <summary>
    /// Which log the next OnReqCurrencyList reply should show: 0 before any click, 1 for cash, 2
    /// for coin. Both log buttons share this field, so the last one clicked decides.
    /// </summary>
    byte iCurrencyType = 0;

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnCashOut.onClick.AddListener(OnClickCashOutBtn);
        btnCashIn.onClick.AddListener(OnClickCashInBtn);
        btnCashLog.onClick.AddListener(OnClickCashLogBtn);
        btnCoinCharge.onClick.AddListener(OnClickCoinChargeBtn);
        btnCoinLog.onClick.AddListener(OnClickCoinLogBtn);
        // The static dialog event reaches every subscriber, so OnClickMdlDlg2BtnRight filters on
        // its own dialog number.
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
        KBEngine.Event.registerOut("OnReqCurrencyList", this, "OnReqCurrencyList");
        KBEngine.Event.registerOut("OnReqCashOutData", this, "OnReqCashOutData");
        PreparePanel();
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnCashOut.onClick.RemoveListener(OnClickCashOutBtn);
        btnCashIn.onClick.RemoveListener(OnClickCashInBtn);
        btnCashLog.onClick.RemoveListener(OnClickCashLogBtn);
        btnCoinCharge.onClick.RemoveListener(OnClickCoinChargeBtn);
        btnCoinLog.onClick.RemoveListener(OnClickCoinLogBtn);
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
        KBEngine.Event.deregisterOut(this);
        ResetPanel();
    }

    void Update()
    {
        // Escape closes this panel only when no sub-panel is open, so Escape on a sub-panel does
        // not also close the panel under it.
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape) &&
            !panelCashOut.activeSelf && !panelCashOuting.activeSelf && !panelCashIn.activeSelf && !panelCoinLog.activeSelf) {

            // The coin-charge panel may never have been created, so a missing instance counts the
            // same as a hidden one.
            if(!panelCoinCharge || (panelCoinCharge && !panelCoinCharge.activeSelf)) {
                OnClickBackBtn();
            }
            
        }
    }

    void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    void OnClickCashOutBtn()
    {
        // With bSprite at 0 no data is requested; a dialog offers a way forward, and its right
        // button is handled as DLG36.
        if (GlobalData.nameCard.bSprite == 0) {
            GameObject dlg = (Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject);
            GameObject pDlg = Instantiate(dlg, transform);
            pDlg.GetComponent<MdlDlg2Ctl>().Show("提示", "成为精灵客服后可立即全额提现，还可以接单赚取现金哦~", "取消", "<color=#ff0027ff>试试看</color>", DlgDef.DLG36, true);
        } else {
            KBEngine.Event.fireIn("ReqCashOutData");
        }
    }

    void OnClickCashInBtn()
    {
        panelCashIn.SetActive(true);
    }

    void OnClickCashLogBtn()
    {
        // The button stays disabled until the reply re-enables it in OnReqCurrencyList, which
        // prevents duplicate requests. PreparePanel also re-enables it the next time the panel
        // opens.
        btnCashLog.enabled = false;
        iCurrencyType = 1;
        KBEngine.Event.fireIn("ReqCurrencyList");
    }

    void OnClickCoinChargeBtn()
    {
        if (!panelCoinCharge) {
            // Creating the panel calls SetPanelType only once; later clicks only reactivate the
            // existing instance.
            panelCoinCharge = Instantiate(prefabCoinCharge, transform.parent);
            panelCoinCharge.GetComponent<UICoinCharge>().SetPanelType(UICoinCharge.PanelType.OpenByWu);
        } else {
            panelCoinCharge.SetActive(true);
        }
    }

    void OnClickCoinLogBtn()
    {
        btnCoinLog.enabled = false;
        iCurrencyType = 2;
        KBEngine.Event.fireIn("ReqCurrencyList");
    }

    void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG36) {
            // Loads the scene at build index 2 when the right button of the DLG36 dialog is
            // pressed.
            SceneManager.LoadScene(2);
        }
    }

    /// <summary>
    /// Re-enables both log buttons whichever one sent the request. With iCurrencyType still 0, the
    /// log panel opens but no list is passed to it.
    /// </summary>
    public void OnReqCurrencyList(KBEngine.CURRENCY_ITEM_LIST lCurrency)
    {
        btnCashLog.enabled = true;
        btnCoinLog.enabled = true;
        panelCoinLog.SetActive(true);
        if(iCurrencyType == 1) {
            panelCoinLog.GetComponent<UICoinLog>().ShowCurrencyList(lCurrency, UICoinLog.CurrencyType.Cash);
        } else if(iCurrencyType == 2) {
            panelCoinLog.GetComponent<UICoinLog>().ShowCurrencyList(lCurrency, UICoinLog.CurrencyType.Coin);
        }
    }

    public void OnReqCashOutData(KBEngine.CASH_OUT dCashOut)
    {
        // A bApplyCashOut value of 1 sends the data to the pending cash-out view; any other value
        // opens the normal cash-out form.
        if(dCashOut.bApplyCashOut == 1) {
            panelCashOuting.SetActive(true);
            panelCashOuting.GetComponent<UICashOuting>().InitPanel(dCashOut);
        }else {
            panelCashOut.SetActive(true);
            panelCashOut.GetComponent<UICashOut>().InitPanel(dCashOut);
        }
    }

    void PreparePanel()
    {
        btnCashLog.enabled = true;
        btnCoinLog.enabled = true;
    }

    void ResetPanel()
    {
        if (panelCoinCharge) {
            // Reset to null after Destroy, so the next coin-charge click builds a new instance.
            Destroy(panelCoinCharge);
            panelCoinCharge = null;
        }
    }
}
