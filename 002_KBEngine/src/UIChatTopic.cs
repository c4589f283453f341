/*
 * Topic step of chat setup. Each activation creates a topic-selection prefab under this panel, and
 * each deactivation destroys it, so one copy exists per showing. The next button passes mode 2 to
 * the order panel, with the label of TopicBtnCtl.btnCurSel as the argument. The back button
 * returns to the free-chat panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatTopic : MonoBehaviour
{
    public GameObject panelFree;
    public GameObject prefabSelTopic;
    public GameObject panelGenOrder;

    public Button btnLast;
    public Button btnNext;

    private GameObject goSelTopic;

    private void OnEnable()
    {
        btnLast.onClick.AddListener(OnClickLastBtn);
        btnNext.onClick.AddListener(OnClickNextBtn);
        PreparePanel();
    }

    private void OnDisable()
    {
        btnLast.onClick.RemoveListener(OnClickLastBtn);
        btnNext.onClick.RemoveListener(OnClickNextBtn);
        ResetPanel();
    }

    private void OnClickLastBtn()
    {
        gameObject.SetActive(false);
        panelFree.SetActive(true);
    }

    private void OnClickNextBtn()
    {
        UIGenOrder.iChatMode = 2;
        // The topic is the text of the first Text component found under the button held in the
        // static TopicBtnCtl.btnCurSel.
        UIGenOrder.argv = TopicBtnCtl.btnCurSel.GetComponentInChildren<Text>().text;
        panelGenOrder.SetActive(true);
    }

    private void PreparePanel()
    {
        goSelTopic = GameObject.Instantiate(prefabSelTopic, transform);
    }

    private void ResetPanel()
    {
        Destroy(goSelTopic);
    }
}
