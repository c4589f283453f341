/*
 * Builds the message list once: the first enable fires ReqMsgList. OnReqMsgList then splits the
 * returned items into normal and upset groups, orders each by remaining life, and lays them out
 * alternately with the left and right prefabs under transContent. A successful person search is
 * forwarded to the home-page panel. After a failed search, that panel is hidden and an
 * account-reset tip is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIXi : MonoBehaviour
{
    public GameObject panelHomePage;
    public GameObject prefabXiItemLeft;
    public GameObject prefabXiItemRight;
    public Transform transContent;
    public GameObject goNoneItem;

    /// <summary>
    /// Set on the first request and never cleared here, so later enables do not ask again and the
    /// existing rows are not rebuilt.
    /// </summary>
    private bool bHadReq = false;

    private void OnEnable()
    {
        KBEngine.Event.registerOut("OnReqMsgList", this, "OnReqMsgList");
        KBEngine.Event.registerOut("OnSearchSomeOneSuccess", this, "OnSearchSomeOneSuccess");
        KBEngine.Event.registerOut("OnSearchSomeOneFailed", this, "OnSearchSomeOneFailed");

        PreparePanel();
    }

    private void OnDisable()
    {
        KBEngine.Event.deregisterOut(this);
    }

    /// <summary>
    /// 方法 OnReqMsgList 请求消息清单
    /// </summary>
    /// <param name="listMsg"></param>
    public void OnReqMsgList(KBEngine.MESSAGE_ITEM_LIST listMsg)
    {
        List<KBEngine.MESSAGE_ITEM> listNormal = new List<KBEngine.MESSAGE_ITEM>();
        List<KBEngine.MESSAGE_ITEM> listUpset = new List<KBEngine.MESSAGE_ITEM>();
        foreach (KBEngine.MESSAGE_ITEM item in listMsg)
        {
            if (IsUpsetSprite(item.meetTime, item.totalChatMinute) == true)
            {
                if (item.spriteLevel > 0)
                    item.nickname = "失落的精灵";
                else
                    item.nickname = "逝去的回忆";
                // Upset items are renamed but shown only while their remaining life is positive.
                // Normal items are always kept.
                if (GetUpsetSpriteRemainLifeByMinute(item.meetTime, item.totalChatMinute) > 0)
                    listUpset.Add(item);
            }
            else
            {
                listNormal.Add(item);
            }
        }
        // With nothing to show, the placeholder appears and no rows are created.
        if (listUpset.Count + listNormal.Count == 0)
        {
            goNoneItem.SetActive(true);
            return;
        }
        else
        {
            goNoneItem.SetActive(false);
        }

        // Comparing y to x sorts in descending order, so the longest remaining life comes first.
        // Server time is re-read for each comparison.
        listNormal.Sort((x, y) => { return GetNormalSpriteRemainLifeByMinute(y.meetTime, y.totalChatMinute).CompareTo(GetNormalSpriteRemainLifeByMinute(x.meetTime, x.totalChatMinute)); });
        listUpset.Sort((x, y) => { return GetUpsetSpriteRemainLifeByMinute(y.meetTime, y.totalChatMinute).CompareTo(GetUpsetSpriteRemainLifeByMinute(x.meetTime, x.totalChatMinute)); });

        // The side flag is not reset between the two loops. After three normal items (left, right,
        // left), the first upset item goes right.
        bool bToLeft = true;
        foreach (KBEngine.MESSAGE_ITEM item in listNormal)
        {
            if (bToLeft == true)
            {
                GameObject item2 = Instantiate(prefabXiItemLeft, transContent);
                item2.GetComponent<XiItemCtl>().InitData(item);
            }
            else
            {
                GameObject item2 = Instantiate(prefabXiItemRight, transContent);
                item2.GetComponent<XiItemCtl>().InitData(item);
            }
            bToLeft = !bToLeft;
        }
        foreach (KBEngine.MESSAGE_ITEM item in listUpset)
        {
            if (bToLeft == true)
            {
                GameObject item2 = Instantiate(prefabXiItemLeft, transContent);
                item2.GetComponent<XiItemCtl>().InitData(item);
            }
            else
            {
                GameObject item2 = Instantiate(prefabXiItemRight, transContent);
                item2.GetComponent<XiItemCtl>().InitData(item);
            }
            bToLeft = !bToLeft;
        }
    }

    /// <summary>
    /// 方法 OnSearchSomeOneSuccess 请求某人信息成功
    /// </summary>
    /// <param name="nameCard"></param>
    /// <param name="lFootstep"></param>
    /// <param name="lAlbum"></param>
    public void OnSearchSomeOneSuccess(KBEngine.NAME_CARD nameCard, KBEngine.STEP_ITEM_LIST lFootstep, KBEngine.ALBUM_ITEM_LIST lAlbum, KBEngine.SPRITE_COMMENT_LIST lComment)
    {
        panelHomePage.GetComponent<UIHomePage>().RefreshPanel(nameCard, lFootstep, lAlbum, lComment);
    }

    /// <summary>
    /// 方法 OnSearchSomeOneFailed 请求某人信息失败
    /// </summary>
    public void OnSearchSomeOneFailed()
    {
        // Invoke calls the method by name, so renaming ShowResetMyDataEffect means changing this
        // string too.
        Invoke("ShowResetMyDataEffect", 0.5f);
    }

    /// <summary>
    /// Returns false for every input, so OnReqMsgList puts each item in the normal list.
    /// </summary>
    public static bool IsUpsetSprite(uint iMeetTime, uint iTotalChatMinute)
    {
		return false;
    }

    public static int GetUpsetSpriteRemainLifeByMinute(uint iMeetTime, uint iTotalChatMinute)
    {
        // Adds iTotalChatMinute times 3600 to iMeetTime. The delay below counts the minutes since
        // that point.
        uint iEndTime = iMeetTime + iTotalChatMinute * 60 * 60;
        int iDelay = (int)(GlobalTools.GetServerTime() - iEndTime) / 60;    // HomePage.cs 中服务器到目前服务器经过了几分钟
        // The divisor is clamped to the range 144 to 504. An input of 100 uses 144 and gives
        // 10080; 200 gives 7257; 600 uses 504 and gives 2880.
        int iAlreadyMinute = (int)(1451520f / Mathf.Min(Mathf.Max(iTotalChatMinute, 144f), 504f));
        return iAlreadyMinute - iDelay;
    }

    public static int GetNormalSpriteRemainLifeByMinute(uint iMeetTime, uint iTotalChatMinute)
    {
        // For example, iTotalChatMinute 3 gives 180. With 30 minutes since iMeetTime, the result
        // is 150, and it goes negative once the delay passes the total.
        int iAllMinute = (int)iTotalChatMinute * 60;

        int iDelay = (int)(GlobalTools.GetServerTime() - iMeetTime) / 60;    // HomePage.cs 中服务器到目前服务器经过了几分钟
        return iAllMinute - iDelay;
    }

    /// <summary>
    /// 方法 PreparePanel 准备面板内容
    /// </summary>
    private void PreparePanel()
    {
        if (bHadReq == false)
        {
            bHadReq = true;
            KBEngine.Event.fireIn("ReqMsgList");
        }
    }

    private void ShowResetMyDataEffect()
    {
        panelHomePage.SetActive(false);

        // 错误提示
        GameObject obj = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        GameObject dlg = Instantiate(obj, transform);
        dlg.GetComponent<ErrorTipsCtl>().Show("帐号已重置", 0.125f, 1f, 0.25f);
    }
}
