/*
 * Contact page that opens the address in GlobalData.sAppWebsite through Application.OpenURL. The
 * back button or Escape hides it. Button listeners are added on enable and removed on disable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITalkToPelveVex : MonoBehaviour
{
    public Button btnBack;
    public Button btnWebSite;

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnWebSite.onClick.AddListener(OnClickWebSiteBtn);
        PreparePanel();
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnWebSite.onClick.RemoveListener(OnClickWebSiteBtn);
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

    private void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    private void OnClickWebSiteBtn()
    {
        // The address is read when the button is clicked, so later changes to sAppWebsite take
        // effect without reopening the page.
        Application.OpenURL(GlobalData.sAppWebsite);
    }

    private void PreparePanel()
    {

    }

    private void ResetPanel()
    {

    }
}
