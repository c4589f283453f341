/*
 * Shows a fixed game-mode page whose title, content and two buttons fade in each time it is
 * enabled. Back returns to panelFree; next opens panelGenOrder with chat mode 5 and an empty
 * argument. Listener pairing, the zero-alpha start and the SlowlyShow fade follow the same pattern
 * as UIChatFree.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIChatGame : MonoBehaviour
{
    // Panel Gos
    public GameObject panelFree;
    public GameObject panelGenOrder;
    // Texts
    public Text txtTitle;
    public Text txtContent;
    public Button btnLast;
    public Button btnNext;

    private float fShowTime = 1.0f;

    void OnEnable()
    {
        btnLast.onClick.AddListener(OnClickLastBtn);
        btnNext.onClick.AddListener(OnClickNextBtn);
        PreparePanel();
    }

    void OnDisable() {
        btnLast.onClick.RemoveListener(OnClickLastBtn);
        btnNext.onClick.RemoveListener(OnClickNextBtn);
        ResetPanel();
    }

    /// <summary>
    /// Only swaps panels; deactivating this object runs OnDisable, which cancels any fade still
    /// running.
    /// </summary>
    void OnClickLastBtn() {
        gameObject.SetActive(false);
        panelFree.SetActive(true);
    }

    void OnClickNextBtn() {
        // The static UIGenOrder fields are set before panelGenOrder is activated; this panel stays
        // active beneath it.
        UIGenOrder.iChatMode = 5;
        UIGenOrder.argv = string.Empty;
        panelGenOrder.SetActive(true);
    }

    void PreparePanel()
    {
        txtTitle.color = new Color(txtTitle.color.r, txtTitle.color.g, txtTitle.color.b, 0);
        txtContent.color = new Color(txtContent.color.r, txtContent.color.g, txtContent.color.b, 0);
        btnLast.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btnNext.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btnLast.GetComponentInChildren<Text>().color = new Color(0.941f, 0.941f, 0.941f, 0);
        btnNext.GetComponentInChildren<Text>().color = new Color(0.941f, 0.941f, 0.941f, 0);

        // Repeats every 1.0 / 20 = 0.05 s after an initial 0.05 s delay.
        InvokeRepeating("SlowlyShow", 0.05f, fShowTime / 20);
    }

    void ResetPanel()
    {
        CancelInvoke();
    }

    void SlowlyShow()
    {
        txtTitle.color = new Color(txtTitle.color.r, txtTitle.color.g, txtTitle.color.b, txtTitle.color.a + 0.05f);
        txtContent.color = new Color(txtContent.color.r, txtContent.color.g, txtContent.color.b, txtContent.color.a + 0.05f);
        // The background step is 1/255. The check below ends the fade once the back image reaches
        // 20/255, after about 20 ticks, when both texts reach full alpha.
        btnLast.GetComponent<Image>().color = new Color(1f, 1f, 1f, btnLast.GetComponent<Image>().color.a + 0.05f / 12.75f);
        btnNext.GetComponent<Image>().color = new Color(1f, 1f, 1f, btnNext.GetComponent<Image>().color.a + 0.05f / 12.75f);
        btnLast.GetComponentInChildren<Text>().color = new Color(0.941f, 0.941f, 0.941f, btnLast.GetComponentInChildren<Text>().color.a + 0.05f);
        btnNext.GetComponentInChildren<Text>().color = new Color(0.941f, 0.941f, 0.941f, btnNext.GetComponentInChildren<Text>().color.a + 0.05f);

        if (btnLast.GetComponent<Image>().color.a >= 20.0f / 255.0f)
        {
            CancelInvoke();
        }
    }
}
