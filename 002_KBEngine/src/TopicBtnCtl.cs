/*
 * Toggles one highlighted topic button among its siblings and fades each button's label in when
 * the button appears. The static btnCurSel is shared by every instance, so selecting a button
 * first clears the colour and bSel flag of the previously selected one. Clicking the selected
 * button again clears the selection. On each enable, a repeating invoke raises the label alpha
 * until it reaches 1 and then cancels itself.
 */
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
//
public class TopicBtnCtl : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances and null when no topic is selected, so at most one button carries
    /// the highlight colour.
    /// </summary>
    public static Button btnCurSel;
    public bool bSel;
    //
    private void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(OnClickMe);

        PreparePanel();
    }
    //
    private void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(OnClickMe);
    }

    private void OnClickMe()
    {
        // 话题按钮的点击
        if (bSel == false)
        {
            // 原先没有选择，进行选择
            if (btnCurSel != null)
            {
                // 原先有选择的按钮，则瞬间移到当前选择的按钮
                btnCurSel.GetComponent<TopicBtnCtl>().bSel = false;
                // The previous button goes back to the plain grey label before this one takes the
                // highlight.
                btnCurSel.GetComponentInChildren<Text>().color = new Color(0.9f, 0.9f, 0.9f, 1f);
                //
                btnCurSel = GetComponent<Button>();
                bSel = true;
                GetComponentInChildren<Text>().color = new Color(1f, 0f, 0.153f, 1f);
            }
            else
            {
                btnCurSel = GetComponent<Button>();
                bSel = true;
                GetComponentInChildren<Text>().color = new Color(1f, 0f, 0.153f, 1f);
            }
        }
        else
        {
            // 原先选择了这个按钮，取消选择
            btnCurSel = null;
            bSel = false;
            GetComponentInChildren<Text>().color = new Color(0.9f, 0.9f, 0.9f, 1f);
        }
    }

    private void PreparePanel()
    {
        // Starts after a random delay of 0–2 s and repeats every 0–0.05 s, so the labels fade in
        // staggered.
        InvokeRepeating("RandomShow", Random.Range(0f, 2f), Random.Range(0f, 1f) / 20);
    }

    private void RandomShow()
    {
        GetComponentInChildren<Text>().color = new Color(0.9f, 0.9f, 0.9f, GetComponentInChildren<Text>().color.a + 0.05f);
        if (GetComponentInChildren<Text>().color.a >= 1)
        {
            CancelInvoke();
        }
    }
}
