using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the registration-success panel; its OK button hides this panel and returns to the login
/// panel, with the listener attached only while enabled.
/// </summary>
public class UIRegisterSuccess : MonoBehaviour
{
    public Button btnOk;

    public GameObject panelLogin;

    // Use this for initialization
    void OnEnable()
    {
        btnOk.onClick.AddListener(OnClickOkBtn);
    }

    void OnDisable()
    {
        btnOk.onClick.RemoveListener(OnClickOkBtn);
    }

    private void OnClickOkBtn()
    {
        panelLogin.SetActive(true);
        gameObject.SetActive(false);
    }
}
