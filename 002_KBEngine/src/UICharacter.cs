/*
 * Character step of the apply flow. It shows a character-selection prefab while enabled. Back or
 * Escape returns to the test panel. Next requests the fee list from KBEngine and opens the level
 * panel when the reply arrives.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Event = KBEngine.Event;

public class UICharacter : MonoBehaviour
{
    public GameObject prefabSelCharacter = null;
    public GameObject panelTest = null;
    public GameObject panelSelectLevel = null;
    public Button btnLastStep = null;
    public Button btnNextStep = null;

    GameObject goPrefab = null;

    void OnEnable()
    {
        btnLastStep.onClick.AddListener(OnClickLastStepBtn);
        btnNextStep.onClick.AddListener(OnClickNextStepBtn);

        Event.registerOut("OnGetApplyFee", this, "OnGetApplyFee");

        PreparePanel();
    }

    void OnDisable()
    {
        btnLastStep.onClick.RemoveListener(OnClickLastStepBtn);
        btnNextStep.onClick.RemoveListener(OnClickNextStepBtn);

        Event.deregisterOut(this);

        ResetPanel();
    }

    private void Update()
    {
        if (this.gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickLastStepBtn();
        }
    }

    private void OnClickLastStepBtn()
    {
        panelTest.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnClickNextStepBtn()
    {
        Event.fireIn("GetApplyFee", (byte)0);
    }

    public void OnGetApplyFee(APPLY_FEE_LIST lFee)
    {
        // The level panel is activated and filled before this panel hides. Hiding triggers
        // OnDisable, which deregisters the event and destroys the prefab.
        panelSelectLevel.SetActive(true);
        panelSelectLevel.GetComponent<UISelectLevel>().SetApplyFee(lFee);
        this.gameObject.SetActive(false);
    }

    private void PreparePanel()
    {
        // Created on every enable and destroyed on every disable, so only one instance exists at a
        // time.
        goPrefab = GameObject.Instantiate(prefabSelCharacter, this.transform);
    }
    
    private void ResetPanel()
    {
        GameObject.Destroy(goPrefab);
    }
}
