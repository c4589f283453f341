/*
 * Runs the ranking panel of ten top slots. Each time it is enabled it asks the server, through
 * KBEngine events, for the slot list; the OnReqFlameList reply fills the ten rank buttons and
 * decides whether the buy button shows. The search box and the rank buttons both start lookups
 * whose replies open the home page panel, and the shared flag bClickSearchBtn tells the failure
 * reply which of the two started the lookup. The buy button hands the stored list to the purchase
 * panel before activating it, so that panel's OnEnable already works from the chosen slot.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Event = KBEngine.Event;

public class UIFlame : MonoBehaviour
{
    public GameObject panelHomePage;                    // 首页
    public GameObject panelFlameBuy;                    // 购买小红人
    public Button btnBack;                              // 返回按钮
    public InputField inputFieldSearch;                 // 搜索输入框
    public Button btnSearch;                            // 搜索按钮
    public GameObject goNoneResult;                     // 搜索无结果
    public Button btnBuy;                               // 购买按钮
    public Button btnNo1;                               // 排名第一的红人
    public Button btnNo2;                               // 排名第二的红人
    public Button btnNo3;                               // 排名第三的红人
    public Button btnNo4;                               // 排名第四的红人
    public Button btnNo5;                               // 排名第五的红人
    public Button btnNo6;                               // 排名第六的红人
    public Button btnNo7;                               // 排名第七的红人
    public Button btnNo8;                               // 排名第八的红人
    public Button btnNo9;                               // 排名第九的红人
    public Button btnNo10;                              // 排名第10的红人

    /// <summary>
    /// Replaced wholesale by each list reply; until the first reply arrives it is empty, so the
    /// Count checks make the rank buttons do nothing.
    /// </summary>
    private FLAME_ITEM_LIST oFlameList = new FLAME_ITEM_LIST();         // 从服务器下来的红人列表
    /// <summary>
    /// Set by every click that starts a lookup and read only in OnSearchSomeOneFailed, so a reply
    /// is judged by whichever button was pressed last.
    /// </summary>
    private bool bClickSearchBtn = true;                // True-搜索按钮触发的搜索, False-红人按钮触发的搜索

    /// <summary>
    /// 脚本对象被启用（OnEnable应每次启用时触发，与Awake有区别）
    /// </summary>
    void OnEnable()
    {
        // Listeners are added here and removed in OnDisable as pairs; UnityEvent keeps duplicates,
        // so adding without removing would make a click fire once more for every time the panel
        // had been enabled.
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnSearch.onClick.AddListener(OnClickSearchBtn);
        btnBuy.onClick.AddListener(OnClickBuyBtn);
        btnNo1.onClick.AddListener(OnClickNo1Btn);
        btnNo2.onClick.AddListener(OnClickNo2Btn);
        btnNo3.onClick.AddListener(OnClickNo3Btn);
        btnNo4.onClick.AddListener(OnClickNo4Btn);
        btnNo5.onClick.AddListener(OnClickNo5Btn);
        btnNo6.onClick.AddListener(OnClickNo6Btn);
        btnNo7.onClick.AddListener(OnClickNo7Btn);
        btnNo8.onClick.AddListener(OnClickNo8Btn);
        btnNo9.onClick.AddListener(OnClickNo9Btn);
        btnNo10.onClick.AddListener(OnClickNo10Btn);

        // KBEngine calls these methods by name when the matching out-events fire; the single
        // deregisterOut call in OnDisable drops all three at once.
        Event.registerOut("OnSearchSomeOneSuccess", this, "OnSearchSomeOneSuccess");
        Event.registerOut("OnSearchSomeOneFailed", this, "OnSearchSomeOneFailed");
        Event.registerOut("OnReqFlameList", this, "OnReqFlameList");

        // Runs after the reply handlers are registered, so the list reply has a listener whenever
        // it comes back.
        PreparePanel();
    }

    /// <summary>
    /// 脚本对象被禁用时调用
    /// </summary>
    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnSearch.onClick.RemoveListener(OnClickSearchBtn);
        btnBuy.onClick.RemoveListener(OnClickBuyBtn);
        btnNo1.onClick.RemoveListener(OnClickNo1Btn);
        btnNo2.onClick.RemoveListener(OnClickNo2Btn);
        btnNo3.onClick.RemoveListener(OnClickNo3Btn);
        btnNo4.onClick.RemoveListener(OnClickNo4Btn);
        btnNo5.onClick.RemoveListener(OnClickNo5Btn);
        btnNo6.onClick.RemoveListener(OnClickNo6Btn);
        btnNo7.onClick.RemoveListener(OnClickNo7Btn);
        btnNo8.onClick.RemoveListener(OnClickNo8Btn);
        btnNo9.onClick.RemoveListener(OnClickNo9Btn);
        btnNo10.onClick.RemoveListener(OnClickNo10Btn);

        Event.deregisterOut(this);

        ResetPanel();
    }

    // Update is called once per frame
    void Update()
    {
        // 按ESC键返回
        if (this.gameObject.activeSelf == true && Input.GetKeyDown(KeyCode.Escape) == true && panelFlameBuy.activeSelf == false && panelHomePage.activeSelf == false)
        {
            // The extra checks keep one Escape press from also closing this panel while the
            // purchase or home page panel is open above it.
            OnClickBackBtn();
        }
    }

    #region 按钮响应函数

    // 返回按钮
    void OnClickBackBtn()
    {
        // Deactivating triggers OnDisable, which unhooks the buttons and events.
        this.gameObject.SetActive(false);
    }

    // 搜索按钮
    void OnClickSearchBtn()
    {
        int iSearchID;
        bClickSearchBtn = true;
        // Inputs shorter than seven characters get a tip and send no request; longer input is
        // checked below.
        if (inputFieldSearch.text.Length < 7)
        {
            // ID长度等于7
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goTipsItem = Instantiate(goErrorTips, this.transform);
            goTipsItem.GetComponent<ErrorTipsCtl>().Show("请输入有效的ID哦~", 0.125f, 1f, 0.25f);
        }
        else if (!int.TryParse(inputFieldSearch.text, out iSearchID) || GlobalTools.IsLegalID(iSearchID) == false)
        {
            // Text that does not parse as an int (non-digits, or too large, such as eleven digits)
            // or fails GlobalTools.IsLegalID shows the no-result marker locally and sends nothing.
            goNoneResult.SetActive(true);
        }
        else
        {
            goNoneResult.SetActive(false);
            // The raw text, not the parsed number, is sent; the reply arrives in
            // OnSearchSomeOneSuccess or OnSearchSomeOneFailed.
            Event.fireIn("SearchSomeOneByUserID", inputFieldSearch.text);
        }
    }

    // 小红人购买按钮
    void OnClickBuyBtn()
    {
        // RefreshPanel must run before SetActive so the purchase panel's price timer, started in
        // its OnEnable, works from the slot chosen here.
        panelFlameBuy.GetComponent<UIFlameBuy>().RefreshPanel(oFlameList);
        panelFlameBuy.SetActive(true);
    }

    // 排名第一的红人按钮
    void OnClickNo1Btn()
    {
        // Rank button N reads index N-1 and acts only when the list has that many entries and the
        // slot has a holder (curDBID above zero); with a 3-entry list, buttons 4 to 10 do nothing.
        bClickSearchBtn = false;
        if (oFlameList.Count > 0 && oFlameList[0].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[0].curDBID);
            // The home page opens at once, before the lookup reply; a failed lookup later closes
            // it again through ShowResetMyDataEffect.
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    // 排名第二的红人按钮
    void OnClickNo2Btn()
    {
        bClickSearchBtn = false;
        if (oFlameList.Count > 1 && oFlameList[1].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[1].curDBID);
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    // 排名第三的红人按钮
    void OnClickNo3Btn()
    {
        bClickSearchBtn = false;
        if (oFlameList.Count > 2 && oFlameList[2].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[2].curDBID);
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    // 排名第四的红人按钮
    void OnClickNo4Btn()
    {
        bClickSearchBtn = false;
        if (oFlameList.Count > 3 && oFlameList[3].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[3].curDBID);
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    // 排名第五的红人按钮
    void OnClickNo5Btn()
    {
        bClickSearchBtn = false;
        if (oFlameList.Count > 4 && oFlameList[4].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[4].curDBID);
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    // 排名第六的红人按钮
    void OnClickNo6Btn()
    {
        bClickSearchBtn = false;
        if (oFlameList.Count > 5 && oFlameList[5].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[5].curDBID);
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    // 排名第七的红人按钮
    void OnClickNo7Btn()
    {
        bClickSearchBtn = false;
        if (oFlameList.Count > 6 && oFlameList[6].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[6].curDBID);
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    // 排名第八的红人按钮
    void OnClickNo8Btn()
    {
        bClickSearchBtn = false;
        if (oFlameList.Count > 7 && oFlameList[7].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[7].curDBID);
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    // 排名第九的红人按钮
    void OnClickNo9Btn()
    {
        bClickSearchBtn = false;
        if (oFlameList.Count > 8 && oFlameList[8].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[8].curDBID);
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    // 排名第10的红人按钮
    void OnClickNo10Btn()
    {
        bClickSearchBtn = false;
        if (oFlameList.Count > 9 && oFlameList[9].curDBID > 0)
        {
            Event.fireIn("SearchSomeOneByDBID", oFlameList[9].curDBID);
            panelHomePage.SetActive(true);
            panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        }
    }

    #endregion

    #region OUT回调函数
    // 搜索到指定的ID
    public void OnSearchSomeOneSuccess(NAME_CARD nameCard, STEP_ITEM_LIST lFootstep, ALBUM_ITEM_LIST lAlbum, SPRITE_COMMENT_LIST lComment)
    {
        // Reached for both search-button and rank-button lookups; the reply data fills the home
        // page after it is active.
        panelHomePage.SetActive(true);
        panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(5);
        panelHomePage.GetComponent<UIHomePage>().RefreshPanel(nameCard, lFootstep, lAlbum, lComment);
    }

    // 没有搜索到指定的ID
    public void OnSearchSomeOneFailed()
    {
        // A search-button miss only shows the no-result marker, while a rank-button miss, whose
        // home page is already open, waits half a second and then closes it with an account-reset
        // tip.
        if (bClickSearchBtn == true)
        {
            goNoneResult.SetActive(true);
        }
        else
        {
            Invoke("ShowResetMyDataEffect", 0.5f);
        }
    }

    // 请求红人列表的回调
    public void OnReqFlameList(FLAME_ITEM_LIST listFlame)
    {
        // The ten label assignments read indexes 0 to 9 directly, so the reply is expected to
        // carry at least ten entries.
        oFlameList = listFlame;
        btnNo1.GetComponentInChildren<Text>().text = listFlame[0].curNickname;
        btnNo2.GetComponentInChildren<Text>().text = listFlame[1].curNickname;
        btnNo3.GetComponentInChildren<Text>().text = listFlame[2].curNickname;
        btnNo4.GetComponentInChildren<Text>().text = listFlame[3].curNickname;
        btnNo5.GetComponentInChildren<Text>().text = listFlame[4].curNickname;
        btnNo6.GetComponentInChildren<Text>().text = listFlame[5].curNickname;
        btnNo7.GetComponentInChildren<Text>().text = listFlame[6].curNickname;
        btnNo8.GetComponentInChildren<Text>().text = listFlame[7].curNickname;
        btnNo9.GetComponentInChildren<Text>().text = listFlame[8].curNickname;
        btnNo10.GetComponentInChildren<Text>().text = listFlame[9].curNickname;

        // Hidden first, then shown only if GlobalData.nameCard.bSprite is 1 and some slot
        // qualifies; the loop stops at the first qualifying slot.
        btnBuy.gameObject.SetActive(false);
        if (GlobalData.nameCard.bSprite == 1)
        {
            foreach (var item in listFlame)
            {
                // A slot with no current nickname, holder ID or expiry counts as free.
                if (item.curNickname == string.Empty && item.curDBID == 0ul && item.curExpireTime == 0)
                {
                    // 此位小红人处于空闲状态
                    btnBuy.gameObject.SetActive(true);
                    break;
                }
                else if (item.nextNickname == string.Empty && item.nextDBID == 0ul && item.nextExpireTime == 0 && (int)(item.curExpireTime - GlobalTools.GetServerTime()) <= 3600)
                {
                    // 此位小红人的当前用户剩余时间小于一小时且没有下一任
                    btnBuy.gameObject.SetActive(true);
                    // The else-if above also qualifies a slot with no next holder whose current
                    // term ends within 3600 seconds; the uint subtraction wraps for a past expiry,
                    // e.g. expiry 1000 at server time 1600 gives 4294966696, which the int cast
                    // turns into -600, so an expired slot qualifies too.
                    break;
                }
            }
        }
    }
    #endregion

    #region 小函数

    void PreparePanel()
    {
        // Fires the list request on every enable so the ranks are fresh each time the panel opens;
        // the buy button stays hidden until OnReqFlameList decides.
        Event.fireIn("ReqFlameList");
        goNoneResult.SetActive(false);
        btnBuy.gameObject.SetActive(false);
    }

    void ResetPanel()
    {

    }

    void ShowResetMyDataEffect()
    {
        // Called half a second after a failed rank-button lookup: closes the home page that the
        // rank button opened and shows the account-reset tip on this panel.
        panelHomePage.SetActive(false);
        GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject goTipsItem = Instantiate(goErrorTips, this.transform);
        goTipsItem.GetComponent<ErrorTipsCtl>().Show("帐号已重置", 0.125f, 1f, 0.25f);
    }
    #endregion
}
