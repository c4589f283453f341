/*
 * Drives a chat-mode selection panel with seven mode buttons, a back button and a next button.
 * Each mode button stores its index in iCurSelIdx and shows only its own marker child. Buttons 2
 * to 7 also swap this panel for a matching sub-panel, while button 1 stays here so the next button
 * can open panelGenOrder with chat mode 1. On each enable, listeners are attached and PreparePanel
 * zeroes every alpha; SlowlyShow then fades the elements in on a repeating invoke. OnDisable
 * detaches the listeners and cancels the invoke, but iCurSelIdx is never reset, so the selection
 * survives hiding and showing the panel.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIChatFree : MonoBehaviour
{
    // Panel Gos
    public GameObject panelTopic;
    public GameObject panelStory;
    public GameObject panelEmotion;
    public GameObject panelGame;
    public GameObject panelLover;
    public GameObject panelCustom;
    public GameObject panelGenOrder;
    // Texts
    public Text txtTitle;
    // Buttons
    public Button btn1; // 智能模式 | 单聊
    public Button btn2; // 智能模式 | 话题研讨
    public Button btn3; // 故事 | 创作
    public Button btn4; // 情感爱情 | 炸窝
    public Button btn5; // 游戏 | 娱乐
    public Button btn6; // 情人 | 伴侣
    public Button btn7; // 自定义模式
    public Button btnLast;
    public Button btnNext;

    /// <summary>
    /// Currently selected mode, set only to values 1 to 7 here; it starts at 1 and is kept across
    /// disable and enable, so PreparePanel and OnClickNextBtn act on the last choice.
    /// </summary>
    private byte iCurSelIdx = 1;
    /// <summary>
    /// Fade length in seconds; divided by 20 to give the repeat interval, one tick per 0.05 alpha
    /// step.
    /// </summary>
    private float fShowTime = 1.0f;

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so each enable registers each handler
    /// once; adding them anywhere else as well would fire a handler twice per click.
    /// </summary>
    void OnEnable()
    {
        btn1.onClick.AddListener(OnClick1Btn);
        btn2.onClick.AddListener(OnClick2Btn);
        btn3.onClick.AddListener(OnClick3Btn);
        btn4.onClick.AddListener(OnClick4Btn);
        btn5.onClick.AddListener(OnClick5Btn);
        btn6.onClick.AddListener(OnClick6Btn);
        btn7.onClick.AddListener(OnClick7Btn);
        btnLast.onClick.AddListener(OnClickLastBtn);
        btnNext.onClick.AddListener(OnClickNextBtn);
        PreparePanel();
    }

    /// <summary>
    /// Cancelling the fade here means a panel hidden mid-fade starts again from zero alpha on its
    /// next enable instead of resuming.
    /// </summary>
    void OnDisable() {
        btn1.onClick.RemoveListener(OnClick1Btn);
        btn2.onClick.RemoveListener(OnClick2Btn);
        btn3.onClick.RemoveListener(OnClick3Btn);
        btn4.onClick.RemoveListener(OnClick4Btn);
        btn5.onClick.RemoveListener(OnClick5Btn);
        btn6.onClick.RemoveListener(OnClick6Btn);
        btn7.onClick.RemoveListener(OnClick7Btn);
        btnLast.onClick.RemoveListener(OnClickLastBtn);
        btnNext.onClick.RemoveListener(OnClickNextBtn);
        ResetPanel();
    }

    /// <summary>
    /// Only selects mode 1 and relabels the next button; unlike the other mode buttons it does not
    /// leave this panel, because mode 1 is started from OnClickNextBtn.
    /// </summary>
    void OnClick1Btn() {
        btnNext.GetComponentInChildren<Text>().text = "开始";
        // The marker update is skipped when this mode is already selected, so the markers must
        // already agree with iCurSelIdx.
        if (iCurSelIdx != 1)
        {
            iCurSelIdx = 1;
            btn1.transform.GetChild(1).gameObject.SetActive(true);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Selects mode 2 and moves to panelTopic. The next button's label is not changed here; since
    /// this object is deactivated, PreparePanel sets the label from iCurSelIdx on the next enable.
    /// </summary>
    void OnClick2Btn() {
        if (iCurSelIdx != 2)
        {
            iCurSelIdx = 2;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(true);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }
        // Deactivating this object runs OnDisable first, which removes the listeners and stops the
        // fade before the target panel is shown.
        gameObject.SetActive(false);
        panelTopic.SetActive(true);
    }

    /// <summary>
    /// Same pattern as OnClick2Btn for mode 3, leading to panelStory.
    /// </summary>
    void OnClick3Btn() {
        if (iCurSelIdx != 3)
        {
            iCurSelIdx = 3;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(true);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
        panelStory.SetActive(true);
    }

    /// <summary>
    /// Same pattern for mode 4, leading to panelEmotion.
    /// </summary>
    void OnClick4Btn() {
        if (iCurSelIdx != 4)
        {
            iCurSelIdx = 4;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(true);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
        panelEmotion.SetActive(true);
    }

    /// <summary>
    /// Same pattern for mode 5, leading to panelGame.
    /// </summary>
    void OnClick5Btn() {
        if (iCurSelIdx != 5)
        {
            iCurSelIdx = 5;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(true);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
        panelGame.SetActive(true);
    }

    /// <summary>
    /// Same pattern for mode 6, leading to panelLover.
    /// </summary>
    void OnClick6Btn() {
        if (iCurSelIdx != 6)
        {
            iCurSelIdx = 6;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(true);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
        panelLover.SetActive(true);
    }

    /// <summary>
    /// Same pattern for mode 7, leading to panelCustom.
    /// </summary>
    void OnClick7Btn() {
        if (iCurSelIdx != 7)
        {
            iCurSelIdx = 7;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(true);
        }
        gameObject.SetActive(false);
        panelCustom.SetActive(true);
    }

    /// <summary>
    /// Hides the parent object that contains this panel and asks the UIHomePage on the grandparent
    /// to show its elements again; the grandparent must carry a UIHomePage component.
    /// </summary>
    void OnClickLastBtn() {
        transform.parent.gameObject.SetActive(false);
        transform.parent.parent.GetComponent<UIHomePage>().ShowPanelElements(true);
    }

    /// <summary>
    /// Mode 1 is started from here. For modes 2 to 7 the next button replays the matching mode
    /// click, which leaves for that mode's sub-panel again.
    /// </summary>
    void OnClickNextBtn() {
        switch (iCurSelIdx)
        {
            case 1:
                // The static UIGenOrder fields are set before panelGenOrder is activated; this
                // panel stays active underneath it.
                UIGenOrder.iChatMode = 1;
                UIGenOrder.argv = string.Empty;
                panelGenOrder.SetActive(true);
                break;
            case 2:
                OnClick2Btn();
                break;
            case 3:
                OnClick3Btn();
                break;
            case 4:
                OnClick4Btn();
                break;
            case 5:
                OnClick5Btn();
                break;
            case 6:
                OnClick6Btn();
                break;
            case 7:
                OnClick7Btn();
                break;
            default:break;
        }
    }

    /// <summary>
    /// Sets every fading element to alpha 0, picks the next-button label, then schedules SlowlyShow
    /// after 0.05 s and every fShowTime / 20 = 0.05 s after that.
    /// </summary>
    void PreparePanel()
    {
        // Only txtTitle keeps its own RGB. The mode texts are forced to 0.957 grey, the back and
        // next labels to 0.941 grey and all images to white, so editor colors on those are
        // overwritten.
        txtTitle.color = new Color(txtTitle.color.r, txtTitle.color.g, txtTitle.color.b, 0);
        btn1.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, 0);
        btn2.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, 0);
        btn3.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, 0);
        btn4.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, 0);
        btn5.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, 0);
        btn6.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, 0);
        btn7.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, 0);
        btnLast.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btnNext.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btnLast.GetComponentInChildren<Text>().color = new Color(0.941f, 0.941f, 0.941f, 0);
        btnNext.GetComponentInChildren<Text>().color = new Color(0.941f, 0.941f, 0.941f, 0);
        btn1.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btn2.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btn3.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btn4.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btn5.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btn6.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        btn7.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);

        // Mode 1 starts generation directly, so its label differs from the one used for modes that
        // lead to a sub-panel.
        if (iCurSelIdx == 1)
        {
            btnNext.GetComponentInChildren<Text>().text = "开始";
        }
        else
        {
            btnNext.GetComponentInChildren<Text>().text = "下一步";
        }
        // SlowlyShow is looked up by its name string, so renaming the method silently stops the
        // fade.
        InvokeRepeating("SlowlyShow", 0.05f, fShowTime / 20);
    }

    /// <summary>
    /// CancelInvoke with no arguments stops every pending Invoke on this component, not only
    /// SlowlyShow.
    /// </summary>
    void ResetPanel()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Each tick adds 0.05 to the text and marker alphas and 0.05 / 12.75 = 1/255 to the back and
    /// next images. After about 20 ticks (roughly one second at 0.05 s per tick) the back image
    /// reaches 20/255 and the texts and markers reach 1.0. Floating-point rounding can require one
    /// extra tick.
    /// </summary>
    void SlowlyShow()
    {
        txtTitle.color = new Color(txtTitle.color.r, txtTitle.color.g, txtTitle.color.b, txtTitle.color.a + 0.05f);
        btn1.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, btn1.GetComponentInChildren<Text>().color.a + 0.05f);
        btn2.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, btn2.GetComponentInChildren<Text>().color.a + 0.05f);
        btn3.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, btn3.GetComponentInChildren<Text>().color.a + 0.05f);
        btn4.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, btn4.GetComponentInChildren<Text>().color.a + 0.05f);
        btn5.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, btn5.GetComponentInChildren<Text>().color.a + 0.05f);
        btn6.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, btn6.GetComponentInChildren<Text>().color.a + 0.05f);
        btn7.GetComponentInChildren<Text>().color = new Color(0.957f, 0.957f, 0.957f, btn7.GetComponentInChildren<Text>().color.a + 0.05f);
        // The divisor 12.75 makes each step exactly one 8-bit alpha unit, so these button
        // backgrounds end near 20/255, mostly transparent, rather than opaque.
        btnLast.GetComponent<Image>().color = new Color(1f, 1f, 1f, btnLast.GetComponent<Image>().color.a + 0.05f / 12.75f);
        btnNext.GetComponent<Image>().color = new Color(1f, 1f, 1f, btnNext.GetComponent<Image>().color.a + 0.05f / 12.75f);
        btnLast.GetComponentInChildren<Text>().color = new Color(0.941f, 0.941f, 0.941f, btnLast.GetComponentInChildren<Text>().color.a + 0.05f);
        btnNext.GetComponentInChildren<Text>().color = new Color(0.941f, 0.941f, 0.941f, btnNext.GetComponentInChildren<Text>().color.a + 0.05f);
        btn1.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, btn1.transform.GetChild(1).GetComponent<Image>().color.a + 0.05f);
        btn2.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, btn2.transform.GetChild(1).GetComponent<Image>().color.a + 0.05f);
        btn3.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, btn3.transform.GetChild(1).GetComponent<Image>().color.a + 0.05f);
        btn4.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, btn4.transform.GetChild(1).GetComponent<Image>().color.a + 0.05f);
        btn5.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, btn5.transform.GetChild(1).GetComponent<Image>().color.a + 0.05f);
        btn6.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, btn6.transform.GetChild(1).GetComponent<Image>().color.a + 0.05f);
        btn7.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f, btn7.transform.GetChild(1).GetComponent<Image>().color.a + 0.05f);

        // Only the back image is tested. The other elements all started at 0 in PreparePanel and
        // advance on the same ticks, so they finish together.
        if (btnLast.GetComponent<Image>().color.a >= 20.0f / 255.0f)
        {
            CancelInvoke();
        }
    }
}
