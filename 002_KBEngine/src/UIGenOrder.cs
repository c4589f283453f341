/*
 * Final order step. It shows a price and a reward derived from the selected chat type, and on
 * confirmation asks the server to create an order. The chat-setup panels set the static iChatMode
 * and argv before activating it. The request sends the sprite's dbID, UIChooseChatMode.iChatType,
 * iChatMode and argv. The reply arrives through the registered OnGenPelveVexOrder event, and the
 * order button stays disabled between request and reply.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using Event = KBEngine.Event;

public class UIGenOrder : MonoBehaviour
{
    public GameObject panelWait;
    public GameObject panelFirstCharge;

    public Image imgBoarder;

    public Button btnCancel;

    public Text txtPrice;
    public Text txtAward;

    public Button btnGenOrder;

    /// <summary>
    /// Set before activation: the lover, story and topic panels use 6, 3 and 2.
    /// </summary>
    public static byte iChatMode = 1;
    /// <summary>
    /// Mode argument: "time&amp;scene&amp;role" for story mode, the topic text for topic mode,
    /// otherwise empty.
    /// </summary>
    public static string argv = string.Empty;

    private float fPrice = 0;

    private void OnEnable()
    {
        btnCancel.onClick.AddListener(OnClickCancelBtn);
        btnGenOrder.onClick.AddListener(OnClickGenOrderBtn);
        // Routes the server reply to OnGenPelveVexOrder by name; OnDisable deregisters it so a
        // hidden panel does not handle replies.
        Event.registerOut("OnGenPelveVexOrder", this, "OnGenPelveVexOrder");

        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;

        PreparePanel();
    }

    private void OnDisable()
    {
        btnCancel.onClick.RemoveListener(OnClickCancelBtn);
        btnGenOrder.onClick.RemoveListener(OnClickGenOrderBtn);
        Event.deregisterOut(this);

        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;
    }

    private void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }

    private void OnClickGenOrderBtn()
    {
        // An account without a bound phone number gets a bind prompt instead, and no request is
        // sent.
        if (!GlobalTools.IsBindTel())
        {
            GameObject goPrefab = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
            GameObject goDlg2 = Instantiate(goPrefab, transform.parent);
            goDlg2.GetComponent<MdlDlg2Ctl>().Show("提示", "您当前为临时帐号登录，绑定手机号码即可解锁全部功能！", "取消", "<color=#ff0027ff>去绑定</color>", DlgDef.DLG64, true);
        }
        else
        {
            // If the sprite's userID matches the current name card's userID, a tip is shown and no
            // request is sent.
            if (GlobalData.spriteData.userID == GlobalData.nameCard.userID)
            {
                GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                GameObject goErrTips = Instantiate(goPrefab, transform);
                goErrTips.GetComponent<ErrorTipsCtl>().Show("额...  -_-|||", 0.125f, 1.0f, 0.25f);
            }
            else
            {
                // Stays disabled until OnGenPelveVexOrder answers, so repeated clicks send nothing
                // more.
                btnGenOrder.enabled = false;
                Event.fireIn("GenPelveVexOrder", GlobalData.spriteData.dbID, UIChooseChatMode.iChatType, iChatMode, argv);
            }
        }
    }

    private void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        // DLG53 is the dialog number used for reply codes 5 and 6 below; its button opens the
        // first-charge panel.
        if (dlgNo == DlgDef.DLG53)  // 您已获得1元永久免费畅聊体验资格，快去看看吧~
        {
            panelFirstCharge.SetActive(true);
        }
    }

    public void OnGenPelveVexOrder(byte res)
    {
        btnGenOrder.enabled = true;
        string sErrorTips = string.Empty;

        // Codes 0, 2 and 3 end in a short error tip, and codes 4 to 6 in a modal dialog. Code 1
        // closes this panel and opens the wait panel. Any other code only re-enables the button.
        if (res == 0)   // 客服不接单
        {
            sErrorTips = GlobalData.spriteData.nickname + "暂时不接单哦~";
        }
        else if (res == 1)   // 成功
        {
            gameObject.SetActive(false);
            panelWait.SetActive(true);
        }
        else if (res == 2)  // 客服忙碌
        {
            sErrorTips = GlobalData.spriteData.nickname + "现在正忙哦~";
        }
        else if (res == 3)  // 与灵币不足
        {
            sErrorTips = "至少拥有1个与灵币才可以下单哟~";
        }
        else if (res == 4)  // 停服维护
        {
            GameObject goPrefab = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject goDlg1 = Instantiate(goPrefab, transform.parent);
            goDlg1.GetComponent<MdlDlg1Ctl>().Show("提示", "与灵将于30分钟内停服维护，此时间段内无法下单，对您造成的不便敬请谅解，感谢您一如既往的支持！", "好的", DlgDef.DLG0, true);
        }
        else if (res == 5)  // 您已获得1元永久免费畅聊体验资格，快去看看吧~
        {
            GameObject goPrefab = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject goDlg1 = Instantiate(goPrefab, transform.parent);
            goDlg1.GetComponent<MdlDlg1Ctl>().Show("意外惊喜", "您已获得1元永久免费畅聊体验资格，快去看看吧~", "<color=#ff0027ff>去看看</color>", DlgDef.DLG53, true);
        }
        else if (res == 6)  // 今日畅聊体验次数已用尽，还可以获得更多次哦~
        {
            GameObject goPrefab = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject goDlg1 = Instantiate(goPrefab, transform.parent);
            goDlg1.GetComponent<MdlDlg1Ctl>().Show("温馨提示", "今日畅聊体验次数已用尽，还可以获得更多次哦~", "<color=#ff0027ff>去看看</color>", DlgDef.DLG53, true);
        }

        // Only the tip cases arrive here with text; the dialog and success cases leave it empty.
        if (sErrorTips != string.Empty)
        {
            GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goErrTips = Instantiate(goPrefab, transform);
            goErrTips.GetComponent<ErrorTipsCtl>().Show(sErrorTips, 0.125f, 1.0f, 0.25f);
        }
    }

    private void PreparePanel()
    {
        btnGenOrder.enabled = true;
        // The price is the chat type's fee divided by 60; an unknown type keeps the previous
        // fPrice.
        switch (UIChooseChatMode.iChatType)
        {
            case 1:
                fPrice = GlobalData.spriteData.feeText / 60.0f;
                break;
            case 2:
                fPrice = GlobalData.spriteData.feeVoice / 60.0f;
                break;
            case 3:
                fPrice = GlobalData.spriteData.feeRTVoice / 60.0f;
                break;
            case 4:
                fPrice = GlobalData.spriteData.feeRTVideo / 60.0f;
                break;
            default:
            break;
        }

        txtPrice.text = fPrice.ToString("0.00");
        // The reward is three times the price, capped at 10. feeText 90 gives a price of 1.50 and
        // a reward of 4.50; a fee of 300 gives 5.00 and a capped 10.00.
        txtAward.text = Mathf.Min(fPrice * 3.0f, 10.0f).ToString("0.00") + "与灵币";

        imgBoarder.sprite = Resources.Load("FootStep/FootStep" + GlobalData.spriteData.spriteLevel.ToString(), typeof(Sprite)) as Sprite;   // Draw spriteLevel to be border
    }
}
