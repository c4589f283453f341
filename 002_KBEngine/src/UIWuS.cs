/*
 * Runs the player's own profile page. On enable it fills every field from GlobalData.nameCard and
 * then acts as a hub: some buttons open sub-panels, others fire KBEngine requests. Server replies
 * come back through the registered handlers, which write changed values back into
 * GlobalData.nameCard and refresh the matching text, so that shared object is both the source and
 * the store of what is shown. Dialog number DLG24 is the only dialog result handled here; its
 * right button opens cash-in. The lazily created illegal panel is destroyed on disable. Its button
 * is shown only when GlobalTools.IsBoss() is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.IO;

public class UIWuS : MonoBehaviour
{
    public GameObject panelPopUpDlg;
    public Button btnSignIn;
    public GameObject panelSetServerFee;
    public GameObject panelFirstCharge;
    public GameObject panelCashAndCoin;
    public GameObject panelAlbum;
    public GameObject panelInviteForCash;
    public GameObject panelLevelAndReturnRegFee;
    public GameObject panelSetting;
    public GameObject panelCashIn;
    public GameObject panelHomePage;
    public RawImage imgAvatar;
    public Text txtNickname;
    public GameObject prefabSexAndGirl;
    public Text txtID;
    public Text txtArea;
    public Text txtSign;
    public Text txtCash;
    public Text txtCoin;
    public Button btnAcceptOrder;
    public Button btnSetServerFee;
    public Button btnFirstCharge;
    public Text txtFeePreview;
    public Button btnCashAndCoin;
    public Button btnAlbum;
    public Button btnInviteForCash;
    public Button btnLevelAndReturnRegFee;
    public Button btnSetting;
    public Button btnViewHomePage;
    public Button btnOpenHomePage;
    public Button BTN_ILLEGAL;
    public GameObject PREFAB_ILLEGAL;
    /// <summary>
    /// Created on first click under this page's parent, so it outlives hiding the page until
    /// ResetPanel destroys it.
    /// </summary>
    private GameObject PANEL_ILLEGAL = null;

    void OnEnable()
    {
        btnSignIn.onClick.AddListener(OnClickSignInBtn);
        btnAcceptOrder.onClick.AddListener(OnClickAcceptOrderBtn);
        btnSetServerFee.onClick.AddListener(OnClickSetServerFeeBtn);
        btnFirstCharge.onClick.AddListener(OnClickFirstChargeBtn);
        btnCashAndCoin.onClick.AddListener(OnClickCashAndCoinBtn);
        btnAlbum.onClick.AddListener(OnClickAlbumBtn);
        btnInviteForCash.onClick.AddListener(OnClickInviteForCashBtn);
        btnLevelAndReturnRegFee.onClick.AddListener(OnClickLevelAndReturnRegFeeBtn);
        btnSetting.onClick.AddListener(OnClickSettingBtn);
        btnViewHomePage.onClick.AddListener(OnClickViewHomePageBtn);
        // Both home-page buttons share one handler.
        btnOpenHomePage.onClick.AddListener(OnClickViewHomePageBtn);
        BTN_ILLEGAL.onClick.AddListener(ON_CLICK_ILLEGAL_BTN);
        KBEngine.Event.registerOut("OnSwitchSpriteState", this, "OnSwitchSpriteState");
        KBEngine.Event.registerOut("OnSetServeFee", this, "OnSetServeFee");
        KBEngine.Event.registerOut("OnCashChange", this, "OnCashChange");
        KBEngine.Event.registerOut("OnCoinChange", this, "OnCoinChange");
        KBEngine.Event.registerOut("OnSearchSomeOneSuccess", this, "OnSearchSomeOneSuccess");
        KBEngine.Event.registerOut("OnReqAlbum", this, "OnReqAlbum");
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
        PreparePanel();
    }

    void OnDisable()
    {
        btnSignIn.onClick.RemoveListener(OnClickSignInBtn);
        btnAcceptOrder.onClick.RemoveListener(OnClickAcceptOrderBtn);
        btnSetServerFee.onClick.RemoveListener(OnClickSetServerFeeBtn);
        btnFirstCharge.onClick.RemoveListener(OnClickFirstChargeBtn);
        btnCashAndCoin.onClick.RemoveListener(OnClickCashAndCoinBtn);
        btnAlbum.onClick.RemoveListener(OnClickAlbumBtn);
        btnInviteForCash.onClick.RemoveListener(OnClickInviteForCashBtn);
        btnLevelAndReturnRegFee.onClick.RemoveListener(OnClickLevelAndReturnRegFeeBtn);
        btnSetting.onClick.RemoveListener(OnClickSettingBtn);
        btnViewHomePage.onClick.RemoveListener(OnClickViewHomePageBtn);
        btnOpenHomePage.onClick.RemoveListener(OnClickViewHomePageBtn);
        BTN_ILLEGAL.onClick.RemoveListener(ON_CLICK_ILLEGAL_BTN);
        KBEngine.Event.deregisterOut(this);
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
        ResetPanel();
    }

    void OnClickSignInBtn()
    {
        // Already signing in today only shows a tip. Otherwise the sign-in popup opens and the
        // button is disabled; RefreshSignInBtn turns it back on at the next UpdateNameCard.
        if (HadSignInToday()) {
            GameObject tips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject go = Instantiate(tips, transform);
            go.GetComponent<ErrorTipsCtl>().Show("明天再来叭~");
        } else {
            panelPopUpDlg.SetActive(true);
            panelPopUpDlg.GetComponent<UIPopUpDlg>().PopUpSignInEffectDlg();
            btnSignIn.enabled = false;
        }
    }

    void OnClickAcceptOrderBtn()
    {
        // The -0.01 margin lets small float error pass: a cash of -0.005 may accept orders, while
        // -0.02 brings up the DLG24 debt dialog.
        if (GlobalData.nameCard.cash < -0.01f) {
            GameObject dlg = (Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject);
            GameObject pDlg = Instantiate(dlg, transform);
            pDlg.GetComponent<MdlDlg2Ctl>().Show("提示", "补齐现金欠款后才可以接单的哦~", "取消", "去补齐", DlgDef.DLG24, true);
        } else {
            btnAcceptOrder.enabled = false;
            // Requests 1 when spriteState is 0 and 0 for any other state, including 2. The button
            // stays disabled until OnSwitchSpriteState answers.
            KBEngine.Event.fireIn("SwitchSpriteState", (byte)(GlobalData.nameCard.spriteState == 0 ? 1 : 0));
        }
    }

    void OnClickSetServerFeeBtn()
    {
        panelSetServerFee.SetActive(true);
    }

    void OnClickFirstChargeBtn()
    {
        panelFirstCharge.SetActive(true);
    }

    void OnClickCashAndCoinBtn()
    {
        panelCashAndCoin.SetActive(true);
    }

    void OnClickAlbumBtn()
    {
        KBEngine.Event.fireIn("ReqAlbum");
    }

    void OnClickInviteForCashBtn()
    {
        panelInviteForCash.SetActive(true);
    }

    void OnClickLevelAndReturnRegFeeBtn()
    {
        panelLevelAndReturnRegFee.SetActive(true);
    }

    void OnClickSettingBtn()
    {
        panelSetting.SetActive(true);
    }

    void OnClickViewHomePageBtn()
    {
        // The panel opens at once, before the search reply arrives; OnSearchSomeOneSuccess fills
        // its content later.
        KBEngine.Event.fireIn("SearchSomeOneByDBID", GlobalData.nameCard.dbID);
        panelHomePage.SetActive(true);
        panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(GlobalData.nameCard.spriteLevel);
    }

    void ON_CLICK_ILLEGAL_BTN()
    {
        if (PANEL_ILLEGAL) {
            PANEL_ILLEGAL.SetActive(true);
        } else {
            PANEL_ILLEGAL = GameObject.Instantiate(PREFAB_ILLEGAL, transform.parent);
        }
    }

    void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG24) {
            panelCashIn.SetActive(true);
        }
    }

    /// <summary>
    /// When the state is 2 and the reply closes the switch, the state and icon stay unchanged and
    /// only a tip is shown. Every other reply is stored and drives the switch sprite.
    /// </summary>
    public void OnSwitchSpriteState(byte bOpen)
    {
        btnAcceptOrder.enabled = true;
        if (GlobalData.nameCard.spriteState == 2 && bOpen == 0) {
            GameObject tips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject go = Instantiate(tips, transform);
            go.GetComponent<ErrorTipsCtl>().Show("请等候客户评价");
        } else {
            GlobalData.nameCard.spriteState = bOpen;
            btnAcceptOrder.image.sprite = Resources.Load<Sprite>(bOpen == 1 ? "Btns/SwitchOn" : "Btns/SwitchOff");
        }
    }

    /// <summary>
    /// Stores all four fees before rebuilding the preview, because GenServerFeePreviewText reads
    /// them from GlobalData.nameCard.
    /// </summary>
    public void OnSetServeFee(float fText, float fVoice, float fRTVoice, float fRTVideo)
    {
        GlobalData.nameCard.feeText = fText;
        GlobalData.nameCard.feeVoice = fVoice;
        GlobalData.nameCard.feeRTVoice = fRTVoice;
        GlobalData.nameCard.feeRTVideo = fRTVideo;
        txtFeePreview.text = GenServerFeePreviewText();
        GameObject tips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject go = Instantiate(tips, transform);
        go.GetComponent<ErrorTipsCtl>().Show("设置成功~");
    }

    public void OnCashChange(float fCash)
    {
        txtCash.text = "现金  " + fCash.ToString("0.00");
    }

    public void OnCoinChange(float coin)
    {
        txtCoin.text = "与灵币  " + coin.ToString("0.00");
    }

    public void OnSearchSomeOneSuccess(KBEngine.NAME_CARD nameCard, KBEngine.STEP_ITEM_LIST lFootstep, KBEngine.ALBUM_ITEM_LIST lAlbum, KBEngine.SPRITE_COMMENT_LIST lComment)
    {
        panelHomePage.GetComponent<UIHomePage>().RefreshPanel(nameCard, lFootstep, lAlbum, lComment);
    }

    public void OnReqAlbum(KBEngine.ALBUM_ITEM_LIST lAlbum)
    {
        // Points GlobalData.spriteData at the player's own IDs before the album panel receives the
        // list.
        GlobalData.spriteData.userID = GlobalData.nameCard.userID;
        GlobalData.spriteData.dbID = GlobalData.nameCard.dbID;
        panelAlbum.SetActive(true);
        panelAlbum.GetComponent<UIAlbum>().SetData(lAlbum);
    }

    void PreparePanel()
    {
        UpdateNameCard();
        if(GlobalTools.IsBoss()) {
            BTN_ILLEGAL.gameObject.SetActive(true);
        } else {
            BTN_ILLEGAL.gameObject.SetActive(false);
        }
    }

    void ResetPanel()
    {
        if (PANEL_ILLEGAL) {
            Destroy(PANEL_ILLEGAL);
            PANEL_ILLEGAL = null;
        }
    }

    public void UpdateNameCard()
    {
        KBEngine.NAME_CARD nameCard = GlobalData.nameCard;
        // A locally saved avatar file is preferred; the URL in the name card is used only when
        // that file is absent.
        if (!File.Exists(GlobalTools.GetMyAvatarFilePath())) {
            StartCoroutine(GlobalTools.LoadImgByUrl(nameCard.avatar, imgAvatar));
        } else {
            StartCoroutine(GlobalTools.LoadImgByFilePath(GlobalTools.GetMyAvatarFilePath(), imgAvatar));
        }
        txtNickname.text = nameCard.nickname;
        prefabSexAndGirl.GetComponent<SexAndAgeCtl>().InitData(nameCard.sex, GlobalTools.GetAgeByBirthDate(nameCard.birthday).ToString());
        txtID.text = "ID:" + nameCard.userID;
        txtArea.text = nameCard.area;
        txtSign.text = nameCard.sign;
        txtCoin.text = "与灵币  " + nameCard.coin.ToString("0.00");
        txtCash.text = "现金  " + nameCard.cash.ToString("0.00");
        // Only a spriteState of 1 shows the switch as on; states 0 and 2 both show it as off.
        btnAcceptOrder.image.sprite = Resources.Load<Sprite>(GlobalData.nameCard.spriteState == 1 ? "Btns/SwitchOn" : "Btns/SwitchOff");
        txtFeePreview.text = GenServerFeePreviewText();
        RefreshSignInBtn();
    }

    //刷新顾问费预览
    string GenServerFeePreviewText()
    {
        // Lists one fee per level step, joined with "、". For example, with spriteLevel 3 and fees
        // 5, 8, 12, 20 the text is "5、8、12": text is always included, voice from level 2,
        // real-time voice from level 3, video from level 4.
        string text = GlobalData.nameCard.feeText.ToString();
        if (GlobalData.nameCard.spriteLevel > 1) {
            text += "、" + GlobalData.nameCard.feeVoice.ToString();
        }
        if (GlobalData.nameCard.spriteLevel > 2) {
            text += "、" + GlobalData.nameCard.feeRTVoice.ToString();
        }
        if (GlobalData.nameCard.spriteLevel > 3) {
            text += "、" + GlobalData.nameCard.feeRTVideo.ToString();
        }
        return text;
    }

    //刷新签到按钮状态
    void RefreshSignInBtn()
    {
        // Re-enables the button that OnClickSignInBtn disabled. If the player has signed in, the
        // button stays clickable but is shown grey.
        btnSignIn.enabled = true;
        if (HadSignInToday()) {
            btnSignIn.GetComponentInChildren<Text>().text = "已签";
            btnSignIn.GetComponent<Image>().color = new Color(200/255f, 200 / 255f, 200 / 255f);
        } else {
            btnSignIn.GetComponentInChildren<Text>().text = "签到";
            System.Random rand = new System.Random(GlobalStory.GetRandomSeed());
            // The upper bound of Next is exclusive, so i is 1 to 8 and every value has a matching
            // case below.
            int i = rand.Next(1, 9);//生成随机数
            switch (i) {
                case 1:
                    btnSignIn.GetComponent<Image>().color = new Color(243 / 255f, 118 / 255f, 217 / 255f);
                    break;
                case 2:
                    btnSignIn.GetComponent<Image>().color = new Color(243 / 255f, 159 / 255f, 118 / 255f);
                    break;
                case 3:
                    btnSignIn.GetComponent<Image>().color = new Color(243 / 255f, 234 / 255f, 118 / 255f);
                    break;
                case 4:
                    btnSignIn.GetComponent<Image>().color = new Color(118 / 255f, 243 / 255f, 128 / 255f);
                    break;
                case 5:
                    btnSignIn.GetComponent<Image>().color = new Color(118 / 255f, 218 / 255f, 243 / 255f);
                    break;
                case 6:
                    btnSignIn.GetComponent<Image>().color = new Color(118 / 255f, 181 / 255f, 243 / 255f);
                    break;
                case 7:
                    btnSignIn.GetComponent<Image>().color = new Color(186 / 255f, 118 / 255f, 243 / 255f);
                    break;
                case 8:
                    btnSignIn.GetComponent<Image>().color = new Color(255 / 255f, 74/ 255f, 74/ 255f);
                    break;
            }
        }
    }

    bool HadSignInToday()
    {
        // Converts both timestamps and compares their first ten characters, so the player has
        // signed in today when those two prefixes are equal.
        string timeNow = GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString()).Substring(0, 10);
        string timeLastSignIn = GlobalTools.ConvertStringToDateTime(GlobalData.nameCard.timeLastSignIn.ToString()).Substring(0, 10);
        return timeNow == timeLastSignIn;
    }
}
