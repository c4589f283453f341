/*
 * While enabled, reacts to server kicks, network changes and loss of the NIM link by showing a
 * dialog, showing a status banner or returning to the first scene. Every static event subscribed
 * in OnEnable is removed in OnDisable.
 */
using System;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CApplyMgr : MonoBehaviour
{
    public GameObject imgNetworkError = null;

    private void OnEnable()
    {
        EngineEvents.OnKicked += OnKicked;
        CAppMgr.OnNetworkChanged += OnNetworkChanged;
        CAppMgr.OnNIMLinkChanged += OnNIMLinkChanged;
        DlgEvents.OnClickMdlDlg1Btn += OnClickMdlDlg1Btn;
    }

    private void OnDisable()
    {
        EngineEvents.OnKicked -= OnKicked;
        CAppMgr.OnNetworkChanged -= OnNetworkChanged;
        CAppMgr.OnNIMLinkChanged -= OnNIMLinkChanged;
        DlgEvents.OnClickMdlDlg1Btn -= OnClickMdlDlg1Btn;
    }

    private void OnClickMdlDlg1Btn(UInt16 dlgNo)
    {
        // Only the two dialogs that OnKicked opens are handled. Auto-login is turned off before
        // logging out.
        if (dlgNo == DlgDef.DLG22 || dlgNo == DlgDef.DLG42)
        {
            GlobalPrefs.SetAutoLogin(false);
            GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
        }
    }

    void OnNetworkChanged(bool bOk)
    {
        if (!bOk)
        {
            // The banner says it is reconnecting when the device still has network, and that the
            // connection is lost when it has none. A true value leaves the banner unchanged.
            if (GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().IsDeviceNetworking())
            {
                imgNetworkError.GetComponentInChildren<Text>().text = "断线重连中...";
            }
            else
            {
                imgNetworkError.GetComponentInChildren<Text>().text = "网络连接已断开";
            }
            imgNetworkError.SetActive(true);
        }
    }

    void OnNIMLinkChanged(bool bLinked)
    {
        if (bLinked)
        {
        }
        else
        {
            // Losing the NIM link loads build scene 0.
            SceneManager.LoadScene(0);
        }
    }

    public void OnKicked(UInt16 failedCode)
    {
        // Network checking stops for every code. Codes other than 9 and 11 do nothing more.
        GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().StopCheckNetwork();

        // Code 9 shows the other-device login warning and code 11 the maintenance notice. Each
        // dialog is tagged with a number that OnClickMdlDlg1Btn recognises.
        if (failedCode == 9)
        {
            GameObject prefab = (Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject);
            GameObject mdl = GameObject.Instantiate(prefab, this.transform);
            mdl.GetComponent<MdlDlg1Ctl>().Show("警告", "您的帐号已在其它设备登录，如非本人操作，密码可能已泄露，请立即修改！", "确定", DlgDef.DLG22, true);
        }
        else if (failedCode == 11)
        {
            GameObject prefab = (Resources.Load("Dialogs/Prefab_MdlDlg1", typeof(GameObject)) as GameObject);
            GameObject mdl = GameObject.Instantiate(prefab, this.transform);
            mdl.GetComponent<MdlDlg1Ctl>().Show("通知", "与灵服务器正在维护，请稍后登录，谢谢支持！", "确定", DlgDef.DLG42, true);
        }
    }
}
