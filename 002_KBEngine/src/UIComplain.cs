/*
 * Hides its own GameObject when the OK button is clicked, with the listener attached only while
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComplain : MonoBehaviour 
{
    public Button btnOk;

    void OnEnable()
    {
        btnOk.onClick.AddListener(OnClickOkBtn);
    }

    void OnDisable()
    {
        btnOk.onClick.RemoveListener(OnClickOkBtn);
    }

    void OnClickOkBtn()
    {
        gameObject.SetActive(false);
    }
}
