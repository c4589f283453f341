/*
 * Shows the user's own profile page from GlobalData.nameCard, with a daily sign-in button and
 * entry buttons that open other panels or load scene 2. On enable it hooks button listeners and
 * KBEngine's OnCashChange and OnCoinChange. It then fills the name card and may show a one-time
 * guide, and OnDisable removes the hooks. Three paths share the sign-in button's enabled flag.
 * RefreshSignInBtn enables it, the guide disables it until its last step, and a successful sign-in
 * click disables it.
 */
using KBEngine;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIWuC : MonoBehaviour 
{
    public GameObject panelPopUpDlg;
    public Button btnSignIn;
    public RawImage imgAvatar;
    public Button btnModNameCard;
    public Text txtNickname;
    public GameObject prefabSexAndGirl;
    public Text txtID;
    public Text txtArea;
    public Text txtSign;
    public Text txtCash;
    public Text txtCoin;
    public Button btnFirstCharge;
    public Button btnCashAndCoin;
    public Button btnApplyForSprite;
    public Button btnInviteForCash;
    public Button btnTalkToPelveVex;
    public Button btnSetting;

    public GameObject panelModifyNamecard;
    public GameObject panelFirstCharge;
    public GameObject panelCashAndCoin;
    public GameObject panelInviteForCash;
    public GameObject panelTalkToPelveVex;
    public GameObject panelSetting;

    /// <summary>
    /// Root of the guide overlay. OnClickGuideNextStepBtn looks up its children RawImg_Line1,
    /// RawImg_Line2 and RawImg_Bg2 by name.
    /// </summary>
    public Transform transGuide;
    public Button btnGuideNextStep;

    #region Unity lifecycle
    private void OnEnable()
    {
        btnSignIn.onClick.AddListener(OnClickSignInBtn);
        btnModNameCard.onClick.AddListener(OnClickModNameCardBtn);
        btnFirstCharge.onClick.AddListener(OnClickFirstChargeBtn);
        btnCashAndCoin.onClick.AddListener(OnClickCashAndCoinBtn);
        btnApplyForSprite.onClick.AddListener(OnClickApplyForSpriteBtn);
        btnInviteForCash.onClick.AddListener(OnClickInviteForCashBtn);
        btnTalkToPelveVex.onClick.AddListener(OnClickTalkToPelveVexBtn);
        btnSetting.onClick.AddListener(OnClickSettingBtn);
        btnGuideNextStep.onClick.AddListener(OnClickGuideNextStepBtn);

        KBEngine.Event.registerOut("OnCashChange", this, "OnCashChange");
        KBEngine.Event.registerOut("OnCoinChange", this, "OnCoinChange");
        PreparePanel();
    }

    private void OnDisable()
    {
        btnSignIn.onClick.RemoveListener(OnClickSignInBtn);
        btnModNameCard.onClick.RemoveListener(OnClickModNameCardBtn);
        btnFirstCharge.onClick.RemoveListener(OnClickFirstChargeBtn);
        btnCashAndCoin.onClick.RemoveListener(OnClickCashAndCoinBtn);
        btnApplyForSprite.onClick.RemoveListener(OnClickApplyForSpriteBtn);
        btnInviteForCash.onClick.RemoveListener(OnClickInviteForCashBtn);
        btnTalkToPelveVex.onClick.RemoveListener(OnClickTalkToPelveVexBtn);
        btnSetting.onClick.RemoveListener(OnClickSettingBtn);
        btnGuideNextStep.onClick.RemoveListener(OnClickGuideNextStepBtn);

        KBEngine.Event.deregisterOut(this);
        ResetPanel();
    }
    #endregion

    #region Button event handler
    /// <summary>
    /// If the user already signed in today, this only shows a tip. Otherwise it opens the sign-in
    /// effect dialog and disables the button until RefreshSignInBtn runs again.
    /// </summary>
    private void OnClickSignInBtn()
    {
        if (HadSignInToday())
        {
            GameObject objErrTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject errTipsPanel = Instantiate(objErrTips, this.transform);
            errTipsPanel.GetComponent<ErrorTipsCtl>().Show("明天再来叭~", 0.125f, 1.0f, 0.25f);
        }
        else
        {
            panelPopUpDlg.SetActive(true);
            panelPopUpDlg.GetComponent<UIPopUpDlg>().PopUpSignInEffectDlg();
            btnSignIn.enabled = false;
        }
    }

    private void OnClickModNameCardBtn()
    {
        panelModifyNamecard.SetActive(true);
    }

    private void OnClickFirstChargeBtn()
    {
        panelFirstCharge.SetActive(true);
    }

    private void OnClickCashAndCoinBtn()
    {
        panelCashAndCoin.SetActive(true);
    }

    private void OnClickApplyForSpriteBtn()
    {
        // Loads the scene at build index 2, replacing the current one.
        SceneManager.LoadScene(2);
    }

    private void OnClickInviteForCashBtn()
    {
        panelInviteForCash.SetActive(true);
    }

    private void OnClickTalkToPelveVexBtn()
    {
        panelTalkToPelveVex.SetActive(true);
    }

    private void OnClickSettingBtn()
    {
        panelSetting.SetActive(true);
    }

    /// <summary>
    /// The guide has two steps. While Line1 is visible, a click swaps to Line2, hides Bg2 and moves
    /// the guide last among its siblings so it draws on top. The next click closes the guide and
    /// re-enables sign-in.
    /// </summary>
    private void OnClickGuideNextStepBtn()
    {
        GameObject guideLine = GlobalTools.GetGameObjectInChildren("RawImg_Line1", transGuide);
        if (guideLine.activeSelf)
        {
            guideLine.SetActive(false);

            GameObject nextGuideLine = GlobalTools.GetGameObjectInChildren("RawImg_Line2", transGuide);
            nextGuideLine.SetActive(true);

            GameObject guideBg = GlobalTools.GetGameObjectInChildren("RawImg_Bg2", transGuide);
            guideBg.SetActive(false);

            transGuide.SetAsLastSibling();
        }
        else
        {
            transGuide.gameObject.SetActive(false);
            btnSignIn.enabled = true;
        }
    }
    #endregion

    // Kbengine event hander
    public void OnCashChange(float fCash)
    {
        // Changes only the label, not GlobalData. It shows two decimals, so 12.5 appears as 12.50.
        txtCash.text = "现金  " + fCash.ToString("0.00");
    }

    public void OnCoinChange(float coin)
    {
        txtCoin.text = "与灵币  " + coin.ToString("0.00");
    }

    #region Public functions
    /// <summary>
    /// UpdateNameCard must run before CheckShouldGuideShow. It ends in RefreshSignInBtn, which
    /// enables sign-in, and the guide check may then disable it. In the reverse order, a shown
    /// guide would leave sign-in clickable.
    /// </summary>
    private void PreparePanel()
    {
        UpdateNameCard();
        CheckShouldGuideShow();
    }

    private void ResetPanel()
    {

    }

    // 更新名片信息
    public void UpdateNameCard()
    {
        // Loads the avatar from the local file when it exists, otherwise from the nameCard.avatar
        // URL. Either way it is loaded by a coroutine into imgAvatar.
        NAME_CARD nameCard = GlobalData.nameCard;

        if (!File.Exists(GlobalTools.GetMyAvatarFilePath()))
        {
            StartCoroutine(GlobalTools.LoadImgByUrl(nameCard.avatar, imgAvatar, true));
        }
        else
        {
            StartCoroutine(GlobalTools.LoadImgByFilePath(GlobalTools.GetMyAvatarFilePath(), imgAvatar, false));
        }

        txtNickname.text = nameCard.nickname;
        // GlobalTools derives the age from the birthday, and the age is passed on as text.
        prefabSexAndGirl.GetComponent<SexAndAgeCtl>().InitData(nameCard.sex, GlobalTools.GetAgeByBirthDate(nameCard.birthday).ToString());
        txtID.text = "ID:" + nameCard.userID;
        txtArea.text = nameCard.area;
        txtSign.text = nameCard.sign;
        txtCoin.text = "与灵币  " + nameCard.coin.ToString("0.00");
        txtCash.text = "现金  " + nameCard.cash.ToString("0.00");

        RefreshSignInBtn();
    }
    #endregion

    #region Private functions
    private void CheckShouldGuideShow()
    {
        // The once-only flag is cleared as soon as it is found set, so later enables skip the
        // guide.
        if (GlobalPrefs.IsShowOnceTips((byte)GlobalConst.eDeleayTipsType.WuC))
        {
            GlobalPrefs.DisableShowOnceTips((byte)GlobalConst.eDeleayTipsType.WuC);

            transGuide.gameObject.SetActive(true);
            btnSignIn.enabled = false;
        }
    }

    // 刷新SignInBtn的状态
    private void RefreshSignInBtn()
    {
        // Enabling the button first means every refresh undoes an earlier disable by a sign-in
        // click or by the guide.
        btnSignIn.enabled = true;

        if (HadSignInToday())
        {
            btnSignIn.GetComponentInChildren<Text>().text = "已签";
            Color imgSignInColor = new Color(200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f, 1.0f);
            btnSignIn.GetComponent<Image>().color = imgSignInColor;
        }
        else
        {
            btnSignIn.GetComponentInChildren<Text>().text = "签到";
            // Days without a sign-in get one of eight tints. Next(1, 9) returns 1 to 8, so every
            // value has a case and default is never reached. The tint depends only on the seed
            // from GlobalStory.GetRandomSeed.
            System.Random rdm = new System.Random(GlobalStory.GetRandomSeed());
            int iWish = rdm.Next(1, 9);

            switch (iWish)
            {
                case 1:
                    {
                        Color imgSignInColor = new Color(243.0f / 255.0f, 118.0f / 255.0f, 217.0f / 255.0f, 1.0f);
                        btnSignIn.GetComponent<Image>().color = imgSignInColor;
                    }
                    break;
                case 2:
                    {
                        Color imgSignInColor = new Color(243.0f / 255.0f, 159.0f / 255.0f, 118.0f / 255.0f, 1.0f);
                        btnSignIn.GetComponent<Image>().color = imgSignInColor;
                    }
                    break;
                case 3:
                    {
                        Color imgSignInColor = new Color(243.0f / 255.0f, 234.0f / 255.0f, 118.0f / 255.0f, 1.0f);
                        btnSignIn.GetComponent<Image>().color = imgSignInColor;
                    }
                    break;
                case 4:
                    {
                        Color imgSignInColor = new Color(118.0f / 255.0f, 243.0f / 255.0f, 128.0f / 255.0f, 1.0f);
                        btnSignIn.GetComponent<Image>().color = imgSignInColor;
                    }
                    break;
                case 5:
                    {
                        Color imgSignInColor = new Color(118.0f / 255.0f, 218.0f / 255.0f, 243.0f / 255.0f, 1.0f);
                        btnSignIn.GetComponent<Image>().color = imgSignInColor;
                    }
                    break;
                case 6:
                    {
                        Color imgSignInColor = new Color(118.0f / 255.0f, 181.0f / 255.0f, 243.0f / 255.0f, 1.0f);
                        btnSignIn.GetComponent<Image>().color = imgSignInColor;
                    }
                    break;
                case 7:
                    {
                        Color imgSignInColor = new Color(186.0f / 255.0f, 118.0f / 255.0f, 243.0f / 255.0f, 1.0f);
                        btnSignIn.GetComponent<Image>().color = imgSignInColor;
                    }
                    break;
                case 8:
                    {
                        Color imgSignInColor = new Color(1.0f, 74.0f / 255.0f, 74.0f / 255.0f, 1.0f);
                        btnSignIn.GetComponent<Image>().color = imgSignInColor;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    // 看寄服务器今天是否已经签到过了
    private bool HadSignInToday()
    {
        // 当前服务器时间日期
        string strServerTimeDate = GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString());
        // Both times are converted to strings, and only their first 10 characters are compared.
        // Equal prefixes count as already signed in today. Substring throws if a converted string
        // is shorter than 10 characters.
        string strServerTimeDateOnly = strServerTimeDate.Substring(0, 10);

        // 客户上次签到日期
        string strTimeSignIn = GlobalTools.ConvertStringToDateTime(GlobalData.nameCard.timeLastSignIn.ToString());
        string strTimeSignInDateOnly = strTimeSignIn.Substring(0, 10);

        if (strServerTimeDateOnly == strTimeSignInDateOnly)
		{
            return true;
		}

        return false;
    }
    #endregion
}
