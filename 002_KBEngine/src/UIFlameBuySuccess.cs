/*
 * Shows the result of a completed slot purchase: UIFlameBuy fills it through RefreshPanel, and the
 * acknowledge button requests a fresh list so the ranking panel can refresh its buttons before
 * this panel closes.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Event = KBEngine.Event;

public class UIFlameBuySuccess : MonoBehaviour
{
    public Text txtPos;                                 // 排名
    public Text txtActualFee;                           // 实付款
    public Text txtStartTime;                           // 开始时间
    public Text txtEndTime;                             // 结束时间
    public Button btnIKnow;                             // 我知道了按钮
    public Transform transTipsPos;                      // 提示位置

    /// <summary>
    /// 脚本对象被启用（OnEnable应每次启用时触发，与Awake有区别）
    /// </summary>
    void OnEnable()
    {
        // Added on enable and removed on disable so repeated openings don't stack duplicate
        // listeners.
        btnIKnow.onClick.AddListener(OnClickIKnowBtn);
    }

    /// <summary>
    /// 脚本对象被禁用时调用
    /// </summary>
    void OnDisable()
    {
        btnIKnow.onClick.RemoveListener(OnClickIKnowBtn);
    }

    #region 按钮响应函数
    // 我知道了按钮
    void OnClickIKnowBtn()
    {
        Event.fireIn("ReqFlameList");
        this.gameObject.SetActive(false);
    }
    #endregion

    #region 小函数
    public void RefreshPanel(byte iPos, float fCash, uint iStartTime, uint iEndTime)
    {
        // iPos is zero-based and shown one-based; colour and tip offset follow the same 1 to 4, 5
        // and up, and position-10 rules as the purchase form, with larger x offsets.
        txtPos.text = (iPos + 1).ToString();
        if (iPos + 1 > 4)
        {
            txtPos.color = new Color(1, 0.584f, 0, 1);
        }
        else
        {
            txtPos.color = new Color(1, 0, 0.153f, 1);
        }
        if (iPos + 1 == 10)
        {
            transTipsPos.GetComponent<RectTransform>().anchoredPosition = new Vector2(398.32f, transTipsPos.GetComponent<RectTransform>().anchoredPosition.y);
        }
        else
        {
            transTipsPos.GetComponent<RectTransform>().anchoredPosition = new Vector2(341.96f, transTipsPos.GetComponent<RectTransform>().anchoredPosition.y);
        }
        txtActualFee.text = fCash.ToString("0.00");
        // Both times are server-time values from UIFlameBuy, passed to
        // GlobalTools.ConvertStringToDateTime as text.
        txtStartTime.text = GlobalTools.ConvertStringToDateTime(iStartTime.ToString());
        txtEndTime.text = GlobalTools.ConvertStringToDateTime(iEndTime.ToString());
    }
    #endregion
}
