/*
 * Runs a panel where the user binds a phone number and password, checking the phone and password
 * fields as they are typed or left and a 6-digit verify code as it is typed. The verify-code
 * button asks PreLogin to send a code and then counts down on its own caption. The bind button has
 * PreLogin check the code, and only after that fires "BindTel" into KBEngine. Replies arrive
 * through SocketEvents and the KBEngine out-event OnBindTel, which are subscribed only while the
 * panel is enabled. On success the credentials are saved for auto-login and a dialog whose button
 * closes the panel is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PRELOGIN;

public class UIBindTel : MonoBehaviour
{
    public Button btnBack;
    public InputField inputFieldTel;
    public GameObject goTelError;
    public InputField inputFieldPwd;
    public GameObject goPwdError;
    public Button btnEye;                       //眼睛键，长按(抬起)显(隐)密
    public InputField inputFieldVerifyCode;
    public GameObject goVerifyCodeError;
    public Button btnGetVerifyCode;
    public Button btnBind;
    /// <summary>
    /// Seconds shown on the verify-code button; BeginCountDown lowers it once a second and puts it
    /// back to 59 when the caption reaches "1s".
    /// </summary>
    private int iCountDown = 59;

    ///////////////////////////////////////////////////////////////////////////////////

    void Start()
    {
        // Start runs once per component, so these EventTrigger listeners are added a single time,
        // unlike the onClick listeners that OnEnable adds and OnDisable removes on every show and
        // hide.
        GlobalTools.AddTriggersListener(inputFieldTel.gameObject, EventTriggerType.Deselect, OnEndEditTel);
        GlobalTools.AddTriggersListener(inputFieldPwd.gameObject, EventTriggerType.Deselect, OnEndEditPwd);
        GlobalTools.AddTriggersListener(btnEye.gameObject, EventTriggerType.PointerDown, OnBeginPressEyeBtn);
        GlobalTools.AddTriggersListener(btnEye.gameObject, EventTriggerType.PointerUp, OnEndPressEyeBtn);
    }

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnGetVerifyCode.onClick.AddListener(OnClickGetVerifyCodeBtn);
        btnBind.onClick.AddListener(OnClickBindBtn);
        inputFieldTel.onValueChanged.AddListener(OnValueChangedTel);
        inputFieldPwd.onValueChanged.AddListener(OnValueChangedPwd);
        inputFieldVerifyCode.onValueChanged.AddListener(OnValueChangedVerifyCode);

        // Each subscription here has a matching removal in OnDisable; without it a hidden panel
        // would keep reacting to server replies and dialog clicks.
        SocketEvents.OnReqVerifyCode += OnReqVerifyCode;
        SocketEvents.OnCheckVerifyCode += OnCheckVerifyCode;
        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
        // KBEngine calls OnBindTel by its name, so that method must stay public and keep its name
        // and its single byte parameter.
        KBEngine.Event.registerOut("OnBindTel", this, "OnBindTel");
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnGetVerifyCode.onClick.RemoveListener(OnClickGetVerifyCodeBtn);
        btnBind.onClick.RemoveListener(OnClickBindBtn);
        inputFieldTel.onValueChanged.RemoveListener(OnValueChangedTel);
        inputFieldPwd.onValueChanged.RemoveListener(OnValueChangedPwd);
        inputFieldVerifyCode.onValueChanged.RemoveListener(OnValueChangedVerifyCode);

        SocketEvents.OnReqVerifyCode -= OnReqVerifyCode;
        SocketEvents.OnCheckVerifyCode -= OnCheckVerifyCode;
        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;
        KBEngine.Event.deregisterOut(this);
        ResetPanel();
    }

    void Update()
    {
        if(this.gameObject.activeSelf)
        {
            // Escape also serves as the device back key, and it does the same as the back button.
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickBackBtn();
            }
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////

    void OnClickBackBtn()
    {
        // Hiding the panel runs OnDisable at once, which drops every listener before the settings
        // panel is refreshed.
        this.gameObject.SetActive(false);
        try
        {
            // If the canvas or the settings panel is missing, the chained Find calls throw, and
            // the catch turns that into a plain close.
            GameObject ObjSetting = GameObject.Find("Canvas").transform.Find("Panel_Wu_C2_Setting").gameObject;
            if(ObjSetting && ObjSetting.activeSelf)
            {
		        ObjSetting.GetComponent<UISettingC>().RefreshBindTelBtn();
            }
        }catch(Exception){}
    }

    void OnClickGetVerifyCodeBtn()
    {
        if(CheckTel())
        {
            // Turning off the Button component blocks repeat requests until OnReqVerifyCode
            // reports failure or the countdown ends.
            btnGetVerifyCode.enabled = false;
            PreLogin.SendVerifyCode(inputFieldTel.text);
        }
    }

    void OnClickBindBtn()
    {
        // Both checks run before they are combined, so one click updates both error labels.
        bool bTelOK = CheckTel();
        bool bPwdOK = CheckPassword();
        if(bTelOK && bPwdOK)
        {
            // The button stays disabled with its busy caption until OnCheckVerifyCode fails or
            // OnBindTel arrives, and both of those restore it.
            btnBind.enabled = false;
            btnBind.GetComponentInChildren<Text>().text = "绑定中..";
            PreLogin.CheckVerifyCode(inputFieldTel.text, inputFieldVerifyCode.text);
        }
    }

    void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        // OnBindTel shows its success dialog with DLG65, so that dialog's button closes this panel
        // like Back does.
        if(dlgNo == DlgDef.DLG65)
        {
            OnClickBackBtn();
        }
    }

    void OnEndEditTel(BaseEventData arg0)
    {
        // A blank field is not flagged when it loses focus, so tabbing past an empty field shows
        // no error.
        if(inputFieldTel.text.Length > 0)
        {
            CheckTel();
        }
    }

    void OnEndEditPwd(BaseEventData arg0)
    {
        if(inputFieldPwd.text.Length > 0)
        {
            CheckPassword();
        }
    }

    void OnBeginPressEyeBtn(BaseEventData arg0)
    {
        // Standard shows the password as plain text only while the eye button is held;
        // OnEndPressEyeBtn puts Password masking back on pointer up.
        inputFieldPwd.contentType = InputField.ContentType.Standard;
        // 自动刷新，自动保持当前编辑位置(若直接在原地操作，则插入编辑符，插入的字符会被入库导致后台验证出错)
        string sTemp = inputFieldPwd.text;
        inputFieldPwd.text = string.Empty;
        inputFieldPwd.text = sTemp;
    }

    void OnEndPressEyeBtn(BaseEventData arg0)
    {
        inputFieldPwd.contentType = InputField.ContentType.Password;
        // 自动刷新，自动保持当前编辑位置(若直接在原地操作，则插入编辑符，插入的字符会被入库导致后台验证出错)
        string sTemp = inputFieldPwd.text;
        inputFieldPwd.text = string.Empty;
        inputFieldPwd.text = sTemp;
    }

    //输入文本改变
    void OnValueChangedTel(string sTel)
    {
        // Validates only at exactly 11 characters, so shorter numbers show no error while typing;
        // other lengths are caught on deselect or on a button click.
        if(sTel.Length == 11)
        {
            CheckTel();
        }
    }

    //输入文本改变
    void OnValueChangedPwd(string sPwd)
    {
        // Checks start at 8 characters, so typing past 20 brings up the length error straight
        // away.
        if(sPwd.Length >= 8)
        {
            CheckPassword();
        }
    }

    //输入文本改变
    void OnValueChangedVerifyCode(string sVerifyCode)
    {
        // Only hides the code error here; showing it is left to OnCheckVerifyCode.
        if(inputFieldVerifyCode.text.Length == 6)
        {
            goVerifyCodeError.SetActive(false);
        }
    }

    /// <summary>
    /// KBEngine calls this with the bind result; 1 means bound, and any other value is shown as the
    /// number being already bound.
    /// </summary>
    public void OnBindTel(byte iRes)
    {
        btnBind.enabled = true;
        btnBind.GetComponentInChildren<Text>().text = "绑定";
        if(iRes == 1)
        {
            // The new pair becomes the auto-login account and the free-registration pair is
            // cleared with empty strings.
            GlobalPrefs.SetAutoLoginTelAndPwd(inputFieldTel.text, inputFieldPwd.text);
            GlobalPrefs.SetFreeRegLoginTelAndPwd(string.Empty, string.Empty);

            GameObject objMdl = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;  //此语法效率不高
            // The dialog is made a child of this panel, so it is hidden along with the panel.
            GameObject objMdlTemp = Instantiate(objMdl, this.transform);
            objMdlTemp.GetComponent<MdlDlg1Ctl>().Show("绑定成功", "下次您可通过此手机号码登录！", "好的", DlgDef.DLG65, true);
        }
        else
        {
            goTelError.GetComponentInChildren<Text>().text = "此手机号码已被绑定";
            goTelError.SetActive(true);
        }
    }

    //服务端已收到消息（并不保证短信已发出）
    private void OnReqVerifyCode(bool bSuccess)
    {
        if(bSuccess)
        {
            // A zero delay runs BeginCountDown at once and then every second; BeginCountDown stops
            // itself with CancelInvoke.
            InvokeRepeating("BeginCountDown", 0, 1);
        }
        else
        {
            // On failure the button is enabled again at once, so the user can retry without
            // waiting for a countdown.
            btnGetVerifyCode.enabled = true;
        }
    }

    //检测验证码(无论对错)
    private void OnCheckVerifyCode(bool bSuccess)
    {
        if(bSuccess)
        {
            goVerifyCodeError.SetActive(false);
            // The bind request goes to the server only after the code is accepted; the answer
            // comes back through OnBindTel.
            KBEngine.Event.fireIn("BindTel", inputFieldTel.text, inputFieldPwd.text);
        }
        else
        {
            goVerifyCodeError.SetActive(true);
            btnBind.enabled = true;
            btnBind.GetComponentInChildren<Text>().text = "绑定";
        }
    }

    private void ResetPanel()
    {

    }

    /// <summary>
    /// The caption itself holds the state. First call: the default caption becomes "59s". Later
    /// calls give 58s, 57s and so on down to 1s. The call after "1s" stops the timer, resets
    /// iCountDown and restores the button. Both caption strings must match their text exactly.
    /// </summary>
    private void BeginCountDown()
    {
        Text txtContent = btnGetVerifyCode.GetComponentInChildren<Text>();

        //第一次点击按钮
        if(txtContent.text == "获取验证码")
        {
            txtContent.text = iCountDown.ToString() + "s";
        }
        else if(txtContent.text == "1s")
        {
            // CancelInvoke with no arguments stops every Invoke on this component, and
            // BeginCountDown is the only one started here.
            CancelInvoke();
            iCountDown = 59;
            txtContent.text = "获取验证码";
            btnGetVerifyCode.enabled = true;

            return;
        }
        else
        {
            iCountDown--;
            txtContent.text = iCountDown.ToString() + "s";
        }
    }
    
    //检测电话
    private bool CheckTel()
    {
        // Returns the result and also shows or hides the phone error, so every caller updates the
        // label as a side effect.
        bool bTelOK = GlobalTools.IsAllowableTel(inputFieldTel.text);
        if(!bTelOK)
        {
            goTelError.GetComponentInChildren<Text>().text = "请输入有效的手机号码";
            goTelError.SetActive(true);
        }
        else
        {
            goTelError.SetActive(false);
        }

        return bTelOK;
    }
	
    //检测密码
	private bool CheckPassword()
    {
        string sPwd = inputFieldPwd.text;
        if(sPwd.Length < 8 || sPwd.Length > 20)
        {
            // The password error's Text sits on goPwdError itself, while the phone error's Text is
            // looked up in its children, so the two prefabs must keep those layouts.
            goPwdError.transform.GetComponent<Text>().text = "密码长度不符合要求(8~20位字符)";
            goPwdError.SetActive(true);
            return false;
        }
        else
        {
            // Length is checked first, so each failure shows just one specific message.
            bool bAllowable = GlobalTools.IsAllowablePassword(sPwd);
            if(!bAllowable)
            {
                goPwdError.transform.GetComponent<Text>().text = "密码格式错误(不允许有中文符号)";
                goPwdError.SetActive(true);
                return false;
            }
            else
            {
                goPwdError.SetActive(false);
                return true;
            }
        }
    }
}
