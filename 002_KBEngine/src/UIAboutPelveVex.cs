/*
 * Settings-style page whose two buttons open one shared protocol panel, passing it either the user
 * or the privacy type. Back and Escape hide this page. Button listeners are added in OnEnable and
 * removed in OnDisable, so re-enabling the page never stacks duplicate handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAboutPelveVex : MonoBehaviour
{
    public GameObject panelShowProtocol;
    public Button btnBack;
    public Button btnUserProtocol;
    public Button btnPrivacyProtocol;

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnUserProtocol.onClick.AddListener(OnClickUserProtocolBtn);
        btnPrivacyProtocol.onClick.AddListener(OnClickPrivacyProtocolBtn);
        PreparePanel();
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnUserProtocol.onClick.RemoveListener(OnClickUserProtocolBtn);
        btnPrivacyProtocol.onClick.RemoveListener(OnClickPrivacyProtocolBtn);
        ResetPanel();
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            // Escape is ignored while the protocol panel is open, so the key closes only this page
            // once that panel has been hidden.
            if (Input.GetKeyDown(KeyCode.Escape) && !panelShowProtocol.activeSelf)
            {
                OnClickBackBtn();
            }
        }
    }

    private void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    private void OnClickUserProtocolBtn()
    {
        // The panel is activated before ShowProtocol is called, so its UserProtocolCtl receives
        // the type while already visible.
        panelShowProtocol.SetActive(true);
        panelShowProtocol.GetComponent<UserProtocolCtl>().ShowProtocol(UserProtocolCtl.ProtocolType.User);
    }

    private void OnClickPrivacyProtocolBtn()
    {
        panelShowProtocol.SetActive(true);
        panelShowProtocol.GetComponent<UserProtocolCtl>().ShowProtocol(UserProtocolCtl.ProtocolType.Privacy);
    }

    private void PreparePanel()
    {

    }

    private void ResetPanel()
    {
        
    }
}
