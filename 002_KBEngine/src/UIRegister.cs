/*
 * Drives the phone-registration form: it validates phone, password and protocol consent, requests
 * and checks an SMS verification code, then creates the account. Control passes through a chain of
 * callbacks: OnClickRegisterBtn asks for a code check, OnCheckVerifyCode creates the account on
 * success, and EngineEvents_OnCreateAccountResult either shows an error or hands phone and
 * password to the login panel and shows the success panel. Button and event handlers are attached
 * in OnEnable and removed in OnDisable, and OnDisable also clears the form. The verify-code button
 * stays disabled through a per-second countdown driven by InvokeRepeating.
 */
using KBEngine;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIRegister : MonoBehaviour
{
    public GameObject panelUserProtocol;

    public Button btnBack;
    public InputField inputFieldTel;
    public GameObject goTelError;
    public InputField inputFieldPwd;
    public GameObject goPwdError;
    public Button btnEye;
    public InputField inputFieldVerifyCode;
    public GameObject goVerifyCodeError;
    public Button btnGetVerifyCode;
    public Toggle toggleAgreeProtocol;
    public Button btnViewProtocol;
    public GameObject goAgreeProtocolError;
    public Button btnRegister;

    public GameObject panelRegisterSuccess;

    public GameObject panelLogin;

    /// <summary>
    /// Seconds shown on the verify-code button during the countdown; reset to 59 once it finishes.
    /// </summary>
    private int iCountDown = 59;

	// Use this for initialization
	void Start ()
    {
        // Start runs once, so these triggers are added once and, unlike the OnEnable handlers,
        // never removed; leaving a field validates it.
        GlobalTools.AddTriggersListener(inputFieldTel.gameObject, EventTriggerType.Deselect, OnEndEditTel);
        GlobalTools.AddTriggersListener(inputFieldPwd.gameObject, EventTriggerType.Deselect, OnEndEditPwd);

        // The password is shown only while the eye button is held down.
        GlobalTools.AddTriggersListener(btnEye.gameObject, EventTriggerType.PointerDown, OnBeginPressEyeBtn);
        GlobalTools.AddTriggersListener(btnEye.gameObject, EventTriggerType.PointerUp, OnEndPressEyeBtn);
    }

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnGetVerifyCode.onClick.AddListener(OnClickGetVerifyCodeBtn);
        btnViewProtocol.onClick.AddListener(OnClickViewProtocolBtn);
        btnRegister.onClick.AddListener(OnClickRegisterBtn);

        inputFieldTel.onValueChanged.AddListener(OnValueChangedTel);
        inputFieldPwd.onValueChanged.AddListener(OnValueChangedPwd);
        inputFieldVerifyCode.onValueChanged.AddListener(OnValueChangedVerifyCode);
        toggleAgreeProtocol.onValueChanged.AddListener(OnValueChangedAgreeProtocolToggle);

        PRELOGIN.SocketEvents.OnReqVerifyCode += OnReqVerifyCode;
        PRELOGIN.SocketEvents.OnCheckVerifyCode += OnCheckVerifyCode;
        EngineEvents.OnCreateAccountResult += EngineEvents_OnCreateAccountResult;
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnGetVerifyCode.onClick.RemoveListener(OnClickGetVerifyCodeBtn);
        btnViewProtocol.onClick.RemoveListener(OnClickViewProtocolBtn);
        btnRegister.onClick.RemoveListener(OnClickRegisterBtn);

        inputFieldTel.onValueChanged.RemoveListener(OnValueChangedTel);
        inputFieldPwd.onValueChanged.RemoveListener(OnValueChangedPwd);
        inputFieldVerifyCode.onValueChanged.RemoveListener(OnValueChangedVerifyCode);
        toggleAgreeProtocol.onValueChanged.RemoveListener(OnValueChangedAgreeProtocolToggle);

        PRELOGIN.SocketEvents.OnReqVerifyCode -= OnReqVerifyCode;
        PRELOGIN.SocketEvents.OnCheckVerifyCode -= OnCheckVerifyCode;
        EngineEvents.OnCreateAccountResult -= EngineEvents_OnCreateAccountResult;

        ResetPanel();
    }

    void Update()
    {
        // Escape does not leave the registration panel while the protocol panel is open.
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape) && !panelUserProtocol.activeSelf)
        {
            OnClickBackBtn();
        }
    }

    private void OnClickBackBtn()
    {
        panelLogin.SetActive(true);
        gameObject.SetActive(false);
    }

    private void OnClickGetVerifyCodeBtn()
    {
        if (!CheckTel())
            return;

        // Stays disabled until OnReqVerifyCode either starts the countdown or reports failure.
        btnGetVerifyCode.enabled = false;

        PreLogin.SendVerifyCode(inputFieldTel.text);
    }

    private void OnClickViewProtocolBtn()
    {
        panelUserProtocol.SetActive(true);
        panelUserProtocol.GetComponent<UserProtocolCtl>().ShowProtocol(UserProtocolCtl.ProtocolType.User);
    }

    private void OnClickRegisterBtn()
    {
        // All three checks run before any result is tested, so every error marker is updated in
        // one press rather than stopping at the first failure.
        bool isCheckTel = CheckTel();
        bool isCheckPwd = CheckPassword();
        bool isCheckProtocol = CheckProtocol();

        if (!isCheckTel || !isCheckPwd || !isCheckProtocol)
            return;

        btnRegister.enabled = false;
        btnRegister.GetComponentInChildren<Text>().text = "正在注册...";

        // The verification code is not validated locally; the server check decides, and
        // OnCheckVerifyCode continues the flow.
        PreLogin.CheckVerifyCode(inputFieldTel.text, inputFieldVerifyCode.text);
    }

    private void OnEndEditTel(BaseEventData arg0)
    {
        // A field left empty shows no error on losing focus.
        if (inputFieldTel.text.Length > 0)
            CheckTel();
    }

    private void OnEndEditPwd(BaseEventData arg0)
    {
        if (inputFieldPwd.text.Length > 0)
            CheckPassword();
    }

    private void OnBeginPressEyeBtn(BaseEventData arg0)
    {
        inputFieldPwd.contentType = InputField.ContentType.Standard;

        //刷新一次输入框，使显隐生效
        string inputFieldText = inputFieldPwd.text;
        // Clearing then restoring the text redraws the field so the new content type takes effect.
        inputFieldPwd.text = string.Empty;
        inputFieldPwd.text = inputFieldText;
    }

    private void OnEndPressEyeBtn(BaseEventData arg0)
    {
        inputFieldPwd.contentType = InputField.ContentType.Password;

        //刷新一次输入框，使显隐生效
        string inputFieldText = inputFieldPwd.text;
        inputFieldPwd.text = string.Empty;
        inputFieldPwd.text = inputFieldText;
    }

    private void OnValueChangedTel(string sTel)
    {
        // Validates as soon as exactly 11 characters are entered, without waiting for focus to
        // leave.
        if (sTel.Length == 11)
            CheckTel();
    }

    private void OnValueChangedPwd(string sPwd)
    {
        if (sPwd.Length >= 8)
            CheckPassword();
    }

    private void OnValueChangedVerifyCode(string sVerifyCode)
    {
        // Only hides the error; it is shown again only by a failed server check.
        if (inputFieldVerifyCode.text.Length == 6)
            goVerifyCodeError.SetActive(false);
    }

    private void OnValueChangedAgreeProtocolToggle(bool bSel)
    {
        goAgreeProtocolError.SetActive(!bSel);
    }

    private void EngineEvents_OnCreateAccountResult(ushort retCode, byte[] datas)
    {
        // retCode 7 is treated as the phone number already being registered and is shown beside
        // the phone field; other non-zero codes are only logged.
        if (retCode == 7)
        {
            goTelError.GetComponentInChildren<Text>().text = "此手机号码已被注册！";
            goTelError.SetActive(true);
        }
        else if (retCode != 0)
        {
            Debug.LogErrorFormat("注册帐号错误, error={0}", KBEngineApp.app.serverErr(retCode));
        }
        else
        {
            // Runs before SetActive(false) because deactivating triggers OnDisable, whose
            // ResetPanel clears the phone and password fields.
            panelLogin.GetComponent<UILogin>().FillTelAndPwd(inputFieldTel.text, inputFieldPwd.text);
            panelRegisterSuccess.SetActive(true);
            gameObject.SetActive(false);
        }

        // Reached on every result, so the button is usable again after either an error or a
        // success.
        btnRegister.enabled = true;
        btnRegister.GetComponentInChildren<Text>().text = "注册";
    }

    private void OnReqVerifyCode(bool bSuccess)
    {
        if (bSuccess)
        {
            // Starts at once and repeats every second; BeginCountDown stops it and re-enables the
            // button.
            InvokeRepeating("BeginCountDown", 0f, 1f);
        }
        else
        {
            btnGetVerifyCode.enabled = true;
        }
    }

    private void OnCheckVerifyCode(bool bSuccess)
    {
        if (bSuccess)
        {
            goVerifyCodeError.SetActive(false);

            // The extra account data is an empty byte array.
            EngineUtils.CreateAccount(inputFieldTel.text, inputFieldPwd.text, Encoding.UTF8.GetBytes(string.Empty));
        }
        else
        {
            goVerifyCodeError.SetActive(true);
            btnRegister.enabled = true;
            btnRegister.GetComponentInChildren<Text>().text = "注册";
        }
    }

    private void ResetPanel()
    {
        inputFieldTel.text = string.Empty;
        inputFieldPwd.text = string.Empty;
        inputFieldVerifyCode.text = string.Empty;
        goTelError.SetActive(false);
        goPwdError.SetActive(false);
        goVerifyCodeError.SetActive(false);
        toggleAgreeProtocol.isOn = false;
        goAgreeProtocolError.SetActive(false);
    }

    private void BeginCountDown()
    {
        Text txtBtn = btnGetVerifyCode.GetComponentInChildren<Text>();

        // The label text is the countdown state: "获取验证码" means just started, "1s" means finished.
        // Trace: the first tick shows 59s, later ticks count 58s down to 1s, and the tick after 1s
        // restores the label, about 59 seconds in total.
        if (txtBtn.text == "获取验证码")
        {
            txtBtn.text = iCountDown + "s";
        }
        else if (txtBtn.text == "1s")
        {
            // With no arguments this cancels every pending Invoke on this component.
            CancelInvoke();

            iCountDown = 59;
            txtBtn.text = "获取验证码";

            btnGetVerifyCode.enabled = true;
        }
        else
        {
            iCountDown--;
            txtBtn.text = iCountDown + "s";
        }
    }

    private bool CheckTel()
    {
        if (GlobalTools.IsAllowableTel(inputFieldTel.text))
        {
            goTelError.SetActive(false);
            return true;
        }
        else
        {
            // The text is set each time because the create-account result reuses this marker with
            // another message.
            goTelError.GetComponentInChildren<Text>().text = "请输入有效的手机号码";
            goTelError.SetActive(true);
            return false;
        }
    }

    private bool CheckPassword()
    {
        string pwd = inputFieldPwd.text;

        // Length must be 8 to 20 characters inclusive; the character check runs only when the
        // length passes.
        if (pwd.Length < 8 || pwd.Length > 20)
        {
            // Unlike the phone marker, this Text is read from goPwdError itself, not from a child.
            goPwdError.transform.GetComponent<Text>().text = "密码长度不符合要求(8~20位字符)";
            goPwdError.SetActive(true);
            return false;
        }
        else if (!GlobalTools.IsAllowablePassword(pwd))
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

    private bool CheckProtocol()
    {
        if (toggleAgreeProtocol.isOn)
        {
            goAgreeProtocolError.SetActive(false);
            return true;
        }
        else
        {
            goAgreeProtocolError.SetActive(true);
            return false;
        }
    }
}
