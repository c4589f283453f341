/*
 * Drives a gift-sending panel. The player picks one of fifty gift buttons and a quantity from a
 * dropdown, and pressing send checks the selection, the recipient and the coin balance before
 * firing a KBEngine "SendGift" event. The chosen gift is kept in iType, and iLastType tracks which
 * button is highlighted; the quantity is read from the dropdown each time it is needed.
 * SetPanelType picks a home-page mode, aimed at the viewed profile, or an in-order mode, aimed at
 * the other party of the current order, and that mode decides the title, the recipient and whose
 * balance is checked. OnEnable and OnDisable pair up listener and event registration, and the
 * server's OnSendGift reply deducts coins and shows a confirmation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects a parent that carries a CChatMgr component in in-order mode, since several methods reach
/// it through transform.parent.GetComponent.
/// </summary>
public class UISendGift : MonoBehaviour
{
    /// <summary>
    /// Written by InitPanel so that it names the recipient.
    /// </summary>
    public Text txtTitle;
    public Button btnClose;
    /// <summary>
    /// Written only by RefreshCurCoin, always with two decimals.
    /// </summary>
    public Text txtCurCoin;
    public Button btnCharge;
    /// <summary>
    /// Its selected index, not its label text, picks the quantity through the fixed table in
    /// GetSelGiftCnt.
    /// </summary>
    public Dropdown dropDownSelCnt;
    public Button btnSend;
    /// <summary>
    /// Gift button k selects gift type k, and the same k indexes GlobalGift.dMoney and
    /// GlobalGift.dName, so the button order in the scene has to match those tables.
    /// </summary>
    public Button btnGift1;
    public Button btnGift2;
    public Button btnGift3;
    public Button btnGift4;
    public Button btnGift5;
    public Button btnGift6;
    public Button btnGift7;
    public Button btnGift8;
    public Button btnGift9;
    public Button btnGift10;
    public Button btnGift11;
    public Button btnGift12;
    public Button btnGift13;
    public Button btnGift14;
    public Button btnGift15;
    public Button btnGift16;
    public Button btnGift17;
    public Button btnGift18;
    public Button btnGift19;
    public Button btnGift20;
    public Button btnGift21;
    public Button btnGift22;
    public Button btnGift23;
    public Button btnGift24;
    public Button btnGift25;
    public Button btnGift26;
    public Button btnGift27;
    public Button btnGift28;
    public Button btnGift29;
    public Button btnGift30;
    public Button btnGift31;
    public Button btnGift32;
    public Button btnGift33;
    public Button btnGift34;
    public Button btnGift35;
    public Button btnGift36;
    public Button btnGift37;
    public Button btnGift38;
    public Button btnGift39;
    public Button btnGift40;
    public Button btnGift41;
    public Button btnGift42;
    public Button btnGift43;
    public Button btnGift44;
    public Button btnGift45;
    public Button btnGift46;
    public Button btnGift47;
    public Button btnGift48;
    public Button btnGift49;
    public Button btnGift50;

    /// <summary>
    /// Instantiated by OnClickChargeBtn under this panel's parent, at most once per enable cycle.
    /// </summary>
    public GameObject prefabCoinCharge;

    /// <summary>
    /// The charge panel is a sibling rather than a child, so it is not hidden when this panel is
    /// disabled; ResetPanel destroys it for that reason.
    /// </summary>
    private GameObject panelCoinCharge;

    /// <summary>
    /// Holds the enum's value 0, HomePage, until SetPanelType is called.
    /// </summary>
    private PanelType ePanelType;
    /// <summary>
    /// Currently selected gift type, 1 to 50. The value 0 means nothing has been picked yet, and
    /// OnClickSendBtn rejects it. It is not cleared on disable, so a reopened panel keeps the
    /// earlier choice.
    /// </summary>
    private Byte iType;
    /// <summary>
    /// Type whose button is currently tinted, so UnHighLightAllGiftBtns can clear that one button
    /// instead of all fifty.
    /// </summary>
    private Byte iLastType;
    /// <summary>
    /// Alpha of the white tint on the selected gift button; unselected buttons get alpha 0.
    /// </summary>
    private float fHighLightAlpha = 0.125f;

    /// <summary>
    /// Runs each time the panel becomes active. Each AddListener here has a matching RemoveListener
    /// in OnDisable; without that pairing, re-enabling would stack duplicate handlers and one click
    /// would run its handler several times.
    /// </summary>
    void OnEnable()
    {
        btnClose.onClick.AddListener(OnClickCloseBtn);
        btnCharge.onClick.AddListener(OnClickChargeBtn);
        btnSend.onClick.AddListener(OnClickSendBtn);
        btnGift1.onClick.AddListener(OnClickGift1Btn);
        btnGift2.onClick.AddListener(OnClickGift2Btn);
        btnGift3.onClick.AddListener(OnClickGift3Btn);
        btnGift4.onClick.AddListener(OnClickGift4Btn);
        btnGift5.onClick.AddListener(OnClickGift5Btn);
        btnGift6.onClick.AddListener(OnClickGift6Btn);
        btnGift7.onClick.AddListener(OnClickGift7Btn);
        btnGift8.onClick.AddListener(OnClickGift8Btn);
        btnGift9.onClick.AddListener(OnClickGift9Btn);
        btnGift10.onClick.AddListener(OnClickGift10Btn);
        btnGift11.onClick.AddListener(OnClickGift11Btn);
        btnGift12.onClick.AddListener(OnClickGift12Btn);
        btnGift13.onClick.AddListener(OnClickGift13Btn);
        btnGift14.onClick.AddListener(OnClickGift14Btn);
        btnGift15.onClick.AddListener(OnClickGift15Btn);
        btnGift16.onClick.AddListener(OnClickGift16Btn);
        btnGift17.onClick.AddListener(OnClickGift17Btn);
        btnGift18.onClick.AddListener(OnClickGift18Btn);
        btnGift19.onClick.AddListener(OnClickGift19Btn);
        btnGift20.onClick.AddListener(OnClickGift20Btn);
        btnGift21.onClick.AddListener(OnClickGift21Btn);
        btnGift22.onClick.AddListener(OnClickGift22Btn);
        btnGift23.onClick.AddListener(OnClickGift23Btn);
        btnGift24.onClick.AddListener(OnClickGift24Btn);
        btnGift25.onClick.AddListener(OnClickGift25Btn);
        btnGift26.onClick.AddListener(OnClickGift26Btn);
        btnGift27.onClick.AddListener(OnClickGift27Btn);
        btnGift28.onClick.AddListener(OnClickGift28Btn);
        btnGift29.onClick.AddListener(OnClickGift29Btn);
        btnGift30.onClick.AddListener(OnClickGift30Btn);
        btnGift31.onClick.AddListener(OnClickGift31Btn);
        btnGift32.onClick.AddListener(OnClickGift32Btn);
        btnGift33.onClick.AddListener(OnClickGift33Btn);
        btnGift34.onClick.AddListener(OnClickGift34Btn);
        btnGift35.onClick.AddListener(OnClickGift35Btn);
        btnGift36.onClick.AddListener(OnClickGift36Btn);
        btnGift37.onClick.AddListener(OnClickGift37Btn);
        btnGift38.onClick.AddListener(OnClickGift38Btn);
        btnGift39.onClick.AddListener(OnClickGift39Btn);
        btnGift40.onClick.AddListener(OnClickGift40Btn);
        btnGift41.onClick.AddListener(OnClickGift41Btn);
        btnGift42.onClick.AddListener(OnClickGift42Btn);
        btnGift43.onClick.AddListener(OnClickGift43Btn);
        btnGift44.onClick.AddListener(OnClickGift44Btn);
        btnGift45.onClick.AddListener(OnClickGift45Btn);
        btnGift46.onClick.AddListener(OnClickGift46Btn);
        btnGift47.onClick.AddListener(OnClickGift47Btn);
        btnGift48.onClick.AddListener(OnClickGift48Btn);
        btnGift49.onClick.AddListener(OnClickGift49Btn);
        btnGift50.onClick.AddListener(OnClickGift50Btn);

        // Routes the server-side "OnSendGift" event to the public method named by the third
        // argument, so renaming OnSendGift means changing this string too.
        KBEngine.Event.registerOut("OnSendGift", this, "OnSendGift");

        // When the panel is instantiated active, this runs before a caller can reach SetPanelType,
        // so at that moment the mode is still the HomePage default.
        PreparePanel();
    }

    /// <summary>
    /// Undoes everything OnEnable set up and drops the charge panel.
    /// </summary>
    void OnDisable()
    {
        btnClose.onClick.RemoveListener(OnClickCloseBtn);
        btnCharge.onClick.RemoveListener(OnClickChargeBtn);
        btnSend.onClick.RemoveListener(OnClickSendBtn);
        btnGift1.onClick.RemoveListener(OnClickGift1Btn);
        btnGift2.onClick.RemoveListener(OnClickGift2Btn);
        btnGift3.onClick.RemoveListener(OnClickGift3Btn);
        btnGift4.onClick.RemoveListener(OnClickGift4Btn);
        btnGift5.onClick.RemoveListener(OnClickGift5Btn);
        btnGift6.onClick.RemoveListener(OnClickGift6Btn);
        btnGift7.onClick.RemoveListener(OnClickGift7Btn);
        btnGift8.onClick.RemoveListener(OnClickGift8Btn);
        btnGift9.onClick.RemoveListener(OnClickGift9Btn);
        btnGift10.onClick.RemoveListener(OnClickGift10Btn);
        btnGift11.onClick.RemoveListener(OnClickGift11Btn);
        btnGift12.onClick.RemoveListener(OnClickGift12Btn);
        btnGift13.onClick.RemoveListener(OnClickGift13Btn);
        btnGift14.onClick.RemoveListener(OnClickGift14Btn);
        btnGift15.onClick.RemoveListener(OnClickGift15Btn);
        btnGift16.onClick.RemoveListener(OnClickGift16Btn);
        btnGift17.onClick.RemoveListener(OnClickGift17Btn);
        btnGift18.onClick.RemoveListener(OnClickGift18Btn);
        btnGift19.onClick.RemoveListener(OnClickGift19Btn);
        btnGift20.onClick.RemoveListener(OnClickGift20Btn);
        btnGift21.onClick.RemoveListener(OnClickGift21Btn);
        btnGift22.onClick.RemoveListener(OnClickGift22Btn);
        btnGift23.onClick.RemoveListener(OnClickGift23Btn);
        btnGift24.onClick.RemoveListener(OnClickGift24Btn);
        btnGift25.onClick.RemoveListener(OnClickGift25Btn);
        btnGift26.onClick.RemoveListener(OnClickGift26Btn);
        btnGift27.onClick.RemoveListener(OnClickGift27Btn);
        btnGift28.onClick.RemoveListener(OnClickGift28Btn);
        btnGift29.onClick.RemoveListener(OnClickGift29Btn);
        btnGift30.onClick.RemoveListener(OnClickGift30Btn);
        btnGift31.onClick.RemoveListener(OnClickGift31Btn);
        btnGift32.onClick.RemoveListener(OnClickGift32Btn);
        btnGift33.onClick.RemoveListener(OnClickGift33Btn);
        btnGift34.onClick.RemoveListener(OnClickGift34Btn);
        btnGift35.onClick.RemoveListener(OnClickGift35Btn);
        btnGift36.onClick.RemoveListener(OnClickGift36Btn);
        btnGift37.onClick.RemoveListener(OnClickGift37Btn);
        btnGift38.onClick.RemoveListener(OnClickGift38Btn);
        btnGift39.onClick.RemoveListener(OnClickGift39Btn);
        btnGift40.onClick.RemoveListener(OnClickGift40Btn);
        btnGift41.onClick.RemoveListener(OnClickGift41Btn);
        btnGift42.onClick.RemoveListener(OnClickGift42Btn);
        btnGift43.onClick.RemoveListener(OnClickGift43Btn);
        btnGift44.onClick.RemoveListener(OnClickGift44Btn);
        btnGift45.onClick.RemoveListener(OnClickGift45Btn);
        btnGift46.onClick.RemoveListener(OnClickGift46Btn);
        btnGift47.onClick.RemoveListener(OnClickGift47Btn);
        btnGift48.onClick.RemoveListener(OnClickGift48Btn);
        btnGift49.onClick.RemoveListener(OnClickGift49Btn);
        btnGift50.onClick.RemoveListener(OnClickGift50Btn);

        // Drops the KBEngine handlers registered for this object, so a hidden panel receives no
        // OnSendGift replies.
        KBEngine.Event.deregisterOut(this);

        ResetPanel();
    }

    /// <summary>
    /// Escape closes the panel only while no charge panel exists or it is hidden; while the charge
    /// panel is visible, Escape is left to that panel.
    /// </summary>
    void Update()
    {
        if (gameObject.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                //界面以外的地方按下ESC不退出
                if (!panelCoinCharge || (panelCoinCharge && !panelCoinCharge.activeSelf))
                {
                    OnClickCloseBtn();
                }
            }
        }
    }

    /// <summary>
    /// Hiding the GameObject triggers OnDisable, which removes the handlers and destroys any charge
    /// panel.
    /// </summary>
    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the coin top-up panel and creates it on first use. The mode handed to UICoinCharge is
    /// fixed when the instance is created. ResetPanel destroys that instance on disable, so the
    /// next one created picks up the mode current at that time.
    /// </summary>
    void OnClickChargeBtn()
    {
        if (panelCoinCharge)
        {
            panelCoinCharge.SetActive(true);
        }
        else
        {
            // Parented to this panel's parent rather than to this panel, so it sits beside it in
            // the hierarchy.
            panelCoinCharge = GameObject.Instantiate(prefabCoinCharge, transform.parent);
            if (ePanelType == PanelType.HomePage)
            {
                panelCoinCharge.GetComponent<UICoinCharge>().SetPanelType(UICoinCharge.PanelType.OpenByHomePageSendGift);
            }
            else
            {
                panelCoinCharge.GetComponent<UICoinCharge>().SetPanelType(UICoinCharge.PanelType.OpenByInOrderSendGift);
            }
        }
    }

    /// <summary>
    /// Validates, then sends. The checks run in order and stop at the first failure: no gift picked
    /// shows a tip, then (home page only) sending to oneself shows a tip, then a shortfall opens
    /// the charge panel. Only when all pass is "SendGift" fired with the recipient's dbID, the gift
    /// type and the count. The coin deduction waits for the server's OnSendGift reply.
    /// </summary>
    void OnClickSendBtn()
    {
        if (ePanelType == PanelType.HomePage)
        {
            if (iType == 0)
            {
                GameObject prefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                GameObject panel = GameObject.Instantiate(prefab, transform.parent);
                // The tip prefab is loaded from Resources and a new tip object is instantiated
                // beside the panel on every blocked click.
                panel.GetComponent<ErrorTipsCtl>().Show("请先挑选礼物~", 0.125f, 1.0f, 0.25f);
            }
            else if(GlobalData.spriteData.userID == GlobalData.nameCard.userID)
            {
                // Reached when the viewed profile's userID equals the player's own, which blocks a
                // player from gifting themselves.
                GameObject prefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                GameObject panel = GameObject.Instantiate(prefab, transform.parent);
                panel.GetComponent<ErrorTipsCtl>().Show("不可以送自己礼物哦~", 0.125f, 1.0f, 0.25f);
            }
            else if (GlobalData.nameCard.coin < GetCoinOfSelGift())
            {
                // Opens the top-up panel instead of sending. For example, a unit price of 3 with
                // 10 selected costs 30, so a balance of 25 lands here.
                OnClickChargeBtn();
            }
            else
            {
                // Home-page recipient is the viewed profile's dbID.
                KBEngine.Event.fireIn("SendGift", GlobalData.spriteData.dbID, iType, GetSelGiftCnt());
            }
        }
        else
        {
            if (iType == 0)
            {
                GameObject prefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                GameObject panel = GameObject.Instantiate(prefab, transform.parent);
                panel.GetComponent<ErrorTipsCtl>().Show("请先挑选礼物~", 0.125f, 1.0f, 0.25f);
            }
            else if (!IsCoinEnough())
            {
                // IsCoinEnough picks the balance source by the player's role in the order.
                OnClickChargeBtn();
            }
            else
            {
                // Sends to the other side of the order: if the player is the order's server side,
                // the client side receives the gift; otherwise the server side does.
                if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDServer)
                {
                    KBEngine.Event.fireIn("SendGift", GlobalData.nameCard.orderData.dbIDClient, iType, GetSelGiftCnt());
                }
                else
                {
                    KBEngine.Event.fireIn("SendGift", GlobalData.nameCard.orderData.dbIDServer, iType, GetSelGiftCnt());
                }
            }
        }
    }

    /// <summary>
    /// Each of the fifty gift handlers has this shape: store the type, clear the previous
    /// highlight, then tint this button.
    /// </summary>
    void OnClickGift1Btn()
    {
        // Has to be set before UnHighLightAllGiftBtns, which copies iType into iLastType. With the
        // two lines swapped, the old type would be recorded and the wrong button would stay lit
        // after the next click.
        iType = 1;
        UnHighLightAllGiftBtns();
        // Clicking the gift that is already selected clears and re-tints the same button, so it
        // stays lit.
        btnGift1.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift2Btn()
    {
        iType = 2;
        UnHighLightAllGiftBtns();
        btnGift2.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift3Btn()
    {
        iType = 3;
        UnHighLightAllGiftBtns();
        btnGift3.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift4Btn()
    {
        iType = 4;
        UnHighLightAllGiftBtns();
        btnGift4.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift5Btn()
    {
        iType = 5;
        UnHighLightAllGiftBtns();
        btnGift5.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift6Btn()
    {
        iType = 6;
        UnHighLightAllGiftBtns();
        btnGift6.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift7Btn()
    {
        iType = 7;
        UnHighLightAllGiftBtns();
        btnGift7.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift8Btn()
    {
        iType = 8;
        UnHighLightAllGiftBtns();
        btnGift8.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift9Btn()
    {
        iType = 9;
        UnHighLightAllGiftBtns();
        btnGift9.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift10Btn()
    {
        iType = 10;
        UnHighLightAllGiftBtns();
        btnGift10.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift11Btn()
    {
        iType = 11;
        UnHighLightAllGiftBtns();
        btnGift11.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift12Btn()
    {
        iType = 12;
        UnHighLightAllGiftBtns();
        btnGift12.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift13Btn()
    {
        iType = 13;
        UnHighLightAllGiftBtns();
        btnGift13.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift14Btn()
    {
        iType = 14;
        UnHighLightAllGiftBtns();
        btnGift14.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift15Btn()
    {
        iType = 15;
        UnHighLightAllGiftBtns();
        btnGift15.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift16Btn()
    {
        iType = 16;
        UnHighLightAllGiftBtns();
        btnGift16.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift17Btn()
    {
        iType = 17;
        UnHighLightAllGiftBtns();
        btnGift17.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift18Btn()
    {
        iType = 18;
        UnHighLightAllGiftBtns();
        btnGift18.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift19Btn()
    {
        iType = 19;
        UnHighLightAllGiftBtns();
        btnGift19.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift20Btn()
    {
        iType = 20;
        UnHighLightAllGiftBtns();
        btnGift20.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift21Btn()
    {
        iType = 21;
        UnHighLightAllGiftBtns();
        btnGift21.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift22Btn()
    {
        iType = 22;
        UnHighLightAllGiftBtns();
        btnGift22.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift23Btn()
    {
        iType = 23;
        UnHighLightAllGiftBtns();
        btnGift23.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift24Btn()
    {
        iType = 24;
        UnHighLightAllGiftBtns();
        btnGift24.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift25Btn()
    {
        iType = 25;
        UnHighLightAllGiftBtns();
        btnGift25.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift26Btn()
    {
        iType = 26;
        UnHighLightAllGiftBtns();
        btnGift26.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift27Btn()
    {
        iType = 27;
        UnHighLightAllGiftBtns();
        btnGift27.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift28Btn()
    {
        iType = 28;
        UnHighLightAllGiftBtns();
        btnGift28.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift29Btn()
    {
        iType = 29;
        UnHighLightAllGiftBtns();
        btnGift29.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift30Btn()
    {
        iType = 30;
        UnHighLightAllGiftBtns();
        btnGift30.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift31Btn()
    {
        iType = 31;
        UnHighLightAllGiftBtns();
        btnGift31.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift32Btn()
    {
        iType = 32;
        UnHighLightAllGiftBtns();
        btnGift32.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift33Btn()
    {
        iType = 33;
        UnHighLightAllGiftBtns();
        btnGift33.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift34Btn()
    {
        iType = 34;
        UnHighLightAllGiftBtns();
        btnGift34.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift35Btn()
    {
        iType = 35;
        UnHighLightAllGiftBtns();
        btnGift35.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift36Btn()
    {
        iType = 36;
        UnHighLightAllGiftBtns();
        btnGift36.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift37Btn()
    {
        iType = 37;
        UnHighLightAllGiftBtns();
        btnGift37.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift38Btn()
    {
        iType = 38;
        UnHighLightAllGiftBtns();
        btnGift38.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift39Btn()
    {
        iType = 39;
        UnHighLightAllGiftBtns();
        btnGift39.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift40Btn()
    {
        iType = 40;
        UnHighLightAllGiftBtns();
        btnGift40.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift41Btn()
    {
        iType = 41;
        UnHighLightAllGiftBtns();
        btnGift41.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift42Btn()
    {
        iType = 42;
        UnHighLightAllGiftBtns();
        btnGift42.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift43Btn()
    {
        iType = 43;
        UnHighLightAllGiftBtns();
        btnGift43.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift44Btn()
    {
        iType = 44;
        UnHighLightAllGiftBtns();
        btnGift44.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift45Btn()
    {
        iType = 45;
        UnHighLightAllGiftBtns();
        btnGift45.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift46Btn()
    {
        iType = 46;
        UnHighLightAllGiftBtns();
        btnGift46.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift47Btn()
    {
        iType = 47;
        UnHighLightAllGiftBtns();
        btnGift47.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift48Btn()
    {
        iType = 48;
        UnHighLightAllGiftBtns();
        btnGift48.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    void OnClickGift49Btn()
    {
        iType = 49;
        UnHighLightAllGiftBtns();
        btnGift49.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    /// <summary>
    /// Last handler. Adding a gift type needs a new field, a listener pair in OnEnable and
    /// OnDisable, a handler like this one and a case in UnHighLightAllGiftBtns.
    /// </summary>
    void OnClickGift50Btn()
    {
        iType = 50;
        UnHighLightAllGiftBtns();
        btnGift50.GetComponent<Image>().color = new Color(1, 1, 1, fHighLightAlpha);
    }

    //---------------- Interface关联函数 -------------------------

    //服务器发过来
    public void OnSendGift()
    {
        // Server confirmation of a send. The cost is recomputed from the current iType and
        // dropdown value and subtracted from nameCard.coin in both modes, before the message for
        // the mode is shown.
        GlobalData.nameCard.coin -= GetCoinOfSelGift();

        if (ePanelType == PanelType.HomePage)
        {
            // Rich-text message in which the gift name and count sit inside a color tag and a bold
            // tag. For example, gift type 3 at dropdown index 14 shows GlobalGift.dName[3]
            // followed by " X6".
            string strContent = GlobalData.spriteData.nickname + "已收到您送出的<color=#ff0027><b>" + GlobalGift.dName[iType] + " X" + GetSelGiftCnt().ToString() + "</b></color>";
            GameObject prefab = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject panel = GameObject.Instantiate(prefab, transform.parent);
            panel.GetComponent<MdlDlg1Ctl>().Show("送出成功", strContent, "好的", DlgDef.DLG67, true);
        }
        else
        {
            // In-order mode passes the negated cost to the chat manager, for example -30 for a
            // 30-coin send.
            transform.parent.GetComponent<CChatMgr>().RefreshSustainSecond(-GetCoinOfSelGift());

            GameObject prefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject panel = GameObject.Instantiate(prefab, transform.parent);
            panel.GetComponent<ErrorTipsCtl>().Show("送出成功：" + GlobalGift.dName[iType] + " X" + GetSelGiftCnt().ToString(), 0.125f, 1.0f, 0.25f);
        }

        // Runs last so the label shows the deduction above or, for an in-order client, the chat
        // manager's figure.
        RefreshCurCoin();
    }

    //----------------------------------------------------------

    public void SetPanelType(PanelType ePanelType)
    {
        // Callers pick the mode here after instantiating the panel. Only the title is rebuilt; the
        // coin label keeps whatever RefreshCurCoin last wrote.
        this.ePanelType = ePanelType;

        InitPanel();
    }

    /// <summary>
    /// The "0.00" format turns 12.5 into 12.50. The chat manager's balance is used only for the
    /// order's client side in in-order mode; the home page and the in-order server side both read
    /// nameCard.coin.
    /// </summary>
    public void RefreshCurCoin()
    {
        //PanelType.InOrder相关有2种情况(赠送给哥哥酱or小仙女)
        if (ePanelType == PanelType.InOrder && GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)
        {
            txtCurCoin.text = transform.parent.GetComponent<CChatMgr>().GetMyRealCoin().ToString("0.00");
        }
        else
        {
            txtCurCoin.text = GlobalData.nameCard.coin.ToString("0.00");
        }
    }

    /// <summary>
    /// Setup run on each enable, consisting of the coin refresh.
    /// </summary>
    void PreparePanel()
    {
        RefreshCurCoin();
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the reference is cleared right away;
    /// OnClickChargeBtn then builds a fresh instance with the current mode on its next use.
    /// </summary>
    void ResetPanel()
    {
        if (panelCoinCharge)
        {
            Destroy(panelCoinCharge);
            panelCoinCharge = null;
        }
    }

    /// <summary>
    /// Builds the title from the mode. The home page names the viewed profile. In-order mode names
    /// whichever party the player is not, chosen by comparing the player's dbID with the order's
    /// client dbID.
    /// </summary>
    void InitPanel()
    {
        if (ePanelType == PanelType.HomePage)
        {
            txtTitle.text = "送给" + GlobalData.spriteData.nickname + "一个小礼物叭~";
        }
        else
        {
            if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)
            {
                txtTitle.text = "送给" + GlobalData.nameCard.orderData.nicknameServer + "一个小礼物叭~";
            }
            else
            {
                txtTitle.text = "送给" + GlobalData.nameCard.orderData.nicknameClient + "一个小礼物叭~";
            }
        }
    }

    /// <summary>
    /// Balance check that depends on role, used for in-order sends. The order's client side is
    /// compared against CChatMgr's real coin, and the other side against nameCard.coin.
    /// </summary>
    bool IsCoinEnough()
    {
        if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)
        {
            return transform.parent.GetComponent<CChatMgr>().GetMyRealCoin() >= GetCoinOfSelGift();
        }
        else
        {
            return GlobalData.nameCard.coin >= GetCoinOfSelGift();
        }
    }

    /// <summary>
    /// Unit price from GlobalGift.dMoney, indexed by gift type, multiplied by the selected count.
    /// For example, a unit price of 2 at dropdown index 11 gives 2 × 10 = 20.
    /// </summary>
    float GetCoinOfSelGift()
    {
        return GlobalGift.dMoney[iType] * GetSelGiftCnt();
    }

    /// <summary>
    /// Maps the dropdown index to a count, largest first: index 0 gives 1314 and index 16 gives 1.
    /// An index outside 0 to 16 keeps the starting value of 1. Every listed count fits in UInt16,
    /// whose limit is 65535.
    /// </summary>
    UInt16 GetSelGiftCnt()
    {
        UInt16 iSelGiftCnt = 1;
        switch (dropDownSelCnt.value)
        {
            case 0: iSelGiftCnt = 1314; break;
            case 1: iSelGiftCnt = 999; break;
            case 2: iSelGiftCnt = 888; break;
            case 3: iSelGiftCnt = 666; break;
            case 4: iSelGiftCnt = 520; break;
            case 5: iSelGiftCnt = 200; break;
            case 6: iSelGiftCnt = 99; break;
            case 7: iSelGiftCnt = 88; break;
            case 8: iSelGiftCnt = 66; break;
            case 9: iSelGiftCnt = 52; break;
            case 10: iSelGiftCnt = 30; break;
            case 11: iSelGiftCnt = 10; break;
            case 12: iSelGiftCnt = 9; break;
            case 13: iSelGiftCnt = 8; break;
            case 14: iSelGiftCnt = 6; break;
            case 15: iSelGiftCnt = 2; break;
            case 16: iSelGiftCnt = 1; break;
            default: break;
        }
        return iSelGiftCnt;
    }

    /// <summary>
    /// Clears the tint on the button recorded in iLastType and no other, then records iType as the
    /// new one. An iLastType of 0, the start state, skips the clear, and values above 50 also clear
    /// nothing.
    /// </summary>
    void UnHighLightAllGiftBtns()
    {
        switch (iLastType)
        {
            case 0: break;
            case 1: btnGift1.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 2: btnGift2.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 3: btnGift3.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 4: btnGift4.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 5: btnGift5.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 6: btnGift6.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 7: btnGift7.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 8: btnGift8.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 9: btnGift9.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 10: btnGift10.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 11: btnGift11.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 12: btnGift12.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 13: btnGift13.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 14: btnGift14.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 15: btnGift15.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 16: btnGift16.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 17: btnGift17.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 18: btnGift18.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 19: btnGift19.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 20: btnGift20.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 21: btnGift21.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 22: btnGift22.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 23: btnGift23.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 24: btnGift24.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 25: btnGift25.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 26: btnGift26.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 27: btnGift27.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 28: btnGift28.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 29: btnGift29.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 30: btnGift30.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 31: btnGift31.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 32: btnGift32.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 33: btnGift33.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 34: btnGift34.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 35: btnGift35.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 36: btnGift36.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 37: btnGift37.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 38: btnGift38.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 39: btnGift39.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 40: btnGift40.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 41: btnGift41.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 42: btnGift42.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 43: btnGift43.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 44: btnGift44.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 45: btnGift45.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 46: btnGift46.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 47: btnGift47.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 48: btnGift48.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 49: btnGift49.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            case 50: btnGift50.GetComponent<Image>().color = new Color(1, 1, 1, 0); break;
            default: break;
        }
        
        // From here on iLastType names the button the caller is about to tint.
        iLastType = iType;
    }

    /// <summary>
    /// Set through SetPanelType; it decides the title, the recipient, the balance source and which
    /// confirmation OnSendGift shows.
    /// </summary>
    public enum PanelType : int
    {
        HomePage = 0,           //送咪露
        InOrder = 1,            //送哥哥酱or小仙女
    }
}
