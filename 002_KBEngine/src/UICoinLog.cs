/*
 * Builds a scrolling record list for one of two currencies from a server-supplied
 * CURRENCY_ITEM_LIST. ShowCurrencyList sets the title, then walks the items and keeps only those
 * with state 1. It looks each raw type code up in the matching category table and creates one
 * prefab row per match, giving the row a signed amount and the category number. Rows build up
 * under transContent until the page is disabled. ResetPanel then destroys them and shows the
 * empty-list tip again, so each opening starts with an empty list.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using KBEngine;
using System.Collections.Generic;

public class UICoinLog : MonoBehaviour
{
    /// <summary>
    /// The caller picks which table and title ShowCurrencyList uses.
    /// </summary>
    public enum CurrencyType
    {
        Coin = 0,
        Cash = 1,
    }

    public GameObject prefabCoinListItem;
    public Transform transContent;
    public Button btnBack;
    public Text txtTitle;
    public GameObject goTipsNoLog;

    /// <summary>
    /// Keys are display categories passed to each row, values are the raw item.type codes in that
    /// category. A code found in no list is skipped and shows no row.
    /// </summary>
    private Dictionary<byte, List<byte>> dCoinType = new Dictionary<byte, List<byte>>()   //币类型
    {
        {1, new List<byte>{1,2,3,4}},                    //获得与币
        {2, new List<byte>{5}},                          //退回与币
        {3, new List<byte>{15}},                         //赠送与币
        {4, new List<byte>{18}},                         //兑换与币
        {5, new List<byte>{17}}                          //回收与币
    };

    /// <summary>
    /// Same layout as the coin table but for cash records. Codes 101 to 117 all fall into category
    /// 3 and are shown without a sign.
    /// </summary>
    private Dictionary<byte, List<byte>> dCashType = new Dictionary<byte, List<byte>>()
    {
        {1, new List<byte>{6,7,8,9}},                    //获得现金
        {2, new List<byte>{10,11,14}},                   //提现现金
        {3, new List<byte>{101,102,103,104,105,106,107,111,112,113,114,115,116,117}},
        {4, new List<byte>{19}}
    };

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        PreparePanel();
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        ResetPanel();
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            // Escape has the same effect as the back button, and the OnDisable that follows clears
            // the rows.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickBackBtn();
            }
        }
    }

    private void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    public void ShowCurrencyList(CURRENCY_ITEM_LIST lCurrency, CurrencyType eType)
    {
        if (eType == CurrencyType.Coin)
        {
            txtTitle.text = "与灵币记录";
            // Walks the list from last to first, so rows appear in the reverse of the received
            // order.
            for (int i = lCurrency.Count - 1; i >= 0; i--)
            {
                CURRENCY_ITEM item = lCurrency[i];
                if (item.state == 1)
                {
                    // The first ten characters of orderNo are taken as the time source for the
                    // date text, so every shown order number needs at least ten characters or
                    // Substring throws.
                    string sDate = GlobalTools.ConvertStringToDateTime(item.orderNo.Substring(0, 10));

                    if (dCoinType[1].Contains(item.type))
                    {
                        // Hidden as soon as any row is made. With no matching state-1 items the
                        // tip stays visible.
                        goTipsNoLog.SetActive(false);
                        GameObject goCoinListItem = Instantiate(prefabCoinListItem, transContent);
                        // Categories 1 and 5 get a plus sign, 2 and 4 a minus sign, 3 none. For
                        // example, 12.5 is formatted with "0.00" and shown as "+12.50".
                        goCoinListItem.GetComponent<CurrencyItemCtl>().InitData(item.title, sDate, "+" + item.money.ToString("0.00"), 1);
                    }
                    else if (dCoinType[2].Contains(item.type))
                    {
                        goTipsNoLog.SetActive(false);
                        GameObject goCoinListItem = Instantiate(prefabCoinListItem, transContent);
                        goCoinListItem.GetComponent<CurrencyItemCtl>().InitData(item.title, sDate, "-" + item.money.ToString("0.00"), 2);
                    }
                    else if (dCoinType[3].Contains(item.type))
                    {
                        goTipsNoLog.SetActive(false);
                        GameObject goCoinListItem = Instantiate(prefabCoinListItem, transContent);
                        // No sign is added here, so the text is exactly "0.00"-formatted money.
                        goCoinListItem.GetComponent<CurrencyItemCtl>().InitData(item.title, sDate, item.money.ToString("0.00"), 3);
                    }
                    else if (dCoinType[4].Contains(item.type))
                    {
                        goTipsNoLog.SetActive(false);
                        GameObject goCoinListItem = Instantiate(prefabCoinListItem, transContent);
                        goCoinListItem.GetComponent<CurrencyItemCtl>().InitData(item.title, sDate, "-" + item.money.ToString("0.00"), 4);
                    }
                    else if (dCoinType[5].Contains(item.type))
                    {
                        goTipsNoLog.SetActive(false);
                        GameObject goCoinListItem = Instantiate(prefabCoinListItem, transContent);
                        goCoinListItem.GetComponent<CurrencyItemCtl>().InitData(item.title, sDate, "+" + item.money.ToString("0.00"), 5);
                    }
                }
            }
        }
        else if (eType == CurrencyType.Cash)
        {
            txtTitle.text = "现金记录";
            for (int i = lCurrency.Count - 1; i >= 0; i--)
            {
                CURRENCY_ITEM item = lCurrency[i];
                if (item.state == 1)
                {
                    string sDate = GlobalTools.ConvertStringToDateTime(item.orderNo.Substring(0, 10));

                    // Cash signs: categories 1 and 4 show a plus, 2 a minus, 3 none.
                    if (dCashType[1].Contains(item.type))
                    {
                        goTipsNoLog.SetActive(false);
                        GameObject goCoinListItem = Instantiate(prefabCoinListItem, transContent);
                        goCoinListItem.GetComponent<CurrencyItemCtl>().InitData(item.title, sDate, "+" + item.money.ToString("0.00"), 1);
                    }
                    else if (dCashType[2].Contains(item.type))
                    {
                        goTipsNoLog.SetActive(false);
                        GameObject goCoinListItem = Instantiate(prefabCoinListItem, transContent);
                        goCoinListItem.GetComponent<CurrencyItemCtl>().InitData(item.title, sDate, "-" + item.money.ToString("0.00"), 2);
                    }
                    else if (dCashType[3].Contains(item.type))
                    {
                        goTipsNoLog.SetActive(false);
                        GameObject goCoinListItem = Instantiate(prefabCoinListItem, transContent);
                        goCoinListItem.GetComponent<CurrencyItemCtl>().InitData(item.title, sDate, item.money.ToString("0.00"), 3);
                    }
                    else if (dCashType[4].Contains(item.type))
                    {
                        goTipsNoLog.SetActive(false);
                        GameObject goCoinListItem = Instantiate(prefabCoinListItem, transContent);
                        goCoinListItem.GetComponent<CurrencyItemCtl>().InitData(item.title, sDate, "+" + item.money.ToString("0.00"), 4);
                    }
                }
            }
        }
    }

    private void PreparePanel()
    {

    }

    private void ResetPanel()
    {
        // Destroy only takes effect at the end of the frame, so the children can be iterated while
        // they are queued for destruction.
        foreach (Transform childTransform in transContent)
        {
            Destroy(childTransform.gameObject);
        }
        goTipsNoLog.SetActive(true);
    }
}
