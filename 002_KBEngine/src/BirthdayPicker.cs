/*
 * Keeps a year, month and day selection in three static fields and redraws three wheels of Text
 * children from it. Each BirthdayPickerRoll changes these fields by dragging and calls UpdateTime
 * every frame. UpdateTime first brings the fields back into range, wrapping month and day and
 * holding the year between 1920 and today's date. It then relabels every child around the
 * selection. Start must run InitDisplayEffect before the first UpdateTime so that the child lists
 * are filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BirthdayPicker : MonoBehaviour
{
    public GameObject goYear;
    public GameObject goMonth;
    public GameObject goDay;
    private List<GameObject> oYearList = new List<GameObject>();
    private List<GameObject> oMonthList = new List<GameObject>();
    private List<GameObject> oDayList = new List<GameObject>();

    /// <summary>
    /// Static so the roll components can change them without a reference; Start resets all three to
    /// today.
    /// </summary>
    public static int iCurSelYear = 0;
    public static int iCurSelMonth = 0;
    public static int iCurSelDay = 0;

    private void Start()
    {
        InitDisplayEffect();
        UpdateTime();
    }

    private void OnDisable()
    {
        // Zeroed so a fling that is still coasting when the panel hides does not keep moving the
        // wheels when it shows again.
        goYear.GetComponent<BirthdayPickerRoll>().fInertia = 0;
        goMonth.GetComponent<BirthdayPickerRoll>().fInertia = 0;
        goDay.GetComponent<BirthdayPickerRoll>().fInertia = 0;
    }

    public void UpdateTime()
    {
        //越界跳回合法区间
        if (iCurSelYear <= 1920)
        {
            iCurSelYear = 1920;
        }
        else if (iCurSelYear > DateTime.Now.Year)
        {
            iCurSelYear = DateTime.Now.Year;
        }

        // The month wraps instead of clamping: 0 becomes 12 and 13 becomes 1.
        if (iCurSelMonth < 1)
        {
            iCurSelMonth = 12;
        }
        else if (iCurSelMonth > 12)
        {
            iCurSelMonth %= 12;
        }

        // The day bounds depend on the corrected year and month, so this step must come after
        // them. Day 0 goes to the month's last day, and one past the last day goes back to 1.
        int iCurDayCount = GetDayCount(iCurSelYear, iCurSelMonth);
        if (iCurSelDay < 1)
        {
            iCurSelDay = iCurDayCount;
        }
        if (iCurSelDay > iCurDayCount)
        {
            iCurSelDay = 1;
        }

        //选中年月的极端值不能超过当前年月
        if (iCurSelYear == DateTime.Now.Year)
        {
            // In the current year, months after the current one are not allowed. The inertia of
            // both rolls is cut so they stop here rather than flinging on.
            if (iCurSelMonth > DateTime.Now.Month)
            {
                iCurSelMonth = DateTime.Now.Month;
                if (iCurSelDay > DateTime.Now.Day)
                {
                    iCurSelDay = DateTime.Now.Day;
                }
                goMonth.GetComponent<BirthdayPickerRoll>().fInertia = 0;
                goDay.GetComponent<BirthdayPickerRoll>().fInertia = 0;
            }
        }
        if (iCurSelYear == DateTime.Now.Year)
        {
            if (iCurSelMonth == DateTime.Now.Month)
            {
                if (iCurSelDay > DateTime.Now.Day)
                {
                    iCurSelDay = DateTime.Now.Day;
                    goDay.GetComponent<BirthdayPickerRoll>().fInertia = 0;
                }
            }
        }

        foreach (GameObject y in oYearList)
        {
            // With year 2000, the child named 4 shows 2000 and the child named 2 shows 1998; years
            // outside 1920 to now are left blank.
            int iListYearIdx = int.Parse(y.name) - 4 + iCurSelYear;
            if (iListYearIdx < 1920 || iListYearIdx > DateTime.Now.Year)
            {
                y.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                y.GetComponent<Text>().text = iListYearIdx.ToString() + "年";
            }
        }
        foreach (GameObject m in oMonthList)
        {
            int iOldValue = int.Parse(m.name);
            // The +12 keeps the sum positive for children below 4. With month 12, the child named
            // 4 gives 24, which is 0 mod 12 and so is shown as 12.
            int iCrtValue = iCurSelMonth + iOldValue + 12 - 4;
            if (iCrtValue % 12 == 0)
            {
                m.GetComponent<Text>().text = (12).ToString() + "月";
            }
            else
            {
                m.GetComponent<Text>().text = ((iCrtValue) % 12).ToString() + "月";
            }
        }
        foreach (GameObject d in oDayList)
        {
            int iIdx = int.Parse(d.name);
            // Uses the same wrap over the month's day count. With day 30 of 31, the child named 5
            // gives 62, which is 0 mod 31 and is shown as 31; the child named 6 gives 1.
            if ((iIdx - 4 + iCurSelDay + iCurDayCount) % iCurDayCount == 0)
            {
                d.GetComponent<Text>().text = iCurDayCount.ToString() + "日";
            }
            else
            {
                d.GetComponent<Text>().text = ((iIdx - 4 + iCurSelDay + iCurDayCount) % iCurDayCount).ToString() + "日";
            }
        }
    }

    private void InitDisplayEffect()
    {
        iCurSelYear = System.DateTime.Now.Year;
        iCurSelMonth = System.DateTime.Now.Month;
        iCurSelDay = System.DateTime.Now.Day;

        foreach (Transform year in goYear.transform)
        {
            oYearList.Add(year.gameObject);
        }
        foreach (GameObject y in oYearList)
        {
            string sName = y.name;
            // Alpha falls from 1 at the child named 4 to 0.5 at 2 and 6, and to 0 at 0 and 8. The
            // font shrinks by 2 per step from 32.
            float fAlpha = (1 - Mathf.Abs(4 - float.Parse(sName)) / 4);
            y.GetComponent<Text>().color = new Color(y.GetComponent<Text>().color.r, y.GetComponent<Text>().color.g, y.GetComponent<Text>().color.b, fAlpha);
            y.GetComponent<Text>().fontSize = 32 - Mathf.Abs(4 - int.Parse(sName)) * 2;
        }
        foreach (Transform month in goMonth.transform)
        {
            oMonthList.Add(month.gameObject);
        }
        foreach (GameObject m in oMonthList)
        {
            string sName = m.name;
            float fAlpha = (1 - Mathf.Abs(4 - float.Parse(sName)) / 4);
            m.GetComponent<Text>().color = new Color(m.GetComponent<Text>().color.r, m.GetComponent<Text>().color.g, m.GetComponent<Text>().color.b, fAlpha);
            m.GetComponent<Text>().fontSize = 32 - Mathf.Abs(4 - int.Parse(sName)) * 2;
        }
        foreach (Transform day in goDay.transform)
        {
            oDayList.Add(day.gameObject);
        }
        foreach (GameObject d in oDayList)
        {
            string sName = d.name;
            float fAlpha = (1 - Mathf.Abs(4 - float.Parse(sName)) / 4);
            d.GetComponent<Text>().color = new Color(d.GetComponent<Text>().color.r, d.GetComponent<Text>().color.g, d.GetComponent<Text>().color.b, fAlpha);
            d.GetComponent<Text>().fontSize = 32 - Mathf.Abs(4 - int.Parse(sName)) * 2;
        }
    }

    private int GetDayCount(int year, int month)
    {
        if (month == 1 || month == 3 || month == 5 || month == 7 || month == 8 || month == 10 || month == 12)
        {
            return 31;
        }
        if (month == 2)
        {
            // Gregorian leap rule: 2000 and 2024 are leap years, 2100 is not.
            if (year % 4 == 0 && year % 100 != 0 || year % 400 == 0)
            {
                return 29;
            }
            return 28;
        }
        return 30;
    }
}
