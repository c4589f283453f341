/*
 * Toggles one trait button in and out of GlobalData.nameCard.character, which holds at most two
 * trait texts joined by "、". Trying to select a third trait shows an error tip instead.
 * Deselecting keeps whichever other trait remains. On enable, the label fades in after a random
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 性格按钮脚本
/// </summary>
public class CharacterBtnCtl : MonoBehaviour {

    bool bSel = false;

    void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(OnClickMe);
        PreparePanel();
    }

    void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(OnClickMe);
        ResetPanel();
    }

    void OnClickMe()
    {
        if (bSel == false)
        {
            // A "、" in the string means two traits are already chosen.
            if (!GlobalData.nameCard.character.Contains("、"))
            {
                bSel = true;
                GetComponentInChildren<Text>().color = new Color(1f, 0f, 0.153f);

                if (GlobalData.nameCard.character == string.Empty)
                    GlobalData.nameCard.character = GetComponentInChildren<Text>().text;
                else
                    GlobalData.nameCard.character += ("、" + GetComponentInChildren<Text>().text);
            }
            else
            {
                GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
                GameObject goTips = Instantiate(goErrorTips, transform.parent.parent);
                goTips.GetComponent<ErrorTipsCtl>().Show("最多选择两个哦~");
            }
        }
        else
        {
            bSel = false;
            GetComponentInChildren<Text>().color = new Color(0.9f, 0.9f, 0.9f);

            if (!GlobalData.nameCard.character.Contains("、")) GlobalData.nameCard.character = string.Empty;
            else
            {
                string[] tmpCha = GlobalData.nameCard.character.Split('、');
                // For example, with "A、B" and this button's text "B", tmpCha[0] is "A", which is
                // not "B", so the string becomes "A".
                if (tmpCha[0] == GetComponentInChildren<Text>().text) GlobalData.nameCard.character = tmpCha[1]; else GlobalData.nameCard.character = tmpCha[0];
            }
        }
    }

    void PreparePanel()
    {
        // The start delay is 0–2 s and the tick is 0.01–0.05 s, so the buttons appear at staggered
        // times and speeds.
        InvokeRepeating("RandomShow", UnityEngine.Random.Range(0f, 2f), UnityEngine.Random.Range(0.2f, 1f) / 20f);
    }

    void ResetPanel()
    {
        CancelInvoke();
    }

    void RandomShow()
    {
        // Alpha rises 0.05 per tick, so from 0 it takes 20 ticks to reach 1; each tick also sets
        // the label back to grey.
        GetComponentInChildren<Text>().color = new Color(0.9f, 0.9f, 0.9f, GetComponentInChildren<Text>().color.a + 0.05f);
        if (GetComponentInChildren<Text>().color.a >= 1f) CancelInvoke();
    }
}
