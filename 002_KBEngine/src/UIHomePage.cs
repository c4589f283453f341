/*
 * Drives a user profile page. OnEnable hooks up the buttons and the bottom-dialog event, then
 * starts a simulated loading bar. RefreshPanel fills the texts from a name card, copies key fields
 * into GlobalData.spriteData, shuffles and instantiates the comments, and starts a coroutine that
 * downloads the photo while finishing the bar. The chat buttons hide most of the page and open a
 * mode chooser; ShowPanelElements(true) brings the page back. OnDisable removes the handlers and
 * destroys the generated comment items and the gift panel, so each enable starts from a clean
 * page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHomePage : MonoBehaviour
{
    public GameObject prefabSendGift;
    public GameObject panelChooseChatMode;
    public GameObject panelShowOnce;
    public GameObject panelFootStepList;
    public GameObject panelJin;
    public GameObject panelAlbum;
    public RawImage rawImgPhoto;
    public Text txtNickname;
    public Image imgLevelBg;
    public Text txtLevel;
    public Text txtUserID;
    public GameObject prefabSexAndAge;
    public Text txtCharacter;
    public Text txtArea;
    public Text txtFeeText;
    public Text txtFeeVoice;
    public Text txtFeeRTVoice;
    public Text txtFeeRTVideo;
    public Text txtOrder;
    public Text txtSign;
    public Text txtLastFootStep;
    public Text txtAlbumPreview;
    public Text txtTotalComment;
    public Text txtScore;
    public GameObject prefabCommentItem;
    public Button btnBack;
    public Button btnThreeDot;
    public Button btnViewAllFootStep;
    public Button btnAlbum;
    public Button btnText;
    public Button btnVoice;
    public Button btnRTVoice;
    public Button btnRTVideo;
    public Transform transContent;
    public Transform transBuffer;
    public Transform transBufferLine;
    public Image imgStar1;
    public Image imgStar2;
    public Image imgStar3;
    public Image imgStar4;
    public Image imgStar5;
    /// <summary>
    /// When set, closing the page reopens panelJin once and clears the flag, so later closes behave
    /// normally.
    /// </summary>
    public bool bOpenJinWhileClose;
    /// <summary>
    /// Fraction of the bar already filled by the fake timer when RefreshPanel runs, e.g.
    /// sizeDelta.x of -450 gives (750-450)/750 = 0.4; the download progress then fills only the
    /// remaining 0.6.
    /// </summary>
    float fCurProgBarScale;
    /// <summary>
    /// Created on the first gift choice, reused by later ones and destroyed in ResetPanel.
    /// </summary>
    GameObject panelSendGift;
    /// <summary>
    /// Comment rows created by RefreshPanel; ResetPanel destroys them so a new refresh does not
    /// stack rows on old ones.
    /// </summary>
    List<GameObject> listCommentItem = new List<GameObject>();
    /// <summary>
    /// Kept so ShowPanelElements(true) can restore the level-gated chat buttons.
    /// </summary>
    byte iSpriteLevel = 1;
    KBEngine.STEP_ITEM_LIST listSteps = new KBEngine.STEP_ITEM_LIST();
    KBEngine.ALBUM_ITEM_LIST listAlbum = new KBEngine.ALBUM_ITEM_LIST();
    /// <summary>
    /// Width added to the bar on each fake tick; PreparePanel re-rolls it on every enable.
    /// </summary>
    int iFakeProgBarSpeed = 5;
    /// <summary>
    /// Each AddListener here is matched by a RemoveListener in OnDisable; without that pairing,
    /// repeated enables would fire the handlers several times.
    /// </summary>
    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnThreeDot.onClick.AddListener(OnClickThreeDotBtn);
        btnViewAllFootStep.onClick.AddListener(OnClickViewAllFootStepBtn);
        btnAlbum.onClick.AddListener(OnClickAlbumBtn);
        btnText.onClick.AddListener(OnClickTextBtn);
        btnVoice.onClick.AddListener(OnClickVoiceBtn);
        btnRTVoice.onClick.AddListener(OnClickRTVoiceBtn);
        btnRTVideo.onClick.AddListener(OnClickRTVideoBtn);
        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;

        PreparePanel();
    }
    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnThreeDot.onClick.RemoveListener(OnClickThreeDotBtn);
        btnViewAllFootStep.onClick.RemoveListener(OnClickViewAllFootStepBtn);
        btnAlbum.onClick.RemoveListener(OnClickAlbumBtn);
        btnText.onClick.RemoveListener(OnClickTextBtn);
        btnVoice.onClick.RemoveListener(OnClickVoiceBtn);
        btnRTVoice.onClick.RemoveListener(OnClickRTVoiceBtn);
        btnRTVideo.onClick.RemoveListener(OnClickRTVideoBtn);
        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;

        ResetPanel();
    }
    void Update()
    {
        // Escape closes the page only while no sub-panel is open, so Escape on a sub-panel does
        // not also close this page.
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape)
            && !panelChooseChatMode.activeSelf && !panelFootStepList.activeSelf && !panelShowOnce.activeSelf && !panelAlbum.activeSelf)
        {
            // panelSendGift may not exist yet; Unity's object-to-bool test treats a missing or
            // destroyed object as false.
            if (!panelSendGift || (panelSendGift && !panelSendGift.activeSelf))
            {
                OnClickBackBtn();
            }
        }
    }
    void OnClickBackBtn()
    {
        gameObject.SetActive(false);
        if (bOpenJinWhileClose)
        {
            bOpenJinWhileClose = false;
            panelJin.SetActive(true);
        }
    }
    void OnClickThreeDotBtn()
    {
        // The result comes back through DlgEvents.OnClickBtmDlgBtns with DLG56: idx 1 opens the
        // gift panel and idx 2 shows the report tip.
        GameObject prefabBtmDlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject goBtmDlg = Instantiate(prefabBtmDlg, transform);
        goBtmDlg.GetComponent<BtmDlgCtl>().MoveIn("送Ta礼物", "举报", "取消", new Color(1f, 0f, 39f / 255f), new Color(0f, 0f, 0f), new Color(0f, 122f / 255f, 1f), DlgDef.DLG56, true);
    }
    void OnClickViewAllFootStepBtn()
    {
        // Opens the list only when there are footsteps; otherwise it shows a short tip.
        if (listSteps.Count > 0)
        {
            panelFootStepList.SetActive(true);
            panelFootStepList.GetComponent<UIFootStepList>().SetData(listSteps);
        }
        else
        {
            GameObject prefabError = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goError = Instantiate(prefabError, transform);
            goError.GetComponent<ErrorTipsCtl>().Show("Ta没有留下任何足迹~", 0.125f, 1f, 0.25f);
        }
    }
    void OnClickAlbumBtn()
    {
        // Opens for a non-empty album, or for an empty one when the shown profile's userID (copied
        // in RefreshPanel) equals GlobalData.nameCard.userID; otherwise it shows a no-permission
        // tip.
        if (listAlbum.Count > 0)
        {
            panelAlbum.SetActive(true);
            panelAlbum.GetComponent<UIAlbum>().SetData(listAlbum);
        }
        else if(GlobalData.spriteData.userID == GlobalData.nameCard.userID)
        {
            panelAlbum.SetActive(true);
            panelAlbum.GetComponent<UIAlbum>().SetData(listAlbum);
        }
        else
        {
            GameObject prefabError = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goError = Instantiate(prefabError, transform);
            goError.GetComponent<ErrorTipsCtl>().Show("你没有查看权限哦~", 0.125f, 1f, 0.25f);
        }
    }
    void OnClickTextBtn()
    {
        // Types 1 to 4 tell UIChooseChatMode which chat mode was picked: text, voice, real-time
        // voice, real-time video.
        ShowChooseChatModePanel(1);
    }
    void OnClickVoiceBtn()
    {
        ShowChooseChatModePanel(2);
    }
    void OnClickRTVoiceBtn()
    {
        ShowChooseChatModePanel(3);
    }
    void OnClickRTVideoBtn()
    {
        ShowChooseChatModePanel(4);

        // Video additionally may show a one-time tip, type 2, keyed by the CloseCamera tip type
        // and the user ID.
        if (GlobalPrefs.IsShowOnceTips((byte)GlobalConst.eDeleayTipsType.CloseCamera, GlobalData.nameCard.userID))
        {
            panelShowOnce.SetActive(true);
            panelShowOnce.GetComponent<UIShowOnce>().SetType(2);
        }
    }
    void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        // The event is shared by every bottom dialog, so only DLG56 answers are handled here.
        if (dlgNo == DlgDef.DLG56)
        {
            if (idx == 1)
            {
                if (panelSendGift)
                {
                    panelSendGift.SetActive(true);
                }
                else
                {
                    panelSendGift = Instantiate(prefabSendGift, transform);
                    panelSendGift.GetComponent<UISendGift>().SetPanelType(UISendGift.PanelType.HomePage);
                }
            }
            else if (idx == 2)
            {
                GameObject prefabError = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                GameObject goError = Instantiate(prefabError, transform);
                goError.GetComponent<ErrorTipsCtl>().Show("举报成功，已提交管理员审核！", 0.125f, 1f, 0.25f);
            }
        }
    }

    #region 主函数
    public void RefreshPanel(KBEngine.NAME_CARD nameCard, KBEngine.STEP_ITEM_LIST lFootstep, KBEngine.ALBUM_ITEM_LIST lAlbum, KBEngine.SPRITE_COMMENT_LIST lComment)
    {
        // Stops the fake timer so it no longer widens the bar while LoadAvatarByUrl sizes it from
        // download progress.
        CancelInvoke();

        Vector2 vBufferLineSize = transBufferLine.GetComponent<RectTransform>().sizeDelta;
        fCurProgBarScale = (750f + vBufferLineSize.x) * 1f / 750;

        // These globals describe the profile being shown; the album button and the photo preview
        // compare its userID.
        GlobalData.spriteData.dbID = nameCard.dbID;
        GlobalData.spriteData.userID = nameCard.userID;
        GlobalData.spriteData.avatar = nameCard.avatar;
        GlobalData.spriteData.nickname = nameCard.nickname;
        GlobalData.spriteData.spriteLevel = nameCard.spriteLevel;
        GlobalData.spriteData.feeText = nameCard.feeText;
        GlobalData.spriteData.feeVoice = nameCard.feeVoice;
        GlobalData.spriteData.feeRTVoice = nameCard.feeRTVoice;
        GlobalData.spriteData.feeRTVideo = nameCard.feeRTVideo;

        transBuffer.GetComponentInChildren<Text>().text = "绘制...";
        // Started after fCurProgBarScale is set, because the coroutine reads it on its first
        // frame.
        StartCoroutine(LoadAvatarByUrl(nameCard.homePagePhoto));

        txtNickname.text = nameCard.nickname;
        imgLevelBg.sprite = Resources.Load("SpriteLevel/lv"+ nameCard.spriteLevel.ToString(), typeof(Sprite)) as Sprite;
        txtLevel.text = "LV"+ nameCard.spriteLevel.ToString();
        txtUserID.text = "ID: " + nameCard.userID;
        prefabSexAndAge.GetComponent<SexAndAgeCtl>().InitData(nameCard.sex, GlobalTools.GetAgeByBirthDate(nameCard.birthday).ToString());
        txtCharacter.text = nameCard.character;
        txtArea.text = nameCard.area;
        // Fees are shown at half the stored value per half hour. Each higher mode needs a level
        // above 1, 2 or 3, the same thresholds RefreshFuncBtns uses for the buttons.
        txtFeeText.text = (nameCard.feeText / 2).ToString() + "与灵币/半小时";
        txtFeeVoice.text = nameCard.spriteLevel > 1 ? (nameCard.feeVoice / 2).ToString() + "与灵币/半小时" : "--";
        txtFeeRTVoice.text = nameCard.spriteLevel > 2 ? (nameCard.feeRTVoice / 2).ToString() + "与灵币/半小时" : "--";
        txtFeeRTVideo.text = nameCard.spriteLevel > 3 ? (nameCard.feeRTVideo / 2).ToString() + "与灵币/半小时" : "--";
        txtOrder.text = GenOrderColumnTxt(nameCard.totalServeCount, nameCard.totalOrderCount);
        // An empty sign is replaced by a generated line naming a random sprite kind.
        if (nameCard.sign != string.Empty)
        {
            txtSign.text = nameCard.sign;
        }
        else
        {
            txtSign.text = "传说" + nameCard.nickname + "的前世是一个" + GetRandomSpriteName();
        }
        // The last entry of the footstep list is shown as the latest footstep.
        if (lFootstep.Count >= 1)
        {
            txtLastFootStep.text = lFootstep[lFootstep.Count - 1].content;
        }
        else
        {
            txtLastFootStep.text = "这是一个小心翼翼的精灵，没有留下任何足迹哦~";
        }
        listSteps = lFootstep;

        RefreshPhotoPreview((byte)lAlbum.Count);
        listAlbum = lAlbum;

        // Counts of 100 or more are shown as 99+.
        if (lComment.Count < 100)
        {
            txtTotalComment.text = "对Ta的评价(" + lComment.Count.ToString() + ")";
        }
        else
        {
            txtTotalComment.text = "对Ta的评价(99+)";
        }
        // The number is truncated toward zero, while the stars use the unrounded score.
        txtScore.text = ((int)nameCard.averageScore).ToString();

        RefreshScoreStar(nameCard.averageScore);

        // Random-insertion shuffle: each comment goes to a random index from 0 to the current
        // count, e.g. A lands at 0 and then B lands at 0 or 1.
        System.Random rdCommentSeq = new System.Random(GlobalStory.GetRandomSeed());
        KBEngine.SPRITE_COMMENT_LIST lCommentList = new KBEngine.SPRITE_COMMENT_LIST();
        foreach (KBEngine.SPRITE_COMMENT item in lComment)
        {
            lCommentList.Insert(rdCommentSeq.Next(lCommentList.Count + 1), item);
        }
        // Rows are created from the end of the shuffled list backwards, so the last shuffled item
        // becomes the first child.
        for (int i = lCommentList.Count - 1; i >= 0; i--)
        {
            GameObject goComment = Instantiate(prefabCommentItem, transContent);
            goComment.GetComponent<CommentItemCtl>().InitData(lCommentList[i]);
            listCommentItem.Add(goComment);
        }

        iSpriteLevel = nameCard.spriteLevel;
        RefreshFuncBtns(iSpriteLevel);
    }
    public void RefreshPhotoPreview(byte iPhotoCnt)
    {
        // With no photos, the page shows an upload hint when the shown userID matches
        // GlobalData.nameCard, and a privacy note otherwise.
        if (iPhotoCnt == 0)
        {
            if (GlobalData.spriteData.userID == GlobalData.nameCard.userID)
            {
                txtAlbumPreview.text = "点击上传照片";
            }
            else
            {
                txtAlbumPreview.text = "已设为私密";
            }
        }
        else
        {
            txtAlbumPreview.text = iPhotoCnt.ToString() + "张照片";
        }
    }
    public void RefreshBufferLineColor(byte iLevel)
    {
        // Levels 1 to 7 get their own bar color; any other value falls back to the level 1 green.
        Color cLine = new Color();
        switch (iLevel)
        {
            case 1:
                cLine = new Color(0.023f, 208f / 255, 74f / 255);
                break;
            case 2:
                cLine = new Color(62f / 255, 174f / 255, 1f);
                break;
            case 3:
                cLine = new Color(95f / 255, 0.38f, 1f);
                break;
            case 4:
                cLine = new Color(219f / 255, 77f / 255, 242f / 255);
                break;
            case 5:
                cLine = new Color(1f, 230f / 255, 53f / 255);
                break;
            case 6:
                cLine = new Color(1f, 90f / 255, 79f / 255);
                break;
            case 7:
                cLine = new Color(1f, 0.39f, 0.39f);
                break;
            default:
                cLine = new Color(0.023f, 208f / 255, 74f / 255);
                break;
        }
        transBufferLine.GetComponent<RawImage>().color = cLine;
    }
    #endregion 主函数

    #region 工具函数
    void PreparePanel()
    {
        transBuffer.GetComponentInChildren<Text>().text = "加载...";
        transBuffer.gameObject.SetActive(true);
        // An x of -750 is the empty bar on the 750-unit width used by every bar calculation here.
        transBufferLine.GetComponent<RectTransform>().sizeDelta = new Vector2(-750, 5);
        transBufferLine.gameObject.SetActive(true);

        CheckPelveVexPromise();

        System.Random rdSeed = new System.Random(GlobalStory.GetRandomSeed());
        // Next(5, 16) yields 5 to 15.
        iFakeProgBarSpeed = rdSeed.Next(5, 16);
        // Each tick adds iFakeProgBarSpeed, so the bar fills after 150 ticks at speed 5 and after
        // 50 ticks at speed 15, unless RefreshPanel cancels it first.
        InvokeRepeating("FakeRefreshProgBar", 0f, 2f/300);
    }
    void ResetPanel()
    {
        // Clears the page for the next enable: drops unreferenced assets, destroys generated rows
        // and the gift panel, and scrolls the content back to the top.
        Resources.UnloadUnusedAssets();

        foreach (GameObject item in listCommentItem)
        {
            Destroy(item);
        }
        listCommentItem.Clear();
        if (panelSendGift)
        {
            Destroy(panelSendGift);
            panelSendGift = null;
        }

        RectTransform rectTrans = transContent.GetComponent<RectTransform>();
        rectTrans.localPosition = new Vector3(rectTrans.localPosition.x, 0f, rectTrans.localPosition.z);
    }
    void RefreshScoreStar(float fScore)
    {
        // Stars fill at 20, 40, 60 and 80; the fifth fills only at exactly 100, so 79.5 shows
        // three stars.
        imgStar1.sprite = Resources.Load(fScore >= 20 ? "Stars/StarFull" : "Stars/StarEmpty", typeof(Sprite)) as Sprite;
        imgStar2.sprite = Resources.Load(fScore >= 40 ? "Stars/StarFull" : "Stars/StarEmpty", typeof(Sprite)) as Sprite;
        imgStar3.sprite = Resources.Load(fScore >= 60 ? "Stars/StarFull" : "Stars/StarEmpty", typeof(Sprite)) as Sprite;
        imgStar4.sprite = Resources.Load(fScore >= 80 ? "Stars/StarFull" : "Stars/StarEmpty", typeof(Sprite)) as Sprite;
        imgStar5.sprite = Resources.Load(fScore == 100 ? "Stars/StarFull" : "Stars/StarEmpty", typeof(Sprite)) as Sprite;
    }
    void CheckPelveVexPromise()
    {
        // One-time tip of type 1, keyed by the RepeatOrder tip type and the user ID.
        if (GlobalPrefs.IsShowOnceTips((byte)GlobalConst.eDeleayTipsType.RepeatOrder, GlobalData.nameCard.userID))
        {
            panelShowOnce.SetActive(true);
            panelShowOnce.GetComponent<UIShowOnce>().SetType(1);
        }
    }
    string GenOrderColumnTxt(uint totalServeCount, uint totalOrderCount)
    {
        // The rate is truncated, e.g. 7 served of 9 gives 77%; zero orders show 100% and avoid
        // dividing by zero.
        if (totalOrderCount > 0)
        {
            return "接单数: " + totalServeCount.ToString()
                + "         接通率: " + (int)((float)totalServeCount / totalOrderCount * 100) + "%";
        }
        else
        {
            return "接单数: " + totalServeCount.ToString()
                + "         接通率: 100%";
        }
    }
    string GetRandomSpriteName()
    {
        List<string> lstSprite = new List<string> { "血精灵", "水精灵", "火精灵", "风精灵", "雷精灵", "冰精灵", "暗夜精灵", "光明精灵", "黑暗精灵", "元素精灵", "魔法精灵", "日精灵", "月精灵", "星辰精灵", "生命精灵", "云中精灵", "海洋精灵", "海妖", "林中仙子", "花中仙子" };
        System.Random rdSeed = new System.Random(GlobalStory.GetRandomSeed());
        // Next(0, Count) can pick any of the 20 names.
        return lstSprite[rdSeed.Next(0, lstSprite.Count)];
    }
    void ShowChooseChatModePanel(byte iType)
    {
        // The page's own controls are hidden first so that only the chooser over the photo
        // remains.
        ShowPanelElements(false);
        panelChooseChatMode.SetActive(true);
        panelChooseChatMode.GetComponent<UIChooseChatMode>().RefreshPanel(iType);
    }
    public void ShowPanelElements(bool bShow)
    {
        if (bShow)
        {
            // Shown, the photo is dimmed to alpha 99/255 behind the content; hidden, it is fully
            // opaque. The content's grandparent is toggled with it.
            rawImgPhoto.color = new Color(1f, 1f, 1f, 99f / 255);
            transContent.parent.parent.gameObject.SetActive(true);
            btnBack.gameObject.SetActive(true);
            btnThreeDot.gameObject.SetActive(true);
            btnText.gameObject.SetActive(true);
            // The chat buttons are restored by level instead of all being enabled.
            RefreshFuncBtns(iSpriteLevel);
        }
        else
        {
            rawImgPhoto.color = new Color(1f, 1f, 1f, 1f);
            transContent.parent.parent.gameObject.SetActive(false);
            btnBack.gameObject.SetActive(false);
            btnThreeDot.gameObject.SetActive(false);
            btnText.gameObject.SetActive(false);
            btnVoice.gameObject.SetActive(false);
            btnRTVoice.gameObject.SetActive(false);
            btnRTVideo.gameObject.SetActive(false);
        }
    }
    void RefreshFuncBtns(byte iLevel)
    {
        // Voice needs level 2, real-time voice level 3, real-time video level 4.
        btnVoice.gameObject.SetActive(iLevel >= 2);
        btnRTVoice.gameObject.SetActive(iLevel >= 3);
        btnRTVideo.gameObject.SetActive(iLevel >= 4);
    }
    #endregion 工具函数

    #region 线程函数

    IEnumerator LoadAvatarByUrl(string url)
    {
        WWW www = new WWW(url);
        while(!www.isDone)
        {
            // The bar starts from fCurProgBarScale and fills the rest by download progress; e.g.
            // 0.4 plus 0.6 × 0.5 = 0.7 gives sizeDelta.x of -225.
            float fNewProg = fCurProgBarScale + (1f - fCurProgBarScale) * www.progress;
            RectTransform rtBufLine = transBufferLine.GetComponent<RectTransform>();
            rtBufLine.sizeDelta = new Vector2(-(750 - 750 * fNewProg), 5);
            yield return null;
        }
        yield return www;
        transBuffer.gameObject.SetActive(false);
        transBufferLine.gameObject.SetActive(false);

        // The download's texture is disposed of together with www; rawImgPhoto keeps its own
        // reference to it.
        rawImgPhoto.texture = www.texture;
        www.Dispose();

        // The photo is sized to cover a panel with a height of 1334. If the photo is relatively
        // wider than the panel, the height is fixed and the width grows; otherwise the width is
        // fixed and the height grows. E.g. a 750×1334 screen and a square photo give 1334×1334.
        float fPanelWidth = 1334f * Screen.width / Screen.height;
        float fPanelRate = 1334f / fPanelWidth;
        float fPhotoRate = (float)rawImgPhoto.texture.height / (float)rawImgPhoto.texture.width;
        if (fPanelRate > fPhotoRate)
        {
            rawImgPhoto.GetComponent<RectTransform>().sizeDelta = new Vector2(1334f / fPhotoRate, 1334f);
        }
        else if (fPanelRate < fPhotoRate)
        {
            rawImgPhoto.GetComponent<RectTransform>().sizeDelta = new Vector2(fPanelWidth, fPanelWidth * fPhotoRate);
        }
        else
        {
            rawImgPhoto.GetComponent<RectTransform>().sizeDelta = new Vector2(fPanelWidth, 1334f);
        }
        rawImgPhoto.GetComponent<RectTransform>().localPosition = new Vector3(0, 0);
    }
    void FakeRefreshProgBar()
    {
        RectTransform rtBufLine = transBufferLine.GetComponent<RectTransform>();
        Vector2 vLineSize = rtBufLine.sizeDelta;
        vLineSize.x += iFakeProgBarSpeed;
        rtBufLine.sizeDelta = vLineSize;
        // The last tick can overshoot past 0 by up to the speed minus one before the timer is
        // cancelled.
        if (vLineSize.x >= 0)
        {
            CancelInvoke();
        }
    }
    #endregion 线程函数
}
