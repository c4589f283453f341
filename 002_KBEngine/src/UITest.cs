/*
 * Checks a seven-question quiz before letting the user move on from panelPact to the character
 * panel. Each question is a ToggleGroup, and the chosen answer is read from a letter in the name
 * of the toggle that is on. CheckAnswer returns the number of the first wrong or unanswered
 * question, or 0 when all pass. Next moves on at 0 and otherwise shows an error tip naming that
 * question, while Back and Escape return to panelPact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UITest : MonoBehaviour
{
    public GameObject panelPact;
    public GameObject panelCharacter;

    public Button btnLastStep;
    public Button btnNextStep;

    public ToggleGroup tgQuestion1;
    public ToggleGroup tgQuestion2;
    public ToggleGroup tgQuestion3;
    public ToggleGroup tgQuestion4;
    public ToggleGroup tgQuestion5;
    public ToggleGroup tgQuestion6;
    public ToggleGroup tgQuestion7;

    private void OnEnable()
    {
        btnLastStep.onClick.AddListener(OnClickLastStepBtn);
        btnNextStep.onClick.AddListener(OnClickNextStepBtn);
    }

    private void OnDisable()
    {
        btnLastStep.onClick.RemoveListener(OnClickLastStepBtn);
        btnNextStep.onClick.RemoveListener(OnClickNextStepBtn);
    }

    private void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape)) this.OnClickLastStepBtn();
    }

    private void OnClickLastStepBtn()
    {
        panelPact.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnClickNextStepBtn()
    {
        int iRV = this.CheckAnswer();

        if (iRV == 0)
        {
            panelCharacter.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else
        {
            GameObject tmp_obj = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            // The tip is parented to this panel's parent, and the panel stays open so the answer
            // can be changed.
            GameObject obj = UnityEngine.Object.Instantiate(tmp_obj, this.transform.parent);
            obj.GetComponent<ErrorTipsCtl>().Show("第" + iRV.ToString() + "题回答错误哦~");
        }
    }

    private int CheckAnswer()
    {
        // Questions are checked in order from 1 to 7, and the expected letters are D, A, C, D, C,
        // A, B. A question fails if any toggle that is on lacks its letter anywhere in its name,
        // or if no toggle is on. For example, in question 1, a toggle that is on with no D in its
        // name returns 1.
        IEnumerable<Toggle> ActiveTgQuestion1 = tgQuestion1.ActiveToggles();

        foreach (Toggle t in ActiveTgQuestion1)
        {
            if (t.isOn && !t.name.Contains("D"))
            {
                return 1;
            }
        }

        if (!tgQuestion1.AnyTogglesOn()) return 1;

        ////////////////////////////////////////////////////////////////////////////////

        IEnumerable<Toggle> ActiveTgQuestion2 = tgQuestion2.ActiveToggles();

        foreach (Toggle t in ActiveTgQuestion2)
        {
            if (t.isOn && !t.name.Contains("A"))
            {
                return 2;
            }
        }

        if (!tgQuestion2.AnyTogglesOn()) return 2;
        
        ////////////////////////////////////////////////////////////////////////////////

        IEnumerable<Toggle> ActiveTgQuestion3 = tgQuestion3.ActiveToggles();

        foreach (Toggle t in ActiveTgQuestion3)
        {
            if (t.isOn && !t.name.Contains("C"))
            {
                return 3;
            }
        }

        if (!tgQuestion3.AnyTogglesOn()) return 3;

        ////////////////////////////////////////////////////////////////////////////////

        IEnumerable<Toggle> ActiveTgQuestion4 = tgQuestion4.ActiveToggles();

        foreach (Toggle t in ActiveTgQuestion4)
        {
            if (t.isOn && !t.name.Contains("D"))
            {
                return 4;
            }
        }

        if (!tgQuestion4.AnyTogglesOn()) return 4;

        ////////////////////////////////////////////////////////////////////////////////

        IEnumerable<Toggle> ActiveTgQuestion5 = tgQuestion5.ActiveToggles();

        foreach (Toggle t in ActiveTgQuestion5)
        {
            if (t.isOn && !t.name.Contains("C"))
            {
                return 5;
            }
        }

        if (!tgQuestion5.AnyTogglesOn()) return 5;

        ////////////////////////////////////////////////////////////////////////////////

        IEnumerable<Toggle> ActiveTgQuestion6 = tgQuestion6.ActiveToggles();

        foreach (Toggle t in ActiveTgQuestion6)
        {
            if (t.isOn && !t.name.Contains("A"))
            {
                return 6;
            }
        }

        if (!tgQuestion6.AnyTogglesOn()) return 6;

        ////////////////////////////////////////////////////////////////////////////////

        IEnumerable<Toggle> ActiveTgQuestion7 = tgQuestion7.ActiveToggles();

        foreach (Toggle t in ActiveTgQuestion7)
        {
            if (t.isOn && !t.name.Contains("B"))
            {
                return 7;
            }
        }

        if (!tgQuestion7.AnyTogglesOn()) return 7;

        // Reached only when all seven questions pass.
        return 0;
    }
}
