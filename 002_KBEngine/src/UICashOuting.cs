/*
 * Read-only panel for a cash-out already applied for. InitPanel shows the amount with two decimals
 * (12.5 becomes "￥12.50"), a deadline of the apply time plus 86400, and the Alipay account. Back
 * or Escape hides it.
 */
using UnityEngine;
using KBEngine;
using UnityEngine.UI;

public class UICashOuting : MonoBehaviour
{
    public Button btnBack;

    public Text txtMoney;
    public Text txtTime;
    public Text txtAlipayAct;

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
    }

    void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBackBtn();
        }
    }

    // 返回按钮事件
    void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    // 刷新界面
    public void InitPanel(CASH_OUT dCashOut)
    {
        txtMoney.text = "￥" + dCashOut.applyCashCount.ToString("0.00");
        txtTime.text = GlobalTools.ConvertStringToDateTime((dCashOut.applyCashTime + 24 * 60 * 60).ToString()) + "之前";
        txtAlipayAct.text = dCashOut.alipayAccount;
    }
}
