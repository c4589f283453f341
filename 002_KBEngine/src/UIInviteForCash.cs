/*
 * Static page whose only control is a back button. The button or Escape hides the page, and the
 * prepare and reset hooks do nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using KBEngine;

public class UIInviteForCash : MonoBehaviour
{
    public Button btnBack;

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        PreparePanel();
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        ResetPanel();
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            // Escape acts like the back button.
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

    private void PreparePanel()
    {

    }

    private void ResetPanel()
    {
        
    }
}
