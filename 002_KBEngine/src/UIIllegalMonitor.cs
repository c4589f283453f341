/*
 * Lets an operator look up one account by user ID or by DBID, show the returned card, and send
 * single-field edits back through KBEngine events. A read goes out as MonitorReadData, and the
 * reply arrives in OnMonitorReadData. That handler stores the account's DBID and login credentials
 * and fills every field on the panel. Each modify button checks its input field, disables itself,
 * then fires MonitorWriteData with the stored DBID, a field code and the raw text.
 * OnMonitorWriteData shows the result and re-enables the visible modify buttons. Edits are refused
 * until a read has set the DBID, and every enable clears it again.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Newtonsoft.Json.Linq;
using Event = KBEngine.Event;

public class UIIllegalMonitor : MonoBehaviour
{
    public RawImage rawImgAvatar;               // 头像

    public Text txtNickname;                    // 昵称
    public GameObject prefabSexAndAge;          // 性别年龄条的预设

    public Text txtUserID;                      // 与灵ID
    public Text txtArea;                        // 地区
    public Text txtSign;                        // 个性宣言
    public Text txtDBID;                        // DBID
    public Text txtOrderNoticeTel;              // 订单通知
    public InputField inputFieldLoginAct;       // 登陆账号
    public InputField inputFieldLoginPwd;       // 登陆密码

    public InputField inputFieldLevel;          // 等级
    public InputField inputFieldScore;          // 分数
    public InputField inputFieldState;          // 状态
    public InputField inputFieldCash;           // 现金
    public InputField inputFieldCoin;           // 与灵币

    public Button btnModLevel;                  // 修改等级按钮
    public Button btnModScore;                  // 修改分数按钮
    public Button btnModState;                  // 修改状态按钮
    public Button btnModCash;                   // 修改现金按钮
    public Button btnModCoin;                   // 修改与灵币按钮

    public Dropdown dropDownSelIDType;          // 选择读取方式的下拉框
    public InputField inputFieldID;             // ID输入框
    public Button btnReadData;                  // 读取数据按钮

    /// <summary>
    /// Zero means no account has been read since the panel was last enabled. Every modify handler
    /// refuses to send while it is zero, and OnMonitorReadData sets it from the returned card.
    /// </summary>
    private ulong ulMonitorDBID;                // 当前正在监控数据的DBID

    /// <summary>
    /// Raw credentials from the last read. The two login input fields show these unchanged while
    /// focused and a labelled form otherwise.
    /// </summary>
    private string sLoginAct = string.Empty;
    private string sLoginPwd = string.Empty;

    /// <summary>
    /// The focus listeners are added once in Start rather than in OnEnable, so they are not stacked
    /// again each time the panel is re-enabled.
    /// </summary>
    void Start()
    {
        GlobalTools.AddTriggersListener(inputFieldLoginAct.gameObject, EventTriggerType.Select, OnSelectInputFieldLoginAct);
        GlobalTools.AddTriggersListener(inputFieldLoginAct.gameObject, EventTriggerType.Deselect, OnDeselectInputFieldLoginAct);
        GlobalTools.AddTriggersListener(inputFieldLoginPwd.gameObject, EventTriggerType.Select, OnSelectInputFieldLoginPwd);
        GlobalTools.AddTriggersListener(inputFieldLoginPwd.gameObject, EventTriggerType.Deselect, OnDeselectInputFieldLoginPwd);
    }

    /// <summary>
    /// Button listeners and KBEngine callbacks are attached here and detached in OnDisable. A
    /// disabled panel therefore gets no replies, and re-enabling adds exactly one listener per
    /// button.
    /// </summary>
    void OnEnable()
    {
        // 给修改数据的按扭添加响应
        btnModLevel.onClick.AddListener(OnClickModLevelBtn);
        btnModScore.onClick.AddListener(OnClickModScoreBtn);
        btnModState.onClick.AddListener(OnClickModStateBtn);
        btnModCash.onClick.AddListener(OnClickModCashBtn);
        btnModCoin.onClick.AddListener(OnClickModCoinBtn);

        btnReadData.onClick.AddListener(OnClickReadDataBtn);

        // 注册回调方法
        Event.registerOut("OnMonitorReadData", this, "OnMonitorReadData");
        // Callbacks are bound by method name string, so renaming OnMonitorReadData or
        // OnMonitorWriteData stops delivery without any compile error.
        Event.registerOut("OnMonitorWriteData", this, "OnMonitorWriteData");

        // Runs after registration, so each enable starts with no account selected. The previous
        // card text stays on screen but cannot be written to.
        PreparePanel();
    }

    void OnDisable()
    {
        // 解除绑定
        btnModLevel.onClick.RemoveListener(OnClickModLevelBtn);
        btnModScore.onClick.RemoveListener(OnClickModScoreBtn);
        btnModState.onClick.RemoveListener(OnClickModStateBtn);
        btnModCash.onClick.RemoveListener(OnClickModCashBtn);
        btnModCoin.onClick.RemoveListener(OnClickModCoinBtn);

        btnReadData.onClick.RemoveListener(OnClickReadDataBtn);

        // 解除回调方法
        Event.deregisterOut(this);
    }

    /// <summary>
    /// Level edit: the text must parse as a byte from 1 to 7, so "0" or "8" is rejected and "3" is
    /// sent with field code 1. The checks run in order, so the first failure sets the only tip
    /// shown.
    /// </summary>
    void OnClickModLevelBtn()
    {
        string sTips = string.Empty;
        // ulMonitorDBID is unsigned, so this test is true only while it is still zero from
        // PreparePanel.
        if (ulMonitorDBID <= 0)
        {
            sTips = "请先读取数据";
        }
        else
        {
            if (inputFieldLevel.text == string.Empty)
            {
                sTips = "请输入目标等级";
            }
            else
            {
                byte iLevel;
                if (!byte.TryParse(inputFieldLevel.text, out iLevel) || iLevel > 7 || iLevel < 1)
                {
                    sTips = "目标等级无效";
                }
            }
        }

        // A non-empty tip means a check failed. An error tip prefab is created under this panel
        // and nothing is sent.
        if (sTips != string.Empty)
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show(sTips, 0.125f, 1.0f, 0.25f);
        }
        else
        {
            // Disabling the Button component blocks repeat clicks until OnMonitorWriteData
            // answers. The field text is sent, not the parsed byte.
            btnModLevel.enabled = false;
            Event.fireIn("MonitorWriteData", ulMonitorDBID, (byte)1, inputFieldLevel.text);
        }
    }

    /// <summary>
    /// Score edit: an int from 0 to 100 inclusive, sent with field code 2.
    /// </summary>
    void OnClickModScoreBtn()
    {
        string sTips = string.Empty;
        if (ulMonitorDBID <= 0)
        {
            sTips = "请先读取数据";
        }
        else
        {
            if (inputFieldScore.text == string.Empty)
            {
                sTips = "请输入目标分数";
            }
            else
            {
                int iScore;
                if (!int.TryParse(inputFieldScore.text, out iScore) || iScore < 0 || iScore > 100)
                {
                    sTips = "目标分数无效";
                }
            }
        }

        if (sTips != string.Empty)
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show(sTips, 0.125f, 1.0f, 0.25f);
        }
        else
        {
            btnModScore.enabled = false;
            Event.fireIn("MonitorWriteData", ulMonitorDBID, (byte)2, inputFieldScore.text);
        }
    }

    /// <summary>
    /// State edit: only 0 or 1 is accepted, sent with field code 3. A state of 2 can arrive from a
    /// read but cannot be written here.
    /// </summary>
    void OnClickModStateBtn()
    {
        string sTips = string.Empty;
        if (ulMonitorDBID <= 0)
        {
            sTips = "请先读取数据";
        }
        else
        {
            if (inputFieldState.text == string.Empty)
            {
                sTips = "请输入目标状态";
            }
            else
            {
                byte iState;
                // && binds tighter than ||, so this reads as a parse failure or a value that is
                // neither 0 nor 1.
                if (!byte.TryParse(inputFieldState.text, out iState) || iState != 0 && iState != 1) // 目标状态只能是0或1
                {
                    sTips = "目标状态无效";
                }
            }
        }

        if (sTips != string.Empty)
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show(sTips, 0.125f, 1.0f, 0.25f);
        }
        else
        {
            btnModState.enabled = false;
            Event.fireIn("MonitorWriteData", ulMonitorDBID, (byte)3, inputFieldState.text);
        }
    }

    /// <summary>
    /// Cash edit: any float from -10000 to 10000 inclusive, for example "-2.5", sent with field
    /// code 4.
    /// </summary>
    void OnClickModCashBtn()
    {
        string sTips = string.Empty;
        if (ulMonitorDBID <= 0)
        {
            sTips = "请先读取数据";
        }
        else
        {
            if (inputFieldCash.text == string.Empty)
            {
                sTips = "请输入目标现金";
            }
            else
            {
                float fCash;
                if (!float.TryParse(inputFieldCash.text, out fCash) || fCash < -10000 || fCash > 10000)
                {
                    sTips = "目标现金无效";
                }
            }
        }

        if (sTips != string.Empty)
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show(sTips, 0.125f, 1.0f, 0.25f);
        }
        else
        {
            btnModCash.enabled = false;
            Event.fireIn("MonitorWriteData", ulMonitorDBID, (byte)4, inputFieldCash.text);
        }
    }

    /// <summary>
    /// Coin edit uses the same float range as cash, with field code 5.
    /// </summary>
    void OnClickModCoinBtn()
    {
        string sTips = string.Empty;
        if (ulMonitorDBID <= 0)
        {
            sTips = "请先读取数据";
        }
        else
        {
            if (inputFieldCoin.text == string.Empty)
            {
                sTips = "请输入目标与灵币";
            }
            else
            {
                float fCoin;
                if (!float.TryParse(inputFieldCoin.text, out fCoin) || fCoin < -10000 || fCoin > 10000)
                {
                    sTips = "目标与灵币无效";
                }
            }
        }

        if (sTips != string.Empty)
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show(sTips, 0.125f, 1.0f, 0.25f);
        }
        else
        {
            btnModCoin.enabled = false;
            Event.fireIn("MonitorWriteData", ulMonitorDBID, (byte)5, inputFieldCoin.text);
        }
    }

    /// <summary>
    /// Dropdown index 0 looks up by user ID and any other index by DBID. The lookup kind goes out
    /// as byte 0 or 1, together with the typed text.
    /// </summary>
    void OnClickReadDataBtn()
    {
        if (dropDownSelIDType.value == 0) // "与灵ID"
        {
            int iID;
            // The ID path needs at least seven characters that parse as an int and pass
            // GlobalTools.IsLegalID. The length test runs first, so "123" fails without being
            // parsed.
            if (inputFieldID.text.Length < 7 || !int.TryParse(inputFieldID.text, out iID) || !GlobalTools.IsLegalID(iID))
            {
                GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
                GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
                ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
                oErrorTipsCtl.Show("与灵ID不合法", 0.125f, 1.0f, 0.25f);
            }
            else
            {
                // The read button stays disabled until OnMonitorReadData re-enables it.
                btnReadData.enabled = false;
                Event.fireIn("MonitorReadData", (byte)0, inputFieldID.text);
            }
        }
        else // "DBID"
        {
            int iDBID;
            // The DBID path accepts any positive int, for example "42", with no length rule.
            if (!int.TryParse(inputFieldID.text, out iDBID) || iDBID <= 0)
            {
                GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
                GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
                ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
                oErrorTipsCtl.Show("DBID无效", 0.125f, 1.0f, 0.25f);
            }
            else
            {
                btnReadData.enabled = false;
                Event.fireIn("MonitorReadData", (byte)1, inputFieldID.text);
            }
        }
    }

    /// <summary>
    /// Select and deselect swap the login field between the raw stored value and a labelled
    /// display. On deselect, anything typed is replaced, because the stored value is never updated
    /// from the field.
    /// </summary>
    public void OnSelectInputFieldLoginAct(BaseEventData arg0)
    {
        inputFieldLoginAct.text = sLoginAct;
    }

    public void OnDeselectInputFieldLoginAct(BaseEventData arg0)
    {
        inputFieldLoginAct.text = "帐号：" + FormatTel(sLoginAct);
    }

    public void OnSelectInputFieldLoginPwd(BaseEventData arg0)
    {
        inputFieldLoginPwd.text = sLoginPwd;
    }

    public void OnDeselectInputFieldLoginPwd(BaseEventData arg0)
    {
        inputFieldLoginPwd.text = "密码：" + sLoginPwd;
    }

    /// <summary>
    /// Reply to MonitorReadData. The parameters share names with the credential fields, which is
    /// why the assignments use this. The DBID stored here is the target of every later write.
    /// </summary>
    public void OnMonitorReadData(NAME_CARD oNameCard, string sLoginAct, string sLoginPwd)
    {
        btnReadData.enabled = true;

        // 记录正在监控的玩家DBID
        ulMonitorDBID = oNameCard.dbID;

        // 储存帐号和密码
        this.sLoginAct = sLoginAct;
        this.sLoginPwd = sLoginPwd;

        // 加载头像
        StartCoroutine(GlobalTools.LoadImgByUrl(oNameCard.avatar, rawImgAvatar, false));

        // 初始化昵称
        txtNickname.text = oNameCard.nickname;

        // 初始化性别年龄条
        prefabSexAndAge.GetComponent<SexAndAgeCtl>().InitData(oNameCard.sex, GlobalTools.GetAgeByBirthDate(oNameCard.birthday).ToString());

        // 初始化与灵ID
        txtUserID.text = "ID:" + oNameCard.userID;

        // 初始化地区
        txtArea.text = oNameCard.area;

        // 初始化个性宣言
        txtSign.text = oNameCard.sign;

        // 初始化DBID
        txtDBID.text = "DBID：" + oNameCard.dbID.ToString();

        // 初始化订单通知手机号
        txtOrderNoticeTel.text = "订单通知：" + FormatTel(oNameCard.orderNoticeTel);

        // 初始化登陆账号
        inputFieldLoginAct.text = "帐号：" + FormatTel(sLoginAct);

        // 初始化登陆密码
        inputFieldLoginPwd.text = "密码：" + sLoginPwd;

        // 初始化等级
        inputFieldLevel.text = oNameCard.spriteLevel.ToString();

        // 初始化分数
        inputFieldScore.text = oNameCard.averageScore.ToString();

        // 初始化状态
        inputFieldState.text = oNameCard.spriteState.ToString();

        // 初始化现金
        inputFieldCash.text = oNameCard.cash.ToString();

        // 初始化与灵币
        inputFieldCoin.text = oNameCard.coin.ToString();

        // Level and state buttons appear only when bSprite is non-zero. The state button is also
        // hidden when spriteState is 2, since its handler accepts only 0 or 1. Score, cash and
        // coin buttons keep whatever visibility they had.
        if (oNameCard.bSprite == 0)
        {
            btnModLevel.gameObject.SetActive(false);
            btnModState.gameObject.SetActive(false);
        }
        else
        {
            btnModLevel.gameObject.SetActive(true);
            btnModState.gameObject.SetActive(oNameCard.spriteState == 2 ? false : true);
        }
       
    }

    /// <summary>
    /// Any non-zero result code counts as success.
    /// </summary>
    public void OnMonitorWriteData(byte iResCode)
    {
        string sTips = string.Empty;
        if (iResCode == 0)
        {
            sTips = "修改失败";
        }
        else
        {
            sTips = "修改成功";
        }

        GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
        ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
        oErrorTipsCtl.Show(sTips, 0.125f, 1.0f, 0.25f);

        // Re-enables every active modify button, not just the one that sent the request, because
        // the reply carries only a result code.
        if (btnModLevel.gameObject.activeSelf) btnModLevel.enabled = true;
        if (btnModScore.gameObject.activeSelf) btnModScore.enabled = true;
        if (btnModState.gameObject.activeSelf) btnModState.enabled = true;
        if (btnModCash.gameObject.activeSelf) btnModCash.enabled = true;
        if (btnModCoin.gameObject.activeSelf) btnModCoin.enabled = true;
    }

    /// <summary>
    /// Clears the selected account and credentials but leaves the displayed card text as it is.
    /// </summary>
    void PreparePanel()
    {
        ulMonitorDBID = 0;

        sLoginAct = string.Empty;
        sLoginPwd = string.Empty;
    }

    /// <summary>
    /// Groups a non-empty number as 3-4-4, so "12345678901" becomes "123-4567-8901". Empty input
    /// returns empty, so a missing number shows only the label.
    /// </summary>
    string FormatTel(string sTel)
    {
        if (sTel.Length == 0)
        {
            return string.Empty;
        }

        return sTel.Substring(0, 3) + "-" + sTel.Substring(3, 4) + "-" + sTel.Substring(7, 4); 
    }
}
