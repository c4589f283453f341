/*
 * Drives a bottom dialog with four buttons that slides up into view and slides back down before
 * destroying itself. MoveIn sets the first three button labels and colors, stores the dialog
 * number and starts a cosine-eased slide that ticks 60 times a second. Each click reports the
 * dialog number and a button index from 1 to 4 through DlgEvents.ClickBtmDlgBtnsCB, and then the
 * dialog leaves. Both slides share the bMoving flag, so a new slide is ignored while one is
 * running.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtmDlgCtl : MonoBehaviour
{
    public Transform transDlgBoarder;
    public Button btn1, btn2, btn3, btn4;

    ushort dlgNo = 0;

    int sum;
    bool bMoving, bHideSlowly = true;

    /// <summary>
    /// Step scale for both slides: one full slide moves the panel v times the sum of cos 6° through
    /// cos 90°, which is about 9.04 × v.
    /// </summary>
    float v = 41.922142f;
    
    void OnEnable()
    {
        btn1.onClick.AddListener(OnClickBtn1);
        btn2.onClick.AddListener(OnClickBtn2);
        btn3.onClick.AddListener(OnClickBtn3);
        btn4.onClick.AddListener(OnClickBtn4);
    }
    void OnDisable()
    {
        btn1.onClick.RemoveListener(OnClickBtn1);
        btn2.onClick.RemoveListener(OnClickBtn2);
        btn3.onClick.RemoveListener(OnClickBtn3);
        btn4.onClick.RemoveListener(OnClickBtn4);
    }

    void OnClickBtn1()
    {
        DlgEvents.ClickBtmDlgBtnsCB(dlgNo, 1);

        // With bHideSlowly false, buttons 1 and 2 destroy the dialog at once, while buttons 3 and
        // 4 slide out in every case.
        if (bHideSlowly) MoveOut(); else Destroy(gameObject);
    }
    void OnClickBtn2()
    {
        DlgEvents.ClickBtmDlgBtnsCB(dlgNo, 2);

        if (bHideSlowly) MoveOut(); else Destroy(gameObject);
    }

    void OnClickBtn3()
    {
        DlgEvents.ClickBtmDlgBtnsCB(dlgNo, 3);
        MoveOut();
    }

    void OnClickBtn4()
    {
        DlgEvents.ClickBtmDlgBtnsCB(dlgNo, 4);
        MoveOut();
    }
    
    public void MoveIn(string btn1Txt, string btn2Txt, string btn3Txt, Color btn1Color, Color btn2Color, Color btn3Color, ushort dlgNo, bool bHideSlowly = true)
    {
        btn1.GetComponentInChildren<Text>().text = btn1Txt;
        btn2.GetComponentInChildren<Text>().text = btn2Txt;
        btn3.GetComponentInChildren<Text>().text = btn3Txt;
        btn1.GetComponentInChildren<Text>().color = btn1Color;
        btn2.GetComponentInChildren<Text>().color = btn2Color;
        btn3.GetComponentInChildren<Text>().color = btn3Color;

        this.bHideSlowly = bHideSlowly;
        this.dlgNo = dlgNo;

        // Labels, colors and the dialog number are updated even while a slide runs; only the start
        // of a new animation is skipped.
        if (bMoving) return; bMoving = true;
        InvokeRepeating("DoCosMoveIn", 0f, 1f / 60f);
    }

    void MoveOut()
    {
        if (bMoving) return; bMoving = true;

        sum = 0;
        InvokeRepeating("DoCosMoveOut", 0f, 1f / 60f);
    }

    void DoCosMoveIn()
    {
        // Starting from sum 0, sum goes 6, 12 … 90 over 15 ticks, and the step shrinks from cos 6°
        // to cos 90° = 0, so the motion eases to a stop; the 16th tick (sum 96) ends it.
        sum += 6;

        if (sum <= 90)
        {
            RectTransform rect = transDlgBoarder.GetComponent<RectTransform>();
            rect.localPosition += Vector3.up * v * Mathf.Cos(Mathf.Deg2Rad * sum);
        }
        else
        {
            bMoving = false;
            CancelInvoke();
        }
    }

    void DoCosMoveOut()
    {
        sum += 6;
        
        if (sum <= 90)
        {
            RectTransform rect = transDlgBoarder.GetComponent<RectTransform>();
            rect.localPosition += Vector3.down * v * Mathf.Cos(Mathf.Deg2Rad * sum);
        }
        else
        {
            bMoving = false;
            CancelInvoke();
            Destroy(gameObject);
        }
    }
}
