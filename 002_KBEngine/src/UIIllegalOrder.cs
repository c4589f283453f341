/*
 * Shows a list of orders fetched through KBEngine. The refresh button fires ReqIllegalOrderList,
 * and the reply rebuilds the scroll content with one item prefab per order. The callback is
 * registered on enable and dropped on disable.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Newtonsoft.Json.Linq;
using Event = KBEngine.Event;

public class UIIllegalOrder : MonoBehaviour
{
    public GameObject prefabIllegalOrderItem;          // 非法订单的预设
    public Button btnRefresh;                               // 刷新按钮
    public Transform transContent;                          // content所在位置

    void OnEnable()
    {
        // 给控件添加响应
        btnRefresh.onClick.AddListener(OnClickRefreshBtn);

        // 注册回调方法
        Event.registerOut("OnReqIllegalOrderList", this, "OnReqIllegalOrderList");
    }

    void OnDisable()
    {
        // 解除绑定
        btnRefresh.onClick.RemoveListener(OnClickRefreshBtn);

        // 解除回调方法
        Event.deregisterOut(this);
    }

    void OnClickRefreshBtn()
    {
        Event.fireIn("ReqIllegalOrderList");
    }

    public void OnReqIllegalOrderList(ILLEGALORDERMGR_ITEM_LIST lOrder)
    {
        // 清除所有的现有item
        foreach (Transform item in transContent)
        {
            // Destroy takes effect at the end of the frame, so the child list does not change
            // during this loop and the old rows are gone before the new ones render.
            Destroy(item.gameObject);
        }

        // An empty list leaves the content cleared and shows a tip instead of rows. Otherwise a
        // success tip is shown, and each order gets its own item initialised from that order.
        if (lOrder.Count == 0)
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show("当前无订单", 0.125f, 1.0f, 0.25f);
        }
        else
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show("刷新成功", 0.125f, 1.0f, 0.25f);

            foreach (ILLEGALORDERMGR_ITEM order in lOrder)
            {
                GameObject oItemObj = Instantiate(prefabIllegalOrderItem, transContent);
                IllegalOrderItemCtl oItem = oItemObj.GetComponent<IllegalOrderItemCtl>();         
                oItem.InitData(order);
            }
        }

    }
}
