/*
 * Shows the purchase form for one ranking slot and sends the buy request. RefreshPanel, called by
 * the ranking panel before activation, picks a slot and stores it in curShownFlame, iPos and iSeq;
 * OnEnable then starts a half-second timer that recomputes price and total from that slot, and
 * OnDisable cancels it. The buy button sends BuyFlame with iPos, iSeq and the hours, and the reply
 * either opens the success panel or shows a sold-out dialog or a cash tip.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Event = KBEngine.Event;

public class UIFlameBuy : MonoBehaviour
{
    public GameObject panelFlameBuySuccess;             // 购买成功提示
    public Button btnBack;                              // 返回按钮
    public Text txtPos;                                 // 排名文本
    public Text txtExpireTime;                          // 到期时间
    public Text txtPrice;                               // 现金单价
    public InputField inputFieldHour;                   // 购买时长
    public Text txtTotalFee;                            // 总花费现金
    public Button btnBuy;                               // 购买按钮
    public Transform transTipsPos;                      // 提示位置

    FLAME_ITEM curShownFlame;                           // 当前展示的红人
    byte iPos = 0;                                      // 当前展示红人的排位
    byte iSeq = 0;                                      // 当前展示红人的新旧，因为剩余时间小于1小时是新人

    /// <summary>
    /// 脚本对象被启用（OnEnable应每次启用时触发，与Awake有区别）
    /// </summary>
    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnBuy.onClick.AddListener(OnClickBuyBtn);

        Event.registerOut("OnBuyFlameSuccess", this, "OnBuyFlameSuccess");
        Event.registerOut("OnBuyFlameFailed", this, "OnBuyFlameFailed");

        // A static event, so the matching unsubscribe in OnDisable keeps a closed panel from still
        // reacting to dialog clicks.
        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
        PreparePanel();
    }

    /// <summary>
    /// 脚本对象被禁用时调用
    /// </summary>
    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnBuy.onClick.RemoveListener(OnClickBuyBtn);

        Event.deregisterOut(this);
        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;

        ResetPanel();
    }

    // Update is called once per frame
    void Update()
    {
        // 按ESC键返回
        if (this.gameObject.activeSelf == true && Input.GetKeyDown(KeyCode.Escape) == true)
        {
            OnClickBackBtn();
        }
    }

    #region 按钮响应函数

    // 返回按钮
    void OnClickBackBtn()
    {
        this.gameObject.SetActive(false);
    }

    // 购买按钮（发送购买需求给服务器）
    void OnClickBuyBtn()
    {
        byte iHour;
        // byte.TryParse accepts only 0 to 255, so empty, non-numeric or larger input such as 300
        // gets the enter-duration tip; 0 gets the one-hour-minimum tip.
        if (!byte.TryParse(inputFieldHour.text, out iHour))
        {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goTipsItem = Instantiate(goErrorTips, this.transform);
            goTipsItem.GetComponent<ErrorTipsCtl>().Show("请输入在位时长", 0.125f, 1f, 0.25f);
        }
        else if (iHour == 0)
        {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goTipsItem = Instantiate(goErrorTips, this.transform);
            goTipsItem.GetComponent<ErrorTipsCtl>().Show("最短1小时哦~", 0.125f, 1f, 0.25f);
        }
        else
        {
            // iPos is the zero-based slot index and iSeq is 0 for a free slot or 1 for following
            // the current holder, both from the last RefreshPanel.
            Event.fireIn("BuyFlame", iPos, iSeq, iHour);
        }
    }

    /// <summary>
    /// MdlDlg1上按钮的响应
    /// </summary>
    /// <param name="dlgNo">该按钮所在MdlDlg1对话框的编号</param>
    void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        // DLG25 is the tag of the sold-out dialog opened by OnBuyFlameFailed; confirming it
        // requests a new list for the ranking panel and closes this one.
        if (dlgNo == DlgDef.DLG25)
        {
            Event.fireIn("ReqFlameList");
            this.gameObject.SetActive(false);
        }
    }
    #endregion

    #region OUT回调函数
    
    // 购买小红人成功
    public void OnBuyFlameSuccess(float fCash)
    {
        panelFlameBuySuccess.SetActive(true);
        float fRestCash = GlobalData.nameCard.cash - fCash;
        // A free slot (expiry 0) starts now; an occupied one starts when the current term ends.
        // E.g. start 10000 with input 2 gives end 10000 + 2 × 3600 = 17200.
        uint iStartTime = curShownFlame.curExpireTime == 0 ? GlobalTools.GetServerTime() : curShownFlame.curExpireTime;
        uint iEndTime = iStartTime + uint.Parse(inputFieldHour.text) * 3600;
        panelFlameBuySuccess.GetComponent<UIFlameBuySuccess>().RefreshPanel(iPos, fRestCash, iStartTime, iEndTime);
        this.gameObject.SetActive(false);
        // The success panel receives the stored cash minus fCash, and fCash itself then becomes
        // the stored cash value.
        GlobalData.nameCard.cash = fCash;
    }

    // 购买小红人失败
    public void OnBuyFlameFailed(byte res)
    {
        if (res == 0)
        {
            GameObject goMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject goItem = Instantiate(goMdlDlg1, this.transform);
            // res 0 opens this modal dialog; res 1 shows a short tip; any other value shows
            // nothing.
            goItem.GetComponent<MdlDlg1Ctl>().Show("已售罄", "下次要快点抢哦~", "下次再来", DlgDef.DLG25, true);
        }
        else if (res == 1)
        {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goTipsItem = Instantiate(goErrorTips, this.transform);
            goTipsItem.GetComponent<ErrorTipsCtl>().Show("没有足够的现金哦~", 0.125f, 1f, 0.25f);
        }
    }

    #endregion

    #region 小函数

    public void RefreshPanel(FLAME_ITEM_LIST listFlame)
    {
        // Takes the first slot in rank order that is free (iSeq 0) or whose holder has at most an
        // hour left with nobody queued (iSeq 1); if none qualifies, the fields keep their earlier
        // values.
        for (int i = 0; i < listFlame.Count; i++)
        {
            FLAME_ITEM tmpFlame = listFlame[i];
            if (tmpFlame.curNickname == string.Empty && tmpFlame.curDBID == 0ul && tmpFlame.curExpireTime == 0)
            {
                txtPos.text = (i + 1).ToString();
                // Positions 1 to 4 get one colour, 5 and above another; position 10, the only
                // two-digit one, moves the tip anchor further right.
                if (i + 1 > 4)
                {
                    txtPos.color = new Color(1, 0.584f, 0, 1);
                }
                else
                {
                    txtPos.color = new Color(1, 0, 0.153f, 1);
                }
                if (i + 1 == 10)
                {
                    transTipsPos.GetComponent<RectTransform>().anchoredPosition = new Vector2(360, transTipsPos.GetComponent<RectTransform>().anchoredPosition.y);
                }
                else
                {
                    transTipsPos.GetComponent<RectTransform>().anchoredPosition = new Vector2(303.64f, transTipsPos.GetComponent<RectTransform>().anchoredPosition.y);
                }
                txtExpireTime.text = "已到期";
                // These placeholder texts are overwritten by RefreshPrice on its next tick.
                txtPrice.text = "30 现金/小时";
                txtTotalFee.text = "--";
                curShownFlame = tmpFlame;
                iPos = (byte)i;
                iSeq = 0;
                break;
            }
            else if (tmpFlame.nextNickname == string.Empty && tmpFlame.nextDBID == 0ul && tmpFlame.nextExpireTime == 0 && (int)(tmpFlame.curExpireTime - GlobalTools.GetServerTime()) <= 3600)
            {
                txtPos.text = (i + 1).ToString();
                if (i + 1 > 4)
                {
                    txtPos.color = new Color(1, 0.584f, 0, 1);
                }
                else
                {
                    txtPos.color = new Color(1, 0, 0.153f, 1);
                }
                if (i + 1 == 10)
                {
                    transTipsPos.GetComponent<RectTransform>().anchoredPosition = new Vector2(360, transTipsPos.GetComponent<RectTransform>().anchoredPosition.y);
                }
                else
                {
                    transTipsPos.GetComponent<RectTransform>().anchoredPosition = new Vector2(303.64f, transTipsPos.GetComponent<RectTransform>().anchoredPosition.y);
                }
                txtExpireTime.text = GlobalTools.ConvertStringToDateTime(tmpFlame.curExpireTime.ToString());
                txtPrice.text = "30 现金/小时";
                txtTotalFee.text = "--";
                curShownFlame = tmpFlame;
                iPos = (byte)i;
                iSeq = 1;
                break;
            }
        }
    }

    void PreparePanel()
    {
        // First call runs immediately, then every 0.5 s until CancelInvoke in ResetPanel.
        InvokeRepeating("RefreshPrice", 0, 0.5f);
    }

    void ResetPanel()
    {
        CancelInvoke();
    }

    // 刷新支付现金
    void RefreshPrice()
    {
        float fPrice = 0f;
        // The rate is 30 per hour left on the current term, e.g. 1800 s left gives 1800 × 30 /
        // 3600 = 15.00, and a free or expired slot costs 0; the total is rate times entered hours,
        // e.g. 15.00 × 2 = 30.00, or -- when the input is not an int.
        if (curShownFlame.curExpireTime > GlobalTools.GetServerTime())
        {
            fPrice = (curShownFlame.curExpireTime - GlobalTools.GetServerTime()) * 30f / 3600;
        }
        else
        {
            fPrice = 0f;
        }

        txtPrice.text = fPrice.ToString("0.00") + " 现金/小时";
        int iHour;
        if (!int.TryParse(inputFieldHour.text, out iHour))
        {
            txtTotalFee.text = "--";
        }
        else
        {
            txtTotalFee.text = (fPrice * iHour).ToString("0.00");
        }

        // Switches the expiry text once server time reaches curExpireTime while the panel stays
        // open.
        if (curShownFlame.curExpireTime <= GlobalTools.GetServerTime())
        {
            txtExpireTime.text = "已到期";
        }
    }
    #endregion
}
