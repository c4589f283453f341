/*
 * Account settings page that opens the binding, name-card and about sub-panels. It also asks for
 * confirmation before changing the password or logging out. Each confirmation dialog carries a
 * number (DLG7 or DLG8), and OnClickMdlDlg2BtnRight acts only on its own numbers. Both confirmed
 * actions log out through the CAppMgr on the object named "AppMgr(Clone)".
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UISettingC : MonoBehaviour
{
    public GameObject panelBindTel;
    public GameObject panelModifyNamecard;
    public GameObject panelAboutPelveVex;
    public Button btnBack;
    public Button btnBindTel;
    public Text txtCurBindTel;
    public Button btnModifyPwd;
    public Button btnModifyNameCard;
    public Button btnAboutPelveVex;
    public Button btnExitLogin;

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnBindTel.onClick.AddListener(OnClickBindTelBtn);
        btnModifyPwd.onClick.AddListener(OnClickModifyPwdBtn);
        btnModifyNameCard.onClick.AddListener(OnClickModifyNameCardBtn);
        btnAboutPelveVex.onClick.AddListener(OnClickAboutPelveVexBtn);
        btnExitLogin.onClick.AddListener(OnClickExitLoginBtn);
        // DlgEvents is a shared static event, so this handler receives right-button clicks from
        // every MdlDlg2. It must be removed in OnDisable to stop a hidden page from acting on
        // them.
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
        PreparePanel();
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnBindTel.onClick.RemoveListener(OnClickBindTelBtn);
        btnModifyPwd.onClick.RemoveListener(OnClickModifyPwdBtn);
        btnModifyNameCard.onClick.RemoveListener(OnClickModifyNameCardBtn);
        btnAboutPelveVex.onClick.RemoveListener(OnClickAboutPelveVexBtn);
        btnExitLogin.onClick.RemoveListener(OnClickExitLoginBtn);
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
        ResetPanel();
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            // Escape closes this page only when none of the three sub-panels is open, leaving the
            // key to whichever sub-panel is shown.
            if (Input.GetKeyDown(KeyCode.Escape) && !panelAboutPelveVex.activeSelf && !panelModifyNamecard.activeSelf && !panelBindTel.activeSelf)
            {
                OnClickBackBtn();
            }
        }
    }

    private void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    private void OnClickBindTelBtn()
    {
        if (GlobalTools.IsBindTel())
        {
            GameObject goInfoTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goTmpInfoTips = Instantiate(goInfoTips, transform);
            goTmpInfoTips.GetComponent<ErrorTipsCtl>().Show("您已绑定手机号码", 0.125f, 1f, 0.25f);
        }
        else
        {
            panelBindTel.SetActive(true);
        }
    }

    private void OnClickModifyPwdBtn()
    {
        // An unbound account is sent to phone binding first, because changing the password is
        // offered only after binding.
        if (!GlobalTools.IsBindTel())
        {
            panelBindTel.SetActive(true);
        }
        else
        {
            GameObject goMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
            GameObject goTmpMdlDlg2 = Instantiate(goMdlDlg2, transform);
            goTmpMdlDlg2.GetComponent<MdlDlg2Ctl>().Show("提示", "修改密码将退出登录，要继续吗？", "取消", "继续", DlgDef.DLG7, true);
        }
    }

    private void OnClickModifyNameCardBtn()
    {
        panelModifyNamecard.SetActive(true);
    }

    private void OnClickAboutPelveVexBtn()
    {
        panelAboutPelveVex.SetActive(true);
    }
    private void OnClickExitLoginBtn()
    {
        GameObject goMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject;
        GameObject goTmpMdlDlg2 = Instantiate(goMdlDlg2, transform);
        goTmpMdlDlg2.GetComponent<MdlDlg2Ctl>().Show("quanotra", "要退出登录吗？", "取消", "确定", DlgDef.DLG8, true);
    }

    private void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG8)
        {
            // Logging out clears the saved phone and password as well as disabling auto-login, so
            // the next start needs a full login.
            GlobalPrefs.SetAutoLoginTelAndPwd(string.Empty, string.Empty);
            GlobalPrefs.SetAutoLogin(false);
            GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
        }
        else if (dlgNo == DlgDef.DLG7)
        {
            // A password change keeps the saved credentials but disables auto-login. The flag
            // tells the start scene that this logout came from a password change.
            GlobalPrefs.SetAutoLogin(false);
            GlobalData.bLoadStartSceneByModifyPwd = true;
            GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
        }
    }

    /// <summary>
    /// Public so that other code can refresh the text after a phone is bound. A bound account shows
    /// the stored value returned by GetAutoLoginTelOrPwd(true).
    /// </summary>
    public void RefreshBindTelBtn()
    {
        if (GlobalTools.IsBindTel())
        {
            this.txtCurBindTel.text = GlobalPrefs.GetAutoLoginTelOrPwd(true);
        }
        else
        {
            this.txtCurBindTel.text = "未绑定";
        }
    }

    private void PreparePanel()
    {
        RefreshBindTelBtn();
    }

    private void ResetPanel()
    {

    }
}
