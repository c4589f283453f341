/*
 * Runs a chat-style picker panel with seven option buttons. When the panel is enabled, it wires
 * the click handlers and starts a repeating invoke that fades the buttons' text in, one button
 * after another. Clicking an option marks it by showing that button's second child and hiding the
 * other six. "Next" writes chat mode 4 and the phrase for the current option into UIGenOrder's
 * static fields, then shows panelGenOrder. "Last" swaps back to panelFree. iCurSelIdx and
 * iShowTick are the state shared between the click handlers and the fade loop, and OnDisable
 * undoes what OnEnable set up.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatEmotion : MonoBehaviour
{

    /// <summary>
    /// Shown by OnClickLastBtn in place of this panel.
    /// </summary>
    public GameObject panelFree;

    /// <summary>
    /// Shown by OnClickNextBtn once the UIGenOrder fields are written; this panel is not hidden at
    /// that point.
    /// </summary>
    public GameObject panelGenOrder;

    /// <summary>
    /// Each option button needs at least two children: GetComponentInChildren&lt;Text&gt; finds the
    /// label that fades in, and GetChild(1) is the selection marker that gets toggled.
    /// </summary>
    public Button btn1;
    public Button btn2;
    public Button btn3;
    public Button btn4;
    public Button btn5;
    public Button btn6;
    public Button btn7;

    public Button btnLast;//上一页
    public Button btnNext;//下一页

    /// <summary>
    /// Counts SlowlyShowBtns calls since the last PreparePanel and decides how many buttons are
    /// fading on the current tick.
    /// </summary>
    private int iShowTick;
    /// <summary>
    /// Holds 1 to 7. It is not reset by PreparePanel, so a choice made earlier survives the panel
    /// being disabled and enabled again, and the fade loop shows its marker again.
    /// </summary>
    private byte iCurSelIdx = 1;//当前选择的方式索引
    /// <summary>
    /// Multiplier for the fade thresholds. PreparePanel resets it to 1, which gives thresholds of
    /// 1, 5, 9, 13, 17 and 21 ticks.
    /// </summary>
    private int iShowStep = 1;


    /// <summary>
    /// Listeners are added here and removed in OnDisable, so each enable/disable cycle registers
    /// each handler once instead of stacking duplicates. PreparePanel runs last to restart the fade
    /// from transparent.
    /// </summary>
    private void OnEnable()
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
    /// Runs when OnClickLastBtn deactivates this object, among other cases, so hiding the panel
    /// also stops the fade loop.
    /// </summary>
    private void OnDisable()
    {
        btn1.onClick.RemoveListener(OnClick1Btn);
        btn2.onClick.RemoveListener(OnClick2Btn);
        btn3.onClick.RemoveListener(OnClick3Btn);
        btn4.onClick.RemoveListener(OnClick4Btn);
        btn5.onClick.RemoveListener(OnClick5Btn);
        btn6.onClick.RemoveListener(OnClick6Btn);
        btn7.onClick.RemoveListener(OnClick7Btn);

        btnLast.onClick.RemoveListener(OnClickLastBtn);//上一页
        btnNext.onClick.RemoveListener(OnClickNextBtn);//下一页

        ResetPanel();


    }

    /// <summary>
    /// The guard makes a repeat click on the option that is already selected do nothing. Because
    /// iCurSelIdx starts at 1, clicking option 1 before the fade has restored its marker leaves the
    /// marker hidden until SlowlyShowBtns shows it.
    /// </summary>
    void OnClick1Btn()
    {
        if (iCurSelIdx != 1)
        {//上次选中的不是当前选择的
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
    /// Same pattern as OnClick1Btn: record index 2, then show only btn2's marker.
    /// </summary>
    void OnClick2Btn()
    {

        if (iCurSelIdx != 2)
        {//上次选中的不是当前选择的
            iCurSelIdx = 2;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(true);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Same pattern for index 3.
    /// </summary>
    void OnClick3Btn()
    {
        if (iCurSelIdx != 3)
        {//上次选中的不是当前选择的
            iCurSelIdx = 3;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(true);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same pattern for index 4.
    /// </summary>
    void OnClick4Btn()
    {
        if (iCurSelIdx != 4)
        {//上次选中的不是当前选择的
            iCurSelIdx = 4;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(true);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same pattern for index 5.
    /// </summary>
    void OnClick5Btn()
    {
        if (iCurSelIdx != 5)
        {//上次选中的不是当前选择的
            iCurSelIdx = 5;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(true);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }


    }
    /// <summary>
    /// Same pattern for index 6.
    /// </summary>
    void OnClick6Btn()
    {
        if (iCurSelIdx != 6)
        {//上次选中的不是当前选择的
            iCurSelIdx = 6;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(true);
            btn7.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same pattern for index 7.
    /// </summary>
    void OnClick7Btn()
    {
        if (iCurSelIdx != 7)
        {//上次选中的不是当前选择的
            iCurSelIdx = 7;
            btn1.transform.GetChild(1).gameObject.SetActive(false);
            btn2.transform.GetChild(1).gameObject.SetActive(false);
            btn3.transform.GetChild(1).gameObject.SetActive(false);
            btn4.transform.GetChild(1).gameObject.SetActive(false);
            btn5.transform.GetChild(1).gameObject.SetActive(false);
            btn6.transform.GetChild(1).gameObject.SetActive(false);
            btn7.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    //1.上一页
    void OnClickLastBtn()
    {
        // Deactivating this object fires OnDisable, which removes the listeners and cancels the
        // fade before panelFree appears.
        this.gameObject.SetActive(false);
        panelFree.SetActive(true);
    }

    //2.下一页
    void OnClickNextBtn()
    {
        // The mode is written before the switch, so it is set to 4 whichever branch runs.
        UIGenOrder.iChatMode = 4;//聊天
        // The click handlers only ever store 1 to 7, so the default branch is not reached from
        // this class. If it were, argv would keep whatever value it already had.
        switch (iCurSelIdx)
        {
            case 1:
                UIGenOrder.argv = "逗你开心逗你笑";
                break;
            case 2:
                UIGenOrder.argv = "说情话，给你听";
                break;
            case 3:
                UIGenOrder.argv = "我有故事，你有酒吗？";
                break;
            case 4:
                UIGenOrder.argv = "想吵架吗？";
                break;
            case 5:
                UIGenOrder.argv = "你来说，我来听";
                break;
            case 6:
                UIGenOrder.argv = "你的伤口，我来治愈";
                break;
            case 7:
                UIGenOrder.argv = "鬼故事";
                break;
            default:
                break;
        }

        // This runs after argv is set, so panelGenOrder's OnEnable, if it has one, already sees
        // the new mode and phrase.
        panelGenOrder.SetActive(true);


    }


    /// <summary>
    /// Called every 0.03 s by InvokeRepeating. Each call adds 0.05 alpha to every button that has
    /// started fading. With iShowStep 1: tick 0 fades btn1; ticks 1–4 fade btn1–2; ticks 5–8 fade
    /// btn1–3; and so on, until from tick 21 all seven fade together.
    /// </summary>
    private void SlowlyShowBtns()
    {
        // btn7 starts last, at tick 21, so it passes 0.5 after ten increments (around tick 30).
        // From then on, the marker for the stored choice is shown again on every tick.
        if (btn7.GetComponentInChildren<Text>().color.a >= 0.5f)
        {//如果最后一项的颜色>0.5
            //显示当前选择
            if (iCurSelIdx == 1)
            {
                btn1.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (iCurSelIdx == 2)
            {
                btn2.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (iCurSelIdx == 3)
            {
                btn3.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (iCurSelIdx == 4)
            {
                btn4.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (iCurSelIdx == 5)
            {
                btn5.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (iCurSelIdx == 6)
            {
                btn6.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (iCurSelIdx == 7)
            {
                btn7.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
        // At 0.05 per tick, btn7 needs about twenty increments to reach 1. CancelInvoke stops
        // future calls, but this call still runs to the end, so the block below adds one more 0.05
        // step.
        if (btn7.GetComponentInChildren<Text>().color.a >= 1.0f)
        {
            this.CancelInvoke();
        }

        //一个一个展开
        if (iShowTick < iShowStep)
        {
            // The RGB stays fixed at 244/255 and only the alpha grows, building on each label's
            // current alpha. Buttons that started earlier end with a higher alpha than btn7.
            btn1.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn1.GetComponentInChildren<Text>().color.a + 0.05f);
        }
        else if (iShowTick < (iShowStep * 5))
        {
            // Ticks 1 to 4.
            btn1.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn1.GetComponentInChildren<Text>().color.a + 0.05f);
            btn2.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn2.GetComponentInChildren<Text>().color.a + 0.05f);
        }
        else if (iShowTick < (iShowStep * 9))
        {
            // Ticks 5 to 8.
            btn1.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn1.GetComponentInChildren<Text>().color.a + 0.05f);
            btn2.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn2.GetComponentInChildren<Text>().color.a + 0.05f);
            btn3.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn3.GetComponentInChildren<Text>().color.a + 0.05f);
        }
        else if (iShowTick < (iShowStep * 13))
        {
            // Ticks 9 to 12.
            btn1.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn1.GetComponentInChildren<Text>().color.a + 0.05f);
            btn2.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn2.GetComponentInChildren<Text>().color.a + 0.05f);
            btn3.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn3.GetComponentInChildren<Text>().color.a + 0.05f);
            btn4.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn4.GetComponentInChildren<Text>().color.a + 0.05f);
        }
        else if (iShowTick < (iShowStep * 17))
        {
            // Ticks 13 to 16.
            btn1.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn1.GetComponentInChildren<Text>().color.a + 0.05f);
            btn2.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn2.GetComponentInChildren<Text>().color.a + 0.05f);
            btn3.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn3.GetComponentInChildren<Text>().color.a + 0.05f);
            btn4.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn4.GetComponentInChildren<Text>().color.a + 0.05f);
            btn5.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn5.GetComponentInChildren<Text>().color.a + 0.05f);
        }
        else if (iShowTick < (iShowStep * 21))
        {
            // Ticks 17 to 20.
            btn1.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn1.GetComponentInChildren<Text>().color.a + 0.05f);
            btn2.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn2.GetComponentInChildren<Text>().color.a + 0.05f);
            btn3.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn3.GetComponentInChildren<Text>().color.a + 0.05f);
            btn4.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn4.GetComponentInChildren<Text>().color.a + 0.05f);
            btn5.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn5.GetComponentInChildren<Text>().color.a + 0.05f);
            btn6.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn6.GetComponentInChildren<Text>().color.a + 0.05f);
        }
        else
        {
            // Tick 21 and later. Only this branch fades btn7, which drives both checks at the top.
            btn1.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn1.GetComponentInChildren<Text>().color.a + 0.05f);
            btn2.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn2.GetComponentInChildren<Text>().color.a + 0.05f);
            btn3.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn3.GetComponentInChildren<Text>().color.a + 0.05f);
            btn4.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn4.GetComponentInChildren<Text>().color.a + 0.05f);
            btn5.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn5.GetComponentInChildren<Text>().color.a + 0.05f);
            btn6.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn6.GetComponentInChildren<Text>().color.a + 0.05f);
            btn7.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, btn7.GetComponentInChildren<Text>().color.a + 0.05f);
        }
        // The counter is incremented after the branch is chosen, so the first call uses tick 0.
        iShowTick++;
    }


    /// <summary>
    /// Must run before the first SlowlyShowBtns call: the tick counter and the alpha values are the
    /// starting point the threshold and alpha checks work from.
    /// </summary>
    void PreparePanel()
    {
        // Restarts the one-by-one reveal from btn1 each time the panel is enabled.
        iShowTick = 0;
        iShowStep = 1;
        //最初状态为完全透明
        btn1.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, 0);
        btn2.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, 0);
        btn3.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, 0);
        btn4.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, 0);
        btn5.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, 0);
        btn6.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, 0);
        btn7.GetComponentInChildren<Text>().color = new Color(244 / 255.0f, 244 / 255.0f, 244 / 255.0f, 0);
        //指示正在选择的设置项
        btn1.transform.GetChild(1).gameObject.SetActive(false);
        // All markers are hidden here, including the stored choice's marker. SlowlyShowBtns shows
        // it again once btn7's alpha reaches 0.5.
        btn2.transform.GetChild(1).gameObject.SetActive(false);
        btn3.transform.GetChild(1).gameObject.SetActive(false);
        btn4.transform.GetChild(1).gameObject.SetActive(false);
        btn5.transform.GetChild(1).gameObject.SetActive(false);
        btn6.transform.GetChild(1).gameObject.SetActive(false);
        btn7.transform.GetChild(1).gameObject.SetActive(false);

        // The first call comes after 0.05 s and then every 0.03 s, so the tick-21 start of btn7
        // lands at roughly 0.68 s.
        InvokeRepeating("SlowlyShowBtns", 0.05f, 0.03f);

    }

    void ResetPanel()
    {
        // CancelInvoke with no arguments stops every Invoke on this MonoBehaviour, not only
        // SlowlyShowBtns.
        this.CancelInvoke();
    }

}
