/*
 * Drives a two-column province/city picker. Its rows are the numbered children of goProvince and
 * goCity, and the child named 4 is the centre row. Start first styles each row by its distance
 * from the centre. UpdateTime then clamps the shared static indices iCurSelProvince and
 * iCurSelCity into range and writes the matching GlobalArea names into the rows. Other code reads
 * the static indices, such as the name-card panel when an area choice is finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AreaPicker : MonoBehaviour
{
    public GameObject goProvince;
    public GameObject goCity;

    // 显示列表
    private List<GameObject> oProvinceList = new List<GameObject>();
    private List<GameObject> oCityList = new List<GameObject>();

    /// <summary>
    /// Static, so the chosen indices outlive this object and are shared with every reader.
    /// UpdateTime keeps them inside GlobalArea's bounds.
    /// </summary>
    public static int iCurSelProvince = 0;	    // 全局选择的省份下标
    public static int iCurSelCity = 0;          // 全局选择的城市下标

    private void Start()
    {
        // Must run before UpdateTime because it fills the row lists that UpdateTime walks. With
        // empty lists, nothing would be written.
        InitDisplayEffect();
        UpdateTime();
    }

    private void OnDisable()
    {
        goProvince.GetComponent<AreaPickerRoll>().fInertia = 0f;
        goCity.GetComponent<AreaPickerRoll>().fInertia = 0f;
    }

    /// <summary>
    /// 方法 UpdateTime 更新时间
    /// </summary>
    public void UpdateTime()
    {
        // 一些安全性检查操作
        if (iCurSelProvince < 0)
        {
            iCurSelProvince = 0;
            // Clamping the province also zeroes fInertia on both rolls. The city clamp below does
            // not do this.
            goProvince.GetComponent<AreaPickerRoll>().fInertia = 0f;
            goCity.GetComponent<AreaPickerRoll>().fInertia = 0f;
        }
        else if (iCurSelProvince > GlobalArea.Province.Count - 1)
        {
            iCurSelProvince = GlobalArea.Province.Count - 1;
            goProvince.GetComponent<AreaPickerRoll>().fInertia = 0f;
            goCity.GetComponent<AreaPickerRoll>().fInertia = 0f;
        }
        // The city bound uses the city list of the already clamped province, so this check has to
        // follow the province check.
        if (iCurSelCity < 0)
        {
            iCurSelCity = 0;
        }
        else if (iCurSelCity > GlobalArea.City[iCurSelProvince].Count - 1)
        {
            iCurSelCity = GlobalArea.City[iCurSelProvince].Count - 1;
        }

        foreach (GameObject item in oProvinceList)
        {
            // Row names are offsets around 4. With iCurSelProvince 10, the row named 2 shows
            // province 8 and the row named 6 shows province 12. An index outside the list leaves
            // the row blank.
            int iValue = int.Parse(item.name) - 4 + iCurSelProvince;

            if (0 <= iValue && iValue < GlobalArea.Province.Count)
                item.GetComponent<Text>().text = GlobalArea.Province[iValue];
            else
                item.GetComponent<Text>().text = string.Empty;
        }

        foreach (GameObject item in oCityList)
        {
            int iValue = int.Parse(item.name) - 4 + iCurSelCity;

            if (0 <= iValue && iValue < GlobalArea.City[iCurSelProvince].Count)
                item.GetComponent<Text>().text = GlobalArea.City[iCurSelProvince][iValue];
            else
                item.GetComponent<Text>().text = string.Empty;
        }
    }

    private void InitDisplayEffect()
    {
        foreach (Transform item in goProvince.transform)
            oProvinceList.Add(item.gameObject);
        foreach (GameObject item in oProvinceList)
        {
            string sNumber = item.name;
            // Alpha falls off linearly from the centre: row 4 gets 1, rows 2 and 6 get 0.5, and
            // rows 0 and 8 get 0. Font size likewise goes from 32 at row 4 down to 24 at rows 0
            // and 8.
            float fAlpha = (1f - Mathf.Abs(4 - float.Parse(sNumber)) / 4f);
            item.GetComponent<Text>().color = new Color(item.GetComponent<Text>().color.r, item.GetComponent<Text>().color.g, item.GetComponent<Text>().color.b, fAlpha);
            item.GetComponent<Text>().fontSize = 32 - Mathf.Abs(4 - int.Parse(sNumber)) * 2;
        }

        foreach (Transform item in goCity.transform)
            oCityList.Add(item.gameObject);
        foreach (GameObject item in oCityList)
        {
            string sNumber = item.name;
            float fAlpha = (1f - Mathf.Abs(4 - float.Parse(sNumber)) / 4f);
            item.GetComponent<Text>().color = new Color(item.GetComponent<Text>().color.r, item.GetComponent<Text>().color.g, item.GetComponent<Text>().color.b, fAlpha);
            item.GetComponent<Text>().fontSize = 32 - Mathf.Abs(4 - int.Parse(sNumber)) * 2;
        }
    }
}
