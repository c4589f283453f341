/*
 * Runs one chat-setup step. On activation it grows a mask image's height in timed ticks to reveal
 * content. The back button returns to the free-chat panel. The next button passes mode 6 and an
 * empty argument to the order panel through UIGenOrder's static fields. InvokeRepeating drives the
 * reveal, and CancelInvoke ends it once it is complete or when the panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatLover : MonoBehaviour
{
    /// <summary>
    /// Total reveal pacing in seconds, divided by 50 to give the tick interval: 0.08 s at the
    /// default.
    /// </summary>
    private float fShowTime = 4.0f;

    public GameObject panelFree;
    public GameObject panelGenOrder;

    public Image imgMask;

    public Button btnLast;
    public Button btnNext;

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
        UIGenOrder.iChatMode = 6;
        UIGenOrder.argv = string.Empty;
        panelGenOrder.SetActive(true);
    }

    private void PreparePanel()
    {
        // Collapses the mask to zero height but keeps its width, so each activation replays the
        // reveal from the start.
        imgMask.GetComponent<RectTransform>().sizeDelta = new Vector2(imgMask.GetComponent<RectTransform>().sizeDelta.x, 0.0f);
        InvokeRepeating("SlowlyShow", 0.05f, fShowTime / 50.0f);
    }

    private void ResetPanel()
    {
        CancelInvoke();
    }

    private void SlowlyShow()
    {
        // Each tick adds 4 units of height. At 40 the height jumps to 72, at 112 it jumps to 148,
        // and at 200 the ticks stop. From 0 that takes 10 + 10 + 13 = 33 ticks, the last about
        // 0.05 + 32 × 0.08 ≈ 2.6 s after enabling.
        imgMask.GetComponent<RectTransform>().sizeDelta = new Vector2(imgMask.GetComponent<RectTransform>().sizeDelta.x, imgMask.GetComponent<RectTransform>().sizeDelta.y + 4.0f);
        if (imgMask.GetComponent<RectTransform>().sizeDelta.y == 40.0f)
        {
            imgMask.GetComponent<RectTransform>().sizeDelta = new Vector2(imgMask.GetComponent<RectTransform>().sizeDelta.x, 72.0f);
        }
        else if (imgMask.GetComponent<RectTransform>().sizeDelta.y == 112.0f)
        {
            imgMask.GetComponent<RectTransform>().sizeDelta = new Vector2(imgMask.GetComponent<RectTransform>().sizeDelta.x, 148.0f);
        }
        else if (imgMask.GetComponent<RectTransform>().sizeDelta.y >= 200.0f)
        {
            CancelInvoke();
        }
    }
}
