/*
 * Runs the login panel: it validates phone and password, logs in through EngineUtils and arms a
 * five-second timeout that any login reply cancels. Free registration reuses stored free
 * credentials or generates a phone number and random password, creates the account, and logs in
 * once creation succeeds. After login the credentials are saved and a name card requested; an
 * empty card is filled automatically for free-registration users or opens the name-card panel, and
 * a filled card loads scene 1. Engine events are attached in OnEnable and released in OnDisable.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using KBEngine;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UILogin : MonoBehaviour
{
    public InputField inputFieldTel;

    public InputField inputFieldPwd;

    public Button btnLogin;

    public Button btnFreeRegLogin;

    public Button btnForgetPwd;

    public Button btnRegister;

    public GameObject panelForgetPwd;

    public GameObject panelRegister;

    public GameObject goError;

    public GameObject panelNamecard;

    public Transform transNebula;
    /// <summary>
    /// Divisor for each nebula rotation step; PlayNebulaEffect raises it every tick so the spin
    /// slows, and the free-registration click resets it to 2.5.
    /// </summary>
    private float fRotFactor = 2.5f;

    /// <summary>
    /// True when the attempt uses free-registration credentials, including a typed phone equal to
    /// the stored free one; it decides whether code 23 restarts free registration and whether an
    /// empty name card is filled automatically.
    /// </summary>
    private bool bFreeRegLogin;

    /// <summary>
    /// Ticks per second of the nebula spin; the repeat interval is 1/20 s.
    /// </summary>
    private byte iFps = 20;

    /// <summary>
    /// Nebula ticks since the spin last started.
    /// </summary>
    private byte iExeFrameNum = 0;

    void OnEnable()
    {
        btnLogin.onClick.AddListener(OnClickLoginBtn);
        btnFreeRegLogin.onClick.AddListener(OnClickFreeRegLoginBtn);
        btnForgetPwd.onClick.AddListener(OnClickForgetPwdBtn);
        btnRegister.onClick.AddListener(OnClickRegisterBtn);

        EngineEvents.OnLoginFailed += EngineEvents_OnLoginFailed;
        EngineEvents.OnScriptVersionNotMatch += OnScriptVersionNotMatch;
        EngineEvents.OnCreateAccountResult += EngineEvents_OnCreateAccountResult;

        // Bindings find handlers by method name, so these methods must keep these exact names;
        // deregisterOut(this) in OnDisable removes all three.
        KBEngine.Event.registerOut("OnLoginSuccessfully", this, "OnLoginSuccessfully");
        KBEngine.Event.registerOut("OnReqNameCard", this, "OnReqNameCard");
        KBEngine.Event.registerOut("OnSetNameCard", this, "OnSetNameCard");

        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
    }

    void OnDisable()
    {
        btnLogin.onClick.RemoveListener(OnClickLoginBtn);
        btnFreeRegLogin.onClick.RemoveListener(OnClickFreeRegLoginBtn);
        btnForgetPwd.onClick.RemoveListener(OnClickForgetPwdBtn);
        btnRegister.onClick.RemoveListener(OnClickRegisterBtn);

        EngineEvents.OnLoginFailed -= EngineEvents_OnLoginFailed;
        EngineEvents.OnScriptVersionNotMatch -= OnScriptVersionNotMatch;
        EngineEvents.OnCreateAccountResult -= EngineEvents_OnCreateAccountResult;

        KBEngine.Event.deregisterOut(this);

        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;

        ResetPanel();
    }

    void OnClickLoginBtn()
    {
        // ********** 判断逻辑 **********
        string sTel = inputFieldTel.text;
        string sPwd = inputFieldPwd.text;

        if (!GlobalTools.IsAllowableTel(sTel))
        {
            goError.transform.GetComponent<Text>().text = "请输入有效的手机号码";
            goError.SetActive(true);
            return;
        }

        if (sPwd.Length < 8 || sPwd.Length > 20)
        {
            goError.transform.GetComponent<Text>().text = "密码长度不符合要求(8~20位字符)";
            goError.SetActive(true);
            return;
        }

        if (!GlobalTools.IsAllowablePassword(sPwd))
        {
            goError.transform.GetComponent<Text>().text = "密码格式错误(不允许有中文符号)";
            goError.SetActive(true);
            return;
        }

        // ********** 开始登录 **********
        bFreeRegLogin = sTel == GlobalPrefs.GetFreeRegLoginTelOrPwd(true);
        goError.SetActive(false);
        btnLogin.enabled = false;
        btnLogin.GetComponentInChildren<Text>().text = "正在登录...";

        // The result arrives in OnLoginSuccessfully or EngineEvents_OnLoginFailed, both of which
        // cancel the timeout armed next.
        EngineUtils.Login(sTel, sPwd, Encoding.UTF8.GetBytes(string.Empty));

        // 如果5秒内没有回包则判定为网络不通
        Invoke("CheckYourNetwork", 5f);
    }

    void OnClickFreeRegLoginBtn()
    {
        transNebula.gameObject.SetActive(true);
        iExeFrameNum = 0;
        fRotFactor = 2.5f;
        // Starts the spin at once, then repeats every 0.05 s until PlayNebulaEffect cancels it.
        InvokeRepeating("PlayNebulaEffect", 0f, 1f/iFps);

        bFreeRegLogin = true;
        string sTel = GlobalPrefs.GetFreeRegLoginTelOrPwd(true);
        string sPwd = GlobalPrefs.GetFreeRegLoginTelOrPwd(false);

        // Stored credentials are reused only when both are present; otherwise the new phone is 4
        // plus digits 2 to 11 of the 13-digit millisecond timestamp, so 1234567890123 gives
        // 42345678901, and the creation result, not this method, triggers the login.
        if (sTel != string.Empty && sPwd != string.Empty)
        {
            FillTelAndPwd(sTel, sPwd);
            OnClickLoginBtn();
        }
        else
        {
            // 创建账号, 手机号规则: 4 + 10位时间戳
            string sNewTel = "4" + GlobalTools.GetUnixTimestamp13().ToString().Substring(1, 10);
            string sNewPwd = string.Empty;
            const string sChar = "23456789abcdefghijkmnpqrstuvwxyz";
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                byte[] rndBytes = new byte[8];
                rng.GetBytes(rndBytes);
                // Each random byte picks one of the 32 characters by modulo; 256 is a multiple of
                // 32, so every character is equally likely.
                for (int i = 0; i < 8; i++)
                {
                    sNewPwd += sChar[rndBytes[i] % sChar.Length];
                }
            }
            EngineUtils.CreateAccount(sNewTel, sNewPwd, Encoding.UTF8.GetBytes(string.Empty));

            // The fields are filled after creation is requested;
            // EngineEvents_OnCreateAccountResult reads them back to store and log in.
            FillTelAndPwd(sNewTel, sNewPwd);
        }
    }

    void OnClickForgetPwdBtn()
    {
        panelForgetPwd.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnClickRegisterBtn()
    {
        panelRegister.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnClickMdlDlg1Btn(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG23)
        {
            btnLogin.enabled = true;
            btnLogin.GetComponentInChildren<Text>().text = "登录";

            // Cancels all pending invokes, including the login timeout, before opening the
            // website.
            CancelInvoke();

            Application.OpenURL(GlobalData.sAppWebsite);
        }
    }

    /// <summary>
    /// Saves the typed credentials for auto-login with auto-login switched off, then requests the
    /// name card; the reply arrives in OnReqNameCard.
    /// </summary>
    public void OnLoginSuccessfully(ulong rndUUID, Account account)
    {
        CancelInvoke();

        GlobalPrefs.SetAutoLoginTelAndPwd(inputFieldTel.text, inputFieldPwd.text);
        GlobalPrefs.SetAutoLogin(false);

        KBEngine.Event.fireIn("ReqNameCard", new object[] { inputFieldTel.text, inputFieldPwd.text });
    }

    /// <summary>
    /// Code 23 on a free-registration attempt discards the stored free credentials and restarts
    /// free registration, which creates a fresh account; that path returns early, leaving the login
    /// button disabled.
    /// </summary>
    public void EngineEvents_OnLoginFailed(UInt16 errorCode)
    {
        CancelInvoke();

        Text txtError = goError.transform.GetComponent<Text>();
        if (errorCode == 6)
        {
            txtError.text = "密码错误哦~";
        }
        else if (errorCode == 23)
        {
            if (bFreeRegLogin)
            {
                GlobalPrefs.SetFreeRegLoginTelAndPwd(string.Empty, string.Empty);
                OnClickFreeRegLoginBtn();
                return;
            }
            else
            {
                txtError.text = "此手机号码尚未注册";
            }
        }
        else
        {
            txtError.text = "登录失败，ERROR=" + KBEngineApp.app.serverErr(errorCode);
        }

        goError.SetActive(true);

        btnLogin.enabled = true;
        btnLogin.GetComponentInChildren<Text>().text = "登录";
    }

    public void OnScriptVersionNotMatch(string verInfo, string serverVerInfo)
    {
        GameObject objPrefabMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject;
        // Parented to this panel's parent, so hiding this panel does not hide the dialog; its
        // button is handled as DLG23.
        GameObject goMdlDlg1 = Instantiate(objPrefabMdlDlg1, transform.parent);
        goMdlDlg1.GetComponent<MdlDlg1Ctl>().Show("新版本来了", "<color=#000000ff>请前往与灵App官方网站下载并安装最新版本登录，谢谢~</color>\n官网链接：www.norbedex.example", "<color=#ff0027ff>立即前往</color>", DlgDef.DLG23, false);
    }

    public void OnReqNameCard(NAME_CARD nameCard, uint iServerTime)
    {
        GlobalData.nameCard = nameCard;

        // 初始化服务器时间
        GlobalTools.InitServerTime(iServerTime);

        // An empty userID takes the setup path; any other value goes straight to scene 1.
        if (GlobalData.nameCard.userID == string.Empty)
        {
            if (bFreeRegLogin)
            {
                string[] avatarList = new string[] {
                    "https://avatars.example/free_reg_avatar_1.png",
                    "https://avatars.example/free_reg_avatar_2.png",
                    "https://avatars.example/free_reg_avatar_3.png",
                    "https://avatars.example/free_reg_avatar_4.png",
                    "https://avatars.example/free_reg_avatar_5.png",
                    "https://avatars.example/free_reg_avatar_6.png",
                    "https://avatars.example/free_reg_avatar_7.png",
                    "https://avatars.example/free_reg_avatar_8.png"
                };

                System.Random ra = new System.Random();
                // Next(0, 8) returns 0 to 7, one index per avatar.
                GlobalData.avatarFilePath = avatarList[ra.Next(0, 8)];

                // Reads the phone OnLoginSuccessfully just saved; the name takes its last four
                // digits, so 42345678901 gives 8901.
                string sTel = GlobalPrefs.GetAutoLoginTelOrPwd(true);
                string sName = "客户" + sTel.Substring(sTel.Length - 4, 4);

                byte iGender = (byte)SexType.Girl;

                // The birthday defaults to today, written year.month.day without zero padding, and
                // also becomes BirthdayPicker's selection.
                BirthdayPicker.iCurSelYear = DateTime.Now.Year;
                BirthdayPicker.iCurSelMonth = DateTime.Now.Month;
                BirthdayPicker.iCurSelDay = DateTime.Now.Day;
                string sBirthday = BirthdayPicker.iCurSelYear + "."
                                         + BirthdayPicker.iCurSelMonth + "."
                                         + BirthdayPicker.iCurSelDay;

                // Uses the province and city currently selected in AreaPicker.
                string sArea = GlobalArea.Province[AreaPicker.iCurSelProvince] + "-" + GlobalArea.City[AreaPicker.iCurSelProvince][AreaPicker.iCurSelCity];

                string sIntro = "谢谢你的关注";

                // The reply arrives in OnSetNameCard, which loads scene 1.
                KBEngine.Event.fireIn("SetNameCard", new object[] { sName, iGender, sBirthday, sArea, sIntro });
            }
            else
            {
                btnLogin.enabled = true;
                btnLogin.GetComponentInChildren<Text>().text = "登录";

                panelNamecard.SetActive(true);
                gameObject.SetActive(false);
            }
        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }

    void EngineEvents_OnCreateAccountResult(UInt16 retcode, byte[] datas)
    {
        // Code 7 reruns OnClickFreeRegLoginBtn, other non-zero codes are only logged, and 0 stores
        // the filled credentials as the free ones and logs in.
        if (retcode == 7)
        {
            OnClickFreeRegLoginBtn();
        }
        else if (retcode != 0)
        {
            Debug.LogErrorFormat("注册帐号错误, error={0}", KBEngineApp.app.serverErr(retcode));
        }
        else
        {
            GlobalPrefs.SetFreeRegLoginTelAndPwd(inputFieldTel.text, inputFieldPwd.text);
            OnClickLoginBtn();
        }
    }

    /// <summary>
    /// Stores the card and server time as OnReqNameCard does, then loads scene 1.
    /// </summary>
    public void OnSetNameCard(NAME_CARD nameCard, uint iServerTime)
    {
        GlobalData.nameCard = nameCard;

        // 初始化服务器时间
        GlobalTools.InitServerTime(iServerTime);

        SceneManager.LoadScene(1);
    }

    public void FillTelAndPwd(string sTel, string sPwd)
    {
        inputFieldTel.text = sTel;
        inputFieldPwd.text = sPwd;
    }

    void ResetPanel()
    {
        // Cancels all pending invokes, both the login timeout and the nebula spin.
        CancelInvoke();
    }

    /// <summary>
    /// Runs only if no login reply cancelled it within 5 seconds; restores the button and shows the
    /// connection error.
    /// </summary>
    void CheckYourNetwork()
    {
        btnLogin.enabled = true;
        btnLogin.GetComponentInChildren<Text>().text = "登录";

        goError.transform.GetComponent<Text>().text = "无法连接服务器，请检查您的网络连接";
        goError.SetActive(true);
    }

    void PlayNebulaEffect()
    {
        // Each tick turns 18.75/fRotFactor degrees: 7.5 on the first, 18.75/2.75 ≈ 6.8 on the
        // second, down to 18.75/9.75 ≈ 1.9 on the 30th.
        transNebula.Rotate(Vector3.forward, 18.75f/fRotFactor);
        fRotFactor += 0.25f;
        
        iExeFrameNum++;
        
        // 播放 1.5 秒
        if (iExeFrameNum >= iFps * 1.5f)
        {
            // iFps * 1.5 is 30 ticks, which is 1.5 s at 20 ticks per second.
            CancelInvoke("PlayNebulaEffect");
        }
    }
}
