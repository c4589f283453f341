/*
 * Runs the level and registration-fee page. The level-up button asks the server for the fee list
 * through KBEngine, and the reply opens the level-up panel with that data. The return-fee button
 * only opens its panel. Escape closes the page only when neither sub-panel is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UILvAndRegFee : MonoBehaviour
{
    public GameObject panelLevelUp;
    public GameObject panelReturnRegFee;
    public Button btnBack;
    public Button btnLevelUp;
    public Button btnReturnRegFee;

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnLevelUp.onClick.AddListener(OnClickLevelUpBtn);
        btnReturnRegFee.onClick.AddListener(OnClickReturnRegFeeBtn);
        KBEngine.Event.registerOut("OnGetApplyFee", this, "OnGetApplyFee");
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnLevelUp.onClick.RemoveListener(OnClickLevelUpBtn);
        btnReturnRegFee.onClick.RemoveListener(OnClickReturnRegFeeBtn);
        KBEngine.Event.deregisterOut(this);
    }

    void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape) && 
            !panelLevelUp.activeSelf && !panelReturnRegFee.activeSelf) {
            OnClickBackBtn();
        }
    }

    void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    void OnClickLevelUpBtn()
    {
        // Sends 1 as a byte argument. The level-up panel opens only when OnGetApplyFee receives
        // the reply.
        KBEngine.Event.fireIn("GetApplyFee", (byte)1);
    }

    void OnClickReturnRegFeeBtn()
    {
        panelReturnRegFee.SetActive(true);
    }

    /// <summary>
    /// Shows the panel first and then passes the fee list to its UILevelUp component.
    /// </summary>
    public void OnGetApplyFee(KBEngine.APPLY_FEE_LIST lFee)
    {
        panelLevelUp.SetActive(true);
        panelLevelUp.GetComponent<UILevelUp>().SetApplyFee(lFee);
    }
}
