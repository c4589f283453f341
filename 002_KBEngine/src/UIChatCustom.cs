/*
 * Shows a short fixed question on screen one character per tick and offers two exits: back to
 * panelFree, or on to panelGenOrder. The reveal starts fresh each time the panel is enabled and
 * stops when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatCustom : MonoBehaviour
{
    public GameObject panelFree;
    public GameObject panelGenOrder;
    public Text       txtContent;
    public Button     btnLast;
    public Button     btnNext;

    /// <summary>
    /// Number of characters shown so far; SlowlyShow advances it from 0 to 12.
    /// </summary>
    private int       iCurWordNum;
    /// <summary>
    /// Total reveal time in seconds, which PreparePanel splits into 12 equal ticks.
    /// </summary>
    private float     fShowTime = 1.75f;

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

    /// <summary>
    /// 单击上一句
    /// </summary>
    private void OnClickLastBtn()
    {
        // Hiding this panel runs OnDisable, which cancels any reveal still in progress.
        gameObject.SetActive(false);
        panelFree.SetActive(true);
    }

    /// <summary>
    /// 单击下一句
    /// </summary>
    private void OnClickNextBtn()
    {
        // Sets UIGenOrder's static mode and argument before its panel is shown; this panel stays
        // active underneath.
        UIGenOrder.iChatMode = 7;
        UIGenOrder.argv = string.Empty;
        panelGenOrder.SetActive(true);
    }

    /// <summary>
    /// 准备面板
    /// </summary>
    private void PreparePanel()
    {
        iCurWordNum = 0;
        txtContent.text = string.Empty;
        // The first tick comes after 0.05 s and then every 1.75 / 12 ≈ 0.146 s, so all twelve
        // characters are shown about 1.65 s after enabling.
        InvokeRepeating("SlowlyShow", 0.05f, fShowTime / 12);
    }

    /// <summary>
    /// 重置面板
    /// </summary>
    private void ResetPanel()
    {
        // Cancels every Invoke on this component, so a re-enable restarts from empty text.
        CancelInvoke();
    }

    /// <summary>
    /// 逐词显示
    /// </summary>
    private void SlowlyShow()
    {
        // Each case writes one more character of the fixed sentence. Case 12 arrives on the
        // thirteenth tick and stops the repetition.
        switch (iCurWordNum)
        {
            case 0:
                txtContent.text = "或";
                iCurWordNum++;
                break;
            case 1:
                txtContent.text = "或许";
                iCurWordNum++;
                break;
            case 2:
                txtContent.text = "或许你";
                iCurWordNum++;
                break;
            case 3:
                txtContent.text = "或许你有";
                iCurWordNum++;
                break;
            case 4:
                txtContent.text = "或许你有更";
                iCurWordNum++;
                break;
            case 5:
                txtContent.text = "或许你有更为";
                iCurWordNum++;
                break;
            case 6:
                txtContent.text = "或许你有更为独";
                iCurWordNum++;
                break;
            case 7:
                txtContent.text = "或许你有更为独特";
                iCurWordNum++;
                break;
            case 8:
                txtContent.text = "或许你有更为独特的";
                iCurWordNum++;
                break;
            case 9:
                txtContent.text = "或许你有更为独特的想";
                iCurWordNum++;
                break;
            case 10:
                txtContent.text = "或许你有更为独特的想法";
                iCurWordNum++;
                break;
            case 11:
                txtContent.text = "或许你有更为独特的想法？";
                iCurWordNum++;
                break;
            case 12:
                CancelInvoke();
                break;
        }
    }
}
