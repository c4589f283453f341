/*
 * Lets the user edit four fees (Text, Voice, RTVoice, RTVideo) in a Unity panel and passes them to
 * KBEngine's event system. On enable, the panel wires its button and input-field listeners, fills
 * the fields from GlobalData.nameCard, and greys out the rows the card's spriteLevel has not
 * unlocked. On disable, it removes the same listeners. While the user types, each field is capped
 * at fFeeMax, and when editing ends it is raised to fFeeMin. Modify checks that all four fields
 * parse, then fires the fees and hides the panel.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;

public class UISetServerFee : MonoBehaviour
{
    /// <summary>
    /// Inspector-assigned references. The Voice, RTVoice and RTVideo rows each have their own input
    /// field, icon, title, left and right tips, fee label and line, which the matching Grey*Panel
    /// method recolours together.
    /// </summary>
    public Button btnBack;
    public InputField inputFieldFeeText;
    public InputField inputFieldFeeVoice;
    public InputField inputFieldFeeRTVoice;
    public InputField inputFieldFeeRTVideo;
    public Button btnModify;
    public Image imgVoice;
    public Image imgRTVoice;
    public Image imgRTVideo;
    public Text txtTitleVoice;
    public Text txtTitleRTVoice;
    public Text txtTitleRTVideo;
    public Text txtTipsLeftVoice;
    public Text txtTipsLeftRTVoice;
    public Text txtTipsLeftRTVideo;
    public Text txtTipsRightVoice;
    public Text txtTipsRightRTVoice;
    public Text txtTipsRightRTVideo;
    public Text txtFeeVoice;
    public Text txtFeeRTVoice;
    public Text txtFeeRTVideo;
    public Image imgLineVoice;
    public Image imgLineRTVoice;
    public Image imgLineRTVideo;
    /// <summary>
    /// Lower bound applied only when editing ends; for example, entering 0.5 becomes 1.
    /// </summary>
    private float fFeeMin = 1;
    /// <summary>
    /// Upper bound applied on every change; for example, typing 1234567 is replaced by 999999 at
    /// once.
    /// </summary>
    private float fFeeMax = 999999;
    /// <summary>
    /// Grey used for the R, G and B of every dimmed text and line in a locked row.
    /// </summary>
    private float fGreyLevel = 0.3882353f;
    /// <summary>
    /// Alpha given to a locked row's icon; the icon keeps its own RGB.
    /// </summary>
    private float fLucencyLevel = 0.3882353f;
    /// <summary>
    /// Listeners are added each time the panel is shown, and OnDisable removes them one-for-one, so
    /// reopening the panel does not stack duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnModify.onClick.AddListener(OnClickModifyBtn);
        inputFieldFeeText.onValueChanged.AddListener(OnFeeTextChanged);
        inputFieldFeeVoice.onValueChanged.AddListener(OnFeeVoiceChanged);
        inputFieldFeeRTVoice.onValueChanged.AddListener(OnFeeRTVoiceChanged);
        inputFieldFeeRTVideo.onValueChanged.AddListener(OnFeeRTVideoChanged);
        inputFieldFeeText.onEndEdit.AddListener(OnFeeTextEditEnded);
        inputFieldFeeVoice.onEndEdit.AddListener(OnFeeVoiceEditEnded);
        inputFieldFeeRTVoice.onEndEdit.AddListener(OnFeeRTVoiceEditEnded);
        inputFieldFeeRTVideo.onEndEdit.AddListener(OnFeeRTVideoEditEnded);
        PreparePanel();
    }
    
    private void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnModify.onClick.RemoveListener(OnClickModifyBtn);
        inputFieldFeeText.onValueChanged.RemoveListener(OnFeeTextChanged);
        inputFieldFeeVoice.onValueChanged.RemoveListener(OnFeeVoiceChanged);
        inputFieldFeeRTVoice.onValueChanged.RemoveListener(OnFeeRTVoiceChanged);
        inputFieldFeeRTVideo.onValueChanged.RemoveListener(OnFeeRTVideoChanged);
        inputFieldFeeText.onEndEdit.RemoveListener(OnFeeTextEditEnded);
        inputFieldFeeVoice.onEndEdit.RemoveListener(OnFeeVoiceEditEnded);
        inputFieldFeeRTVoice.onEndEdit.RemoveListener(OnFeeRTVoiceEditEnded);
        inputFieldFeeRTVideo.onEndEdit.RemoveListener(OnFeeRTVideoEditEnded);
        ResetPanel();
    }
    
    /// <summary>
    /// Escape closes the panel the same way as the back button.
    /// </summary>
    private void Update()
    {
        if (gameObject.activeSelf == true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickBackBtn();
            }
        }
    }
    
    private void OnClickBackBtn()
    {
        // Deactivating the object runs OnDisable, which unhooks every listener added in OnEnable.
        gameObject.SetActive(false);
    }
    
    private void OnClickModifyBtn()
    {
        string sTips = string.Empty;
        float fFee;
        // Only the first field that fails to parse sets the tip, so one problem is reported per
        // click. Locked rows hold "0" from their Grey*Panel method and pass this check.
        if (!float.TryParse(inputFieldFeeText.text, out fFee))
        {
            sTips = "还没有输入文字聊天费用哦~";
        }
        else if (!float.TryParse(inputFieldFeeVoice.text, out fFee))
        {
            sTips = "还没有输入语音聊天费用哦~";
        }
        else if (!float.TryParse(inputFieldFeeRTVoice.text, out fFee))
        {
            sTips = "还没有输入语音通话费用哦~";
        }
        else if (!float.TryParse(inputFieldFeeRTVideo.text, out fFee))
        {
            sTips = "还没有输入视频通话费用哦~";
        }
        
        // A non-empty tip means a field failed. The tip prefab is loaded from Resources and
        // instantiated under this panel, and ErrorTipsCtl.Show displays it. The panel stays open
        // so the user can correct the field.
        if (sTips != string.Empty)
        {
            GameObject BaseDialog = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goTips = Instantiate(BaseDialog, this.transform);
            goTips.GetComponent<ErrorTipsCtl>().Show(sTips, 0.125f, 1.0f, 0.25f);
        }
        else
        {
            float fFeeText;
            float fFeeVoice;
            float fFeeRTVoice;
            float fFeeRTVideo;
            // Fees for rows the card's level has not unlocked come from GlobalData.nameCard, not
            // from the field, whose greyed text reads "0". For example, level 2 sends the typed
            // Text and Voice fees with the stored RTVoice and RTVideo fees. Level 4, and any level
            // outside 1 to 3, sends all four typed values. Each float.Parse below reuses text that
            // already passed TryParse, so it does not throw.
            if (GlobalData.nameCard.spriteLevel == 1)
            {
                fFeeText = float.Parse(inputFieldFeeText.text);
                fFeeVoice = GlobalData.nameCard.feeVoice;
                fFeeRTVoice = GlobalData.nameCard.feeRTVoice;
                fFeeRTVideo = GlobalData.nameCard.feeRTVideo;
            }
            else if (GlobalData.nameCard.spriteLevel == 2)
            {
                fFeeText = float.Parse(inputFieldFeeText.text);
                fFeeVoice = float.Parse(inputFieldFeeVoice.text);
                fFeeRTVoice = GlobalData.nameCard.feeRTVoice;
                fFeeRTVideo = GlobalData.nameCard.feeRTVideo;
            }
            else if (GlobalData.nameCard.spriteLevel == 3)
            {
                fFeeText = float.Parse(inputFieldFeeText.text);
                fFeeVoice = float.Parse(inputFieldFeeVoice.text);
                fFeeRTVoice = float.Parse(inputFieldFeeRTVoice.text);
                fFeeRTVideo = GlobalData.nameCard.feeRTVideo;
            }
            else
            {
                fFeeText = float.Parse(inputFieldFeeText.text);
                fFeeVoice = float.Parse(inputFieldFeeVoice.text);
                fFeeRTVoice = float.Parse(inputFieldFeeRTVoice.text);
                fFeeRTVideo = float.Parse(inputFieldFeeRTVideo.text);
            }
            // Arguments are in the order Text, Voice, RTVoice, RTVideo. The panel closes only
            // after the event is fired.
            KBEngine.Event.fireIn("SetServeFee", fFeeText, fFeeVoice, fFeeRTVoice, fFeeRTVideo);
            gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// An empty string returns early so the user can clear the field while typing, and non-numeric
    /// text is also left alone. Writing fFeeMax back raises this handler again with 999999, which
    /// is not above the cap, so the loop stops there.
    /// </summary>
    private void OnFeeTextChanged(string sTxt)
    {
        float fFee;
        if (sTxt == string.Empty)
        {
            return;
        }
        if (float.TryParse(sTxt, out fFee) && fFee > fFeeMax)
        {
            inputFieldFeeText.text = fFeeMax.ToString();
        }
    }
    
    
    /// <summary>
    /// Same cap as OnFeeTextChanged, applied to the Voice field.
    /// </summary>
    private void OnFeeVoiceChanged(string sTxt)
    {
        float fFee;
        if (sTxt == string.Empty)
        {
            return;
        }
        if (float.TryParse(sTxt, out fFee) && fFee > fFeeMax)
        {
            inputFieldFeeVoice.text = fFeeMax.ToString();
        }
    }
    
    /// <summary>
    /// Same cap as OnFeeTextChanged, applied to the RTVoice field.
    /// </summary>
    private void OnFeeRTVoiceChanged(string sTxt)
    {
        float fFee;
        if (sTxt == string.Empty)
        {
            return;
        }
        if (float.TryParse(sTxt, out fFee) && fFee > fFeeMax)
        {
            inputFieldFeeRTVoice.text = fFeeMax.ToString();
        }
    }
    
    /// <summary>
    /// Same cap as OnFeeTextChanged, applied to the RTVideo field.
    /// </summary>
    private void OnFeeRTVideoChanged(string sTxt)
    {
        float fFee;
        if (sTxt == string.Empty)
        {
            return;
        }
        if (float.TryParse(sTxt, out fFee) && fFee > fFeeMax)
        {
            inputFieldFeeRTVideo.text = fFeeMax.ToString();
        }
    }
    
    /// <summary>
    /// Runs when the user finishes editing. A parsed value below fFeeMin is raised to it, so typing
    /// 0 or a negative becomes 1. An empty field stays empty, and OnClickModifyBtn reports it
    /// later.
    /// </summary>
    private void OnFeeTextEditEnded(string sTxt)
    {
        float fFee;
        if (sTxt == string.Empty)
        {
            return;
        }
        if (float.TryParse(sTxt, out fFee) && fFee < fFeeMin)
        {
            inputFieldFeeText.text = fFeeMin.ToString();
        }
    }
    
    /// <summary>
    /// Same floor as OnFeeTextEditEnded, applied to the Voice field.
    /// </summary>
    private void OnFeeVoiceEditEnded(string sTxt)
    {
        float fFee;
        if (sTxt == string.Empty)
        {
            return;
        }
        if (float.TryParse(sTxt, out fFee) && fFee < fFeeMin)
        {
            inputFieldFeeVoice.text = fFeeMin.ToString();
        }
    }
    
    /// <summary>
    /// Same floor as OnFeeTextEditEnded, applied to the RTVoice field.
    /// </summary>
    private void OnFeeRTVoiceEditEnded(string sTxt)
    {
        float fFee;
        if (sTxt == string.Empty)
        {
            return;
        }
        if (float.TryParse(sTxt, out fFee) && fFee < fFeeMin)
        {
            inputFieldFeeRTVoice.text = fFeeMin.ToString();
        }
    }
    
    /// <summary>
    /// Same floor as OnFeeTextEditEnded, applied to the RTVideo field.
    /// </summary>
    private void OnFeeRTVideoEditEnded(string sTxt)
    {
        float fFee;
        if (sTxt == string.Empty)
        {
            return;
        }
        if (float.TryParse(sTxt, out fFee) && fFee < fFeeMin)
        {
            inputFieldFeeRTVideo.text = fFeeMin.ToString();
        }
    }
    
    /// <summary>
    /// Loads the four stored fees into the fields, then greys rows by spriteLevel. Level 1 unlocks
    /// only Text, and each level up to 4 unlocks one more row in the order Voice, RTVoice, RTVideo.
    /// Greying runs after the text is loaded, so a locked row shows "0" instead of its stored fee.
    /// Any other level leaves each row's enabled state and colours as they were.
    /// </summary>
    private void PreparePanel()
    {
        inputFieldFeeText.text = GlobalData.nameCard.feeText.ToString();
        inputFieldFeeVoice.text = GlobalData.nameCard.feeVoice.ToString();
        inputFieldFeeRTVoice.text = GlobalData.nameCard.feeRTVoice.ToString();
        inputFieldFeeRTVideo.text = GlobalData.nameCard.feeRTVideo.ToString();
        if (GlobalData.nameCard.spriteLevel == 1)
        {
            GreyVoicePanel(true);
            GreyRTVoicePanel(true);
            GreyRTVideoPanel(true);
        }
        else if (GlobalData.nameCard.spriteLevel == 2)
        {
            GreyVoicePanel(false);
            GreyRTVoicePanel(true);
            GreyRTVideoPanel(true);
        }
        else if (GlobalData.nameCard.spriteLevel == 3)
        {
            GreyVoicePanel(false);
            GreyRTVoicePanel(false);
            GreyRTVideoPanel(true);
        }
        else if (GlobalData.nameCard.spriteLevel == 4)
        {
            GreyVoicePanel(false);
            GreyRTVoicePanel(false);
            GreyRTVideoPanel(false);
        }
    }
    
    private void ResetPanel()
    {

    }
    
    /// <summary>
    /// Disabling the InputField component stops typing in a locked row. Greying writes "0", lowers
    /// the icon's alpha to fLucencyLevel and paints the texts and line grey. Ungreying restores
    /// full alpha and white, but leaves the field text as PreparePanel already set it.
    /// </summary>
    private void GreyVoicePanel(bool bGrey)
    {
        inputFieldFeeVoice.enabled = !bGrey;
        if (bGrey == true)
        {
            inputFieldFeeVoice.text = "0";
            imgVoice.color = new Color(imgVoice.color.r, imgVoice.color.g, imgVoice.color.b, fLucencyLevel);
            txtTitleVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            txtTipsLeftVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            txtTipsRightVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            txtFeeVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            imgLineVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
        }
        else
        {
            imgVoice.color = new Color(imgVoice.color.r, imgVoice.color.g, imgVoice.color.b, 1.0f);
            txtTitleVoice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            txtTipsLeftVoice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            txtTipsRightVoice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            txtFeeVoice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            imgLineVoice.color = new Color(0.98039216f, 0.98039216f, 0.98039216f, 1.0f);
        }
    }
    
    /// <summary>
    /// Same as GreyVoicePanel, applied to the RTVoice row's field and widgets.
    /// </summary>
    private void GreyRTVoicePanel(bool bGrey)
    {
        inputFieldFeeRTVoice.enabled = !bGrey;
        if (bGrey == true)
        {
            inputFieldFeeRTVoice.text = "0";
            imgRTVoice.color = new Color(imgRTVoice.color.r, imgRTVoice.color.g, imgRTVoice.color.b, fLucencyLevel);
            txtTitleRTVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            txtTipsLeftRTVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            txtTipsRightRTVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            txtFeeRTVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            imgLineRTVoice.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
        }
        else
        {
            imgRTVoice.color = new Color(imgRTVoice.color.r, imgRTVoice.color.g, imgRTVoice.color.b, 1.0f);
            txtTitleRTVoice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            txtTipsLeftRTVoice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            txtTipsRightRTVoice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            txtFeeRTVoice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            imgLineRTVoice.color = new Color(0.98039216f, 0.98039216f, 0.98039216f, 1.0f);
        }
    }
    
    /// <summary>
    /// Same as GreyVoicePanel, applied to the RTVideo row's field and widgets.
    /// </summary>
    private void GreyRTVideoPanel(bool bGrey)
    {
        inputFieldFeeRTVideo.enabled = !bGrey;
        if (bGrey == true)
        {
            inputFieldFeeRTVideo.text = "0";
            imgRTVideo.color = new Color(imgRTVideo.color.r, imgRTVideo.color.g, imgRTVideo.color.b, fLucencyLevel);
            txtTitleRTVideo.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            txtTipsLeftRTVideo.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            txtTipsRightRTVideo.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            txtFeeRTVideo.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
            imgLineRTVideo.color = new Color(fGreyLevel, fGreyLevel, fGreyLevel, 1.0f);
        }
        else
        {
            imgRTVideo.color = new Color(imgRTVideo.color.r, imgRTVideo.color.g, imgRTVideo.color.b, 1.0f);
            txtTitleRTVideo.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            txtTipsLeftRTVideo.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            txtTipsRightRTVideo.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            txtFeeRTVideo.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            imgLineRTVideo.color = new Color(0.98039216f, 0.98039216f, 0.98039216f, 1.0f);
        }
    }
}
