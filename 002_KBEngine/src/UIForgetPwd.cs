/*
 * Drives a password-reset panel: the user enters a phone number, requests a verification code,
 * types a new password and the code, then presses OK. OK validates locally and asks PreLogin to
 * check the code; on success it logs in with the phone and an empty password, and a login failure
 * with code 6 calls PreLogin.ResetPassword, whose success shows a dialog that leads back to the
 * login panel. Server replies arrive through handlers attached in OnEnable and detached in
 * OnDisable, so only the visible panel reacts. Hiding the panel clears its fields and error
 * markers.
 */
using System.Text;
using KBEngine;
using PRELOGIN;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIForgetPwd : MonoBehaviour
{
    public Button btnBack;

    public InputField inputFieldTel;

    public GameObject goTelError;

    public InputField inputFieldPwd;

    public GameObject goPwdError;

    public Button btnEye;

    public InputField inputFieldVerifyCode;

    public GameObject goVerifyCodeError;

    public Button btnGetVerifyCode;

    public Button btnOk;

    public GameObject panelLogin;

    /// <summary>
    /// Seconds shown on the verification-code button; BeginCountDown lowers it each tick and
    /// restores 59 when the countdown ends.
    /// </summary>
    private int iCountDown = 59;

    /// <summary>
    /// Focus and press triggers are added once here rather than in OnEnable, so hide/show cycles do
    /// not add them again, unlike the click and value listeners.
    /// </summary>
    void Start()
    {
        GlobalTools.AddTriggersListener(inputFieldTel.gameObject, EventTriggerType.Deselect, OnEndEditTel);
        GlobalTools.AddTriggersListener(inputFieldPwd.gameObject, EventTriggerType.Deselect, OnEndEditPwd);
        GlobalTools.AddTriggersListener(btnEye.gameObject, EventTriggerType.PointerDown, OnBeginPressEyeBtn);
        GlobalTools.AddTriggersListener(btnEye.gameObject, EventTriggerType.PointerUp, OnEndPressEyeBtn);
    }

    /// <summary>
    /// Each listener added here has a matching removal in OnDisable; without it every re-show would
    /// run the handlers one extra time.
    /// </summary>
    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnGetVerifyCode.onClick.AddListener(OnClickGetVerifyCodeBtn);
        btnOk.onClick.AddListener(OnClickOkBtn);

        inputFieldTel.onValueChanged.AddListener(OnValueChangedTel);
        inputFieldPwd.onValueChanged.AddListener(OnValueChangedPwd);
        inputFieldVerifyCode.onValueChanged.AddListener(OnValueChangedVerifyCode);

        SocketEvents.OnReqVerifyCode += OnReqVerifyCode;
        SocketEvents.OnCheckVerifyCode += OnCheckVerifyCode;
        SocketEvents.OnResetPassword += OnResetPassword;

        EngineEvents.OnLoginFailed += EngineEvents_OnLoginFailed;
        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnGetVerifyCode.onClick.RemoveListener(OnClickGetVerifyCodeBtn);
        btnOk.onClick.RemoveListener(OnClickOkBtn);

        inputFieldTel.onValueChanged.RemoveListener(OnValueChangedTel);
        inputFieldPwd.onValueChanged.RemoveListener(OnValueChangedPwd);
        inputFieldVerifyCode.onValueChanged.RemoveListener(OnValueChangedVerifyCode);

        SocketEvents.OnReqVerifyCode -= OnReqVerifyCode;
        SocketEvents.OnCheckVerifyCode -= OnCheckVerifyCode;
        SocketEvents.OnResetPassword -= OnResetPassword;

        EngineEvents.OnLoginFailed -= EngineEvents_OnLoginFailed;
        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;

        // Runs after the value listeners are detached, so clearing the fields does not fire the
        // validation handlers.
        ResetPanel();
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickBackBtn();
            }
        }
    }

    void OnClickBackBtn()
    {
        panelLogin.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnClickGetVerifyCodeBtn()
    {
        if (CheckTel())
        {
            // Stays disabled until OnReqVerifyCode reports failure or the countdown finishes,
            // which blocks repeat requests.
            btnGetVerifyCode.enabled = false;
            PreLogin.SendVerifyCode(inputFieldTel.text);
        }
    }

    void OnClickOkBtn()
    {
        // Both checks run before being combined, so each field shows its own error marker; the
        // code itself is left to the server check.
        bool bTelCheck = CheckTel();
        bool bPwdCheck = CheckPassword();

        if (bTelCheck && bPwdCheck)
        {
            // OK stays disabled with a waiting label until a reply handler restores it: a failed
            // code check, a login failure other than code 6, or the reset reply.
            btnOk.enabled = false;
            btnOk.GetComponentInChildren<Text>().text = "请稍后...";

            PreLogin.CheckVerifyCode(inputFieldTel.text, inputFieldVerifyCode.text);
        }
    }

    /// <summary>
    /// Only the reset-success dialog (DLG5) returns to the login panel; other dialog numbers are
    /// ignored.
    /// </summary>
    void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG5)
        {
            panelLogin.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Leaving an empty field skips validation, so tabbing through blank fields shows no error.
    /// </summary>
    void OnEndEditTel(BaseEventData arg0)
    {
        if (inputFieldTel.text.Length > 0)
        {
            CheckTel();
        }
    }

    void OnEndEditPwd(BaseEventData arg0)
    {
        if (inputFieldPwd.text.Length > 0)
        {
            CheckPassword();
        }
    }

    /// <summary>
    /// While the eye button is held the password shows as plain text; reassigning the text after
    /// changing contentType makes the field redraw its characters in the new mode.
    /// </summary>
    void OnBeginPressEyeBtn(BaseEventData arg0)
    {
        inputFieldPwd.contentType = InputField.ContentType.Standard;
        string oldTxt = inputFieldPwd.text;
        inputFieldPwd.text = string.Empty;
        inputFieldPwd.text = oldTxt;
    }

    void OnEndPressEyeBtn(BaseEventData arg0)
    {
        inputFieldPwd.contentType = InputField.ContentType.Password;
        string oldTxt = inputFieldPwd.text;
        inputFieldPwd.text = string.Empty;
        inputFieldPwd.text = oldTxt;
    }

    void OnValueChangedTel(string sTel)
    {
        // Validates as soon as 11 characters are typed, without waiting for focus to leave the
        // field.
        if (sTel.Length == 11)
        {
            CheckTel();
        }
    }

    void OnValueChangedPwd(string sPwd)
    {
        // Revalidates from 8 characters, the minimum CheckPassword accepts, so the error clears
        // once a valid password is long enough.
        if (sPwd.Length >= 8)
        {
            CheckPassword();
        }
    }

    void OnValueChangedVerifyCode(string sVerifyCode)
    {
        // Hides the code error at exactly 6 characters; other lengths leave the marker as it was.
        if (inputFieldVerifyCode.text.Length == 6)
        {
            goVerifyCodeError.SetActive(false);
        }
    }

    /// <summary>
    /// This login follows a successful code check and uses an empty password; code 6 continues to
    /// the reset request and keeps OK disabled, code 23 shows the unregistered-phone error, and any
    /// other code only restores OK.
    /// </summary>
    void EngineEvents_OnLoginFailed(ushort errorCode)
    {
        switch (errorCode)
        {
            case 6:
                PreLogin.ResetPassword(inputFieldTel.text, inputFieldPwd.text);
                break;
            case 23:
                goTelError.GetComponentInChildren<Text>().text = "此手机号码尚未注册";
                goTelError.SetActive(true);
                btnOk.enabled = true;
                btnOk.GetComponentInChildren<Text>().text = "确定";
                break;
            default:
                btnOk.enabled = true;
                btnOk.GetComponentInChildren<Text>().text = "确定";
                break;
        }
    }

    void OnReqVerifyCode(bool bSuccess)
    {
        if (bSuccess)
        {
            // Calls BeginCountDown immediately and then every second until it cancels itself.
            InvokeRepeating("BeginCountDown", 0f, 1f);
        }
        else
        {
            btnGetVerifyCode.enabled = true;
        }
    }

    void OnCheckVerifyCode(bool bSuccess)
    {
        if (bSuccess)
        {
            goVerifyCodeError.SetActive(false);
            // The outcome comes back through EngineEvents_OnLoginFailed, where code 6 is the case
            // that proceeds to ResetPassword.
            EngineUtils.Login(inputFieldTel.text, string.Empty, Encoding.UTF8.GetBytes(string.Empty));
        }
        else
        {
            goVerifyCodeError.SetActive(true);
            btnOk.enabled = true;
            btnOk.GetComponentInChildren<Text>().text = "确定";
        }
    }

    void OnResetPassword(bool bSuccess)
    {
        if (bSuccess)
        {
            // The dialog is parented to this panel and tagged DLG5, so its button routes through
            // OnClickMdlDlg1Btn back to the login panel.
            GameObject objPrefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
            GameObject goMdlDlg1 = Instantiate(objPrefabMdlDlg1, transform);
            goMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("设置成功", "这次要记住了哟~", "嗯, 好", DlgDef.DLG5, true);
        }

        // OK is re-enabled on both success and failure.
        btnOk.enabled = true;
        btnOk.GetComponentInChildren<Text>().text = "确定";
    }

    void ResetPanel()
    {
        inputFieldTel.text = string.Empty;
        inputFieldPwd.text = string.Empty;
        inputFieldVerifyCode.text = string.Empty;

        goTelError.SetActive(false);
        goPwdError.SetActive(false);
        goVerifyCodeError.SetActive(false);
    }

    /// <summary>
    /// The button label holds the countdown state: the default label starts it at 59s, 1s ends it,
    /// and anything else decrements. Trace: tick 0 shows 59s, ticks 1 to 58 show 58s down to 1s,
    /// and tick 59 cancels the repeat, resets iCountDown and re-enables the button.
    /// </summary>
    void BeginCountDown()
    {
        Text btnText = btnGetVerifyCode.GetComponentInChildren<Text>();
        if (btnText.text == "获取验证码")
        {
            btnText.text = iCountDown + "s";
        }
        else if (btnText.text == "1s")
        {
            // With no name this cancels every pending invoke on the component, which here is only
            // the countdown.
            CancelInvoke();
            iCountDown = 59;
            btnText.text = "获取验证码";
            btnGetVerifyCode.enabled = true;
        }
        else
        {
            iCountDown--;
            btnText.text = iCountDown + "s";
        }
    }

    /// <summary>
    /// Returns whether GlobalTools accepts the phone text and shows or hides the phone error marker
    /// to match.
    /// </summary>
    bool CheckTel()
    {
        if (GlobalTools.IsAllowableTel(inputFieldTel.text))
        {
            goTelError.SetActive(false);
            return true;
        }
        else
        {
            goTelError.GetComponentInChildren<Text>().text = "请输入有效的手机号码";
            goTelError.SetActive(true);
            return false;
        }
    }

    /// <summary>
    /// Length is checked first, 8 to 20 inclusive, so a 7-character password reports the length
    /// error even if its characters would also be rejected.
    /// </summary>
    bool CheckPassword()
    {
        string sPassword = inputFieldPwd.text;
        if (sPassword.Length < 8 || sPassword.Length > 20)
        {
            goPwdError.transform.GetComponent<Text>().text = "密码长度不符合要求(8~20位字符)";
            goPwdError.SetActive(true);
            return false;
        }
        else if (!GlobalTools.IsAllowablePassword(sPassword))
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
