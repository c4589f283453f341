/*
 * Fills one row of the currency ledger with title, time and amount, and colors the amount by the
 * row's type code.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 货币流水项目
/// </summary>
public class CurrencyItemCtl : MonoBehaviour {

    public Text txtTitle;
    public Text txtTime;
    public Text txtMoney;

    /// <summary>
    /// The three strings are shown exactly as passed in, with no formatting applied here.
    /// </summary>
    public void InitData(string sTitle, string sTime, string sMoney, byte iType)
    {
        txtTitle.text = sTitle;
        txtTime.text = sTime;
        txtMoney.text = sMoney;

        if (iType == 1)      /// 礼物收入
        {
            txtMoney.color = new Color(118f / 255f, 218f / 255f, 243f / 255f);
        }
        else if (iType == 2) /// 奖金
        {
            txtMoney.color = new Color(1f, 74f / 255f, 74f / 255f);
        }
        else if (iType == 3) /// 充值
        {
            txtMoney.color = new Color(243f / 255f, 234f / 255f, 118f / 255f);
        }
        else if (iType == 4) /// 守护
        {
            txtMoney.color = new Color(186f / 255f, 118f / 255f, 243f / 255f);
        }
        else                 /// 直播回放收入
        {
            txtMoney.color = new Color(118f / 255f, 243f / 255f, 128f / 255f);
        }
    }
}
