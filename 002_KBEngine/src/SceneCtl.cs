/*
 * When the start scene loads, creates the client and app-manager prefabs once per run and may show
 * the password-reset panel. It then either prefills saved credentials or loads scene 1 for
 * auto-login.
 */
using UnityEngine;
using UnityEngine.UI;

using NIM;

public class SceneCtl : MonoBehaviour {
    public GameObject prefabClientApp;
    public GameObject prefabAppMgr;

    public GameObject panelLogin;
    public GameObject panelForgetPwd;
    public GameObject panelNameCard;

    public InputField inputFieldTel;
    public InputField inputFieldPwd;

    void Awake() {
        // Each GlobalData flag is set right after its instantiation, so reloading this scene never
        // creates a second copy.
        if (!GlobalData.bHasCreatedClientApp) {
            Instantiate(prefabClientApp);
            GlobalData.bHasCreatedClientApp = true;
        }

        if (!GlobalData.bHasCreatedAppMgr) {
            Instantiate(prefabAppMgr);
            GlobalData.bHasCreatedAppMgr = true;
        }

        if (GlobalData.bLoadStartSceneByModifyPwd) {
            panelForgetPwd.SetActive(true);
            panelLogin.SetActive(false);

            GlobalData.bLoadStartSceneByModifyPwd = false;
        }

        // "NULL" marks a missing key; only a stored phone plus password counts, and only the exact
        // string "true" triggers auto-login.
        string sTel = PlayerPrefs.GetString("sTel", "NULL");
        string sPwd = PlayerPrefs.GetString("sPwd", "NULL");
        string sCanAutoLogin = PlayerPrefs.GetString("sCanAutoLogin", "NULL");
        if (sTel != "NULL" && sPwd != "NULL") {
            if (sCanAutoLogin != "true") {
                inputFieldTel.text = sTel;
                inputFieldPwd.text = sPwd;
            }
            else {
                UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            }
        }
    }
}
