/*
 * Sets up the start scene. It creates the two prefab instances once, guarded by GlobalData flags.
 * It shows the reset-password panel when the scene was loaded for that. With both saved
 * credentials present, it either loads scene 1 at once for auto-login or pre-fills the login
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//
// CStartMgr.cs
// 游戏开始Scene的页面跳转
//
public class CStartMgr : MonoBehaviour
{
    public GameObject prefabClientApp;
    public GameObject prefabAppMgr;
    public GameObject panelLogin;//登录页
    public GameObject panelForgetPwd;//重置密码页
    public GameObject panelNameCard;//名片页(转场页)
    public InputField inputFieldTel;
    public InputField inputFieldPwd;


    private void Awake()
    {
        // While a flag stays set, a later Awake does not create a second copy.
        if (!GlobalData.bHasCreatedClientApp)
        {
            Instantiate(prefabClientApp, null);
            GlobalData.bHasCreatedClientApp = true;
        }
        if (!GlobalData.bHasCreatedAppMgr)
        {
            Instantiate(prefabAppMgr, null);
            GlobalData.bHasCreatedAppMgr = true;
        }

        if (GlobalData.bLoadStartSceneByModifyPwd)
        {
            panelForgetPwd.SetActive(true);
            panelLogin.SetActive(false);
            // Cleared so that a later normal load of this scene opens on the login panel.
            GlobalData.bLoadStartSceneByModifyPwd = false;
        }

        string sTelNum = GlobalPrefs.GetAutoLoginTelOrPwd(true);
        string sPwd = GlobalPrefs.GetAutoLoginTelOrPwd(false);
        if (sTelNum != string.Empty && sPwd != string.Empty)
        {
            if (GlobalPrefs.IsAutoLogin())
            {
                SceneManager.LoadScene(1);
            }
            else
            {
                inputFieldTel.text = sTelNum;
                inputFieldPwd.text = sPwd;
            }
        }
    }
}
