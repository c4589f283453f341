/*
 * Shows a scrolling list of sprite items that the KBEngine server sends in batches of 20 through
 * "ReqSpriteList". Pulling up loads more items, pulling down past the top refreshes the list, and
 * the panel adds its own inertia scrolling on release. At most 40 row objects exist; after that
 * CreateLingItem reuses them, and SwapEachOther rotates 20 children and shifts the content so the
 * rows on screen stay still. Every received item is kept in lSpriteData, and iDataIdx tracks which
 * slice is shown. The first load and each refresh send two requests, tracked by iGenItemsProg,
 * before scroll loading is allowed. While a load runs, HookTheScrollView locks the list, and its
 * type 0 unlocks it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UILing : MonoBehaviour
{
    public GameObject panelFlame;
    public GameObject panelHomePage;

    public GameObject prefabLingItem;                   //精灵预制件
    public ScrollRect scrollViewLing;                   //灵界
    public Transform transContent;                      //灵界中的列表
    public Button btnFlame;                             //留灵界
    public GameObject txtTipsLoading;                   //正在刷新...
    public Transform transLoading;                      //加载动画

    /// <summary>
    /// Set before every "ReqSpriteList" request and cleared when a second or later batch arrives;
    /// ReFreshPanel does nothing while it is set.
    /// </summary>
    private bool bReqing;                               //本地锁(客户端)，防止重复请求
    private bool bClearOld = false;                     //是否清空旧精灵
    /// <summary>
    /// The server's cursor, sent back unchanged with each request; OnReqSpriteList stores the value
    /// each reply carries.
    /// </summary>
    private int iLastIdx = -1;                          //上次请求返回的索引，-1为首次请求
    /// <summary>
    /// Index in lSpriteData of the first row in the lower half of the 40 shown rows. After the
    /// first load, items 0..39 are shown and the value is 20; the shown range is always iDataIdx-20
    /// to iDataIdx+19.
    /// </summary>
    private int iDataIdx = 0;                           //数据列表索引 
    private bool bUpLoading = false;                    //正在上部加载(往下拉)
    private bool bDownLoading = false;                  //正在下部加载(往上拉)
    private bool bDownRefreshing = false;               //正在往下拉刷新
    private int iNameIdx = 0;
    private KBEngine.SPRITE_LIST lSpriteData = new KBEngine.SPRITE_LIST();      //精灵数据列表
    private byte iGenItemsProg = 0;                                             //生成几行数据的进度，0默认生成iDefaultItemCnt行，1发送服务器拉下一批数据，2为处理完成可再次拉服务器
    /// <summary>
    /// Pooled row objects, capped at iDefaultItemCnt; CreateLingItem keeps their logical
    /// top-to-bottom order.
    /// </summary>
    private List<GameObject> lLingItems = new List<GameObject>();
    private int iBatchCnt = 20;                             //服务器一批返回的数量
    private int iDefaultItemCnt = 40;                       //默认生成几行数据
    private int iPullToLoadRange = 25;                      //往上/下拉触发加载的范围
    private int iPullDownToRefreshRange = 100;              //往下拉触发刷新的范围
    /// <summary>
    /// Each swap moves the content by this times iBatchCnt, which is 237 * 20 = 4740 units.
    /// </summary>
    private int iLingItemHeight = 237;                      //单个精灵所占的高度
    private int iScrollViewOffset = 175;                    //列表框置入Canvas的偏离量
    private bool bDraging = false;                          //正在拖拽
    private Vector2 v2BeginDragPos;                         //开始拖拽的触点
    private long iBeginDragTime;                            //开始拖拽的时间戳
    private bool bAutoRoll = false;                         //自动滚动
    private Vector3 v3TargetPos;                            //惯性到达的目标位置
    private bool bEnableInertia = true;                     //启用惯性
    private Vector2 v2DragingPos;                           //拖拽中仍在运动
    private long iStopDragTime;                             //停止拖拽的时间戳，用以过滤松手无反应的误判
    /// <summary>
    /// Set when a batch comes back with fewer than 20 items; after that, pull-up stops triggering
    /// once the data past the shown rows runs out.
    /// </summary>
    private bool bSpriteNotEnough = false;                  //精灵不足一页，解锁拖拽

    //////////////////////////////////////////////////////////////////////////////////////////////////////

    void Awake()
    {
        GlobalTools.AddTriggersListener(scrollViewLing.gameObject, EventTriggerType.BeginDrag, OnBeginDragScrollView);
        GlobalTools.AddTriggersListener(scrollViewLing.gameObject, EventTriggerType.Drag, OnDragScrollView);
        GlobalTools.AddTriggersListener(scrollViewLing.gameObject, EventTriggerType.EndDrag, OnEndDragScrollView);
    }

    void OnEnable()
    {
        btnFlame.onClick.AddListener(OnClickFlameBtn);
        scrollViewLing.onValueChanged.AddListener(OnValueChangedScrollViewLing);
        KBEngine.Event.registerOut("OnReqSpriteList", this, "OnReqSpriteList");
        KBEngine.Event.registerOut("OnReqSpriteHomePage", this, "OnReqSpriteHomePage");
        PreparePanel();
    }

    void OnDisable()
    {
        btnFlame.onClick.RemoveListener(OnClickFlameBtn);
        scrollViewLing.onValueChanged.RemoveListener(OnValueChangedScrollViewLing);
        KBEngine.Event.deregisterOut(this);
    }

    void Update()
    {
        if(bAutoRoll)
        {
            Vector3 newPos = transContent.GetComponent<RectTransform>().localPosition;
            // Each frame closes deltaTime*4 of the remaining gap, about 6.7% at 60 frames per
            // second, and the roll ends once it is within 20 units of the target.
            newPos = Vector3.Lerp(newPos, v3TargetPos, Time.deltaTime * 4);
            transContent.GetComponent<RectTransform>().localPosition = newPos;

            float fDiff = Mathf.Abs(v3TargetPos.y - newPos.y);
            if(fDiff < 20)
                bAutoRoll = false;
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////

    void OnClickFlameBtn()
    {
        panelFlame.SetActive(true);
    }

    private void OnBeginDragScrollView(BaseEventData oArg)
    {
        // While a load has inertia disabled, no start point is recorded.
        if(!bEnableInertia)
            return;

        //本次惯性的目标可以被控制
        bAutoRoll = false;

        v2BeginDragPos = oArg.currentInputModule.input.mousePosition;
        iBeginDragTime = GlobalTools.GetUnixTimestamp13();
    }
	
    private void OnDragScrollView(BaseEventData oArg)
    {
        //有正常拖拽
        if(!bDraging)
        {
            bDraging = true;
        }

        //每拖拽15个差量，记录停止拖拽时间
        float fOffsetY = oArg.currentInputModule.input.mousePosition.y - v2DragingPos.y;
        if(fOffsetY >= 15 || fOffsetY <= -15)
        {
            iStopDragTime = GlobalTools.GetUnixTimestamp13();
            v2DragingPos = oArg.currentInputModule.input.mousePosition;
        }

    }

    private void OnEndDragScrollView(BaseEventData oArg)
    {
        //松手了
        bDraging = false;

        //如果最后的拖拽差量为0，视为停住后松手，不加惯性
        long iCurTime = GlobalTools.GetUnixTimestamp13();
        long iTimeDiff = iCurTime - iStopDragTime;
        // More than 30 timestamp units since the last real movement means the finger had stopped,
        // so release adds no inertia.
        if(iTimeDiff > 30)
            return;

        if(!bEnableInertia)
            return;

        //松手时的触点
        Vector2 v2EndDragPos = oArg.currentInputModule.input.mousePosition;

        //总的时间
        long iTotalTime = GlobalTools.GetUnixTimestamp13() - iBeginDragTime;

        //算速度
        float iSpeed = (v2EndDragPos.y - v2BeginDragPos.y) / iTotalTime;

        //算目标
        Vector3 curPos = transContent.GetComponent<RectTransform>().localPosition;
        // Squaring loses the sign, and the next line puts it back. Example: 300 units upward over
        // 150 time units gives a speed of 2, so the distance is 2*2*46 = 184 and the target is 184
        // above the current y.
        float iDistance = iSpeed * iSpeed * 46;
        if(iSpeed < 0)
            iDistance = -iDistance;
        v3TargetPos = new Vector3(curPos.x, curPos.y + iDistance, curPos.z);

        //开始滚动
        bAutoRoll = true;
    }

    /// <summary>
    /// Runs on every scroll movement, including the elastic bounce and inertia after release; loads
    /// are only triggered from here.
    /// </summary>
    void OnValueChangedScrollViewLing(Vector2 arg0)
    {
        //顶端提示
        if(iDataIdx - iBatchCnt <= 0)
        {
            RectTransform rectTxtTipsLoading;
            rectTxtTipsLoading = txtTipsLoading.GetComponent<RectTransform>();
            Vector2 newAnchoredPosition = rectTxtTipsLoading.anchoredPosition;
            newAnchoredPosition.y = transContent.GetComponent<RectTransform>().localPosition.y - iScrollViewOffset + 70;
            rectTxtTipsLoading.anchoredPosition = newAnchoredPosition;
            if(bDownRefreshing)
            {
                txtTipsLoading.GetComponent<Text>().text = "正在刷新";
            }
            else
            {
                if(transContent.GetComponent<RectTransform>().localPosition.y < -iPullDownToRefreshRange)
                {
                txtTipsLoading.GetComponent<Text>().text = "释放立即刷新";
                }
                else
                {
                txtTipsLoading.GetComponent<Text>().text = "下拉刷新";
                }
            }
        }

        //异常态
        if(iGenItemsProg < 2)
            return;

        //如果正在刷新、加载，将返回
        if(bDraging || bDownRefreshing || bUpLoading || bDownLoading || bClearOld)
            return;

        //往上/下拉触发剩余生成新精灵，0.4秒后交换
        float iContentHei = transContent.GetComponent<RectTransform>().sizeDelta.y;
        float iPosY = transContent.GetComponent<RectTransform>().localPosition.y;
        // Pull-up fires when y exceeds contentHeight - 1134, from (1334 - height) + y - 175 > 25.
        // The first clause skips it when a short batch has arrived and no cached data lies past
        // the shown rows.
        if(!(bSpriteNotEnough && iDataIdx + iBatchCnt > lSpriteData.Count - 1) && (1334 - iContentHei) + iPosY - iScrollViewOffset > iPullToLoadRange)
        {
            bUpLoading = true;
            // Pins the content past its bottom edge and shows the bottom loading animation until
            // the swap unlocks it.
            HookTheScrollView(1);
            // The cache can't fill the next 20 rows, so the server is asked, and its reply at
            // iGenItemsProg 2 builds the rows and swaps. Otherwise the rows come from lSpriteData
            // and LoadNextBatch swaps them 0.4 s later.
            if(iDataIdx + iBatchCnt > lSpriteData.Count - 1)
            {
                if(!bReqing)
                {
                    bReqing = true;
                    KBEngine.Event.fireIn("ReqSpriteList", iLastIdx);
                }
            }
            else
            {
                for(int i = iDataIdx + iBatchCnt; i < iDataIdx + iBatchCnt * 2; i++)
                {
                    // Indices past the data produce hidden rows, so the pool still rotates by a
                    // full 20.
                    CreateLingItem(i < lSpriteData.Count ? lSpriteData[i] : null, 0);
                }
                Invoke("LoadNextBatch", 0.4f);
            }
        }
        else if(iPosY < -iPullToLoadRange)
        {
            //已经处于列表顶端，待数据充裕再拉服务器刷新一次最新
            if(iDataIdx - iBatchCnt <= 0)
            {
                // Only at the top, and only when pulled past -100, does a full refresh start; a
                // pull between -25 and -100 does nothing.
                if(iPosY < -iPullDownToRefreshRange)
                {
                    //松手返回顶端
                    EnableInertia(false);
                    // If ReFreshPanel starts, its HookTheScrollView(2, 90) then moves the content
                    // to -90.
                    transContent.GetComponent<RectTransform>().localPosition = new Vector3(transContent.GetComponent<RectTransform>().localPosition.x, -70, transContent.GetComponent<RectTransform>().localPosition.z);
                    transContent.parent.parent.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Unrestricted;
                    ReFreshPanel();
                }
            }
            else
            {
                bDownLoading = true;
                HookTheScrollView(2, 70);
                // Fills rows from the bottom up. Example: with iDataIdx 40 it creates items 19
                // down to 0, each taking the bottom pooled object and putting it at the front.
                for(int i = iDataIdx - iBatchCnt - 1; i >= iDataIdx - iBatchCnt * 2; i--)
                {
                    CreateLingItem(lSpriteData[i], 1);
                }
                Invoke("LoadLastBatch", 0.4f);
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////

    public void OnReqSpriteList(int iLastIdx, KBEngine.SPRITE_LIST listSprite)
    {
        // A short batch marks the end of the data; inertia stays off and Elastic movement lets the
        // list bounce at its ends.
        if(listSprite.Count < iBatchCnt)
        {
            bSpriteNotEnough = true;
            EnableInertia(false);
            transContent.parent.parent.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;    
        }

        if(iGenItemsProg == 0)
        {
            // Old rows are cleared only when the first refresh reply arrives, so the old list
            // stays visible while the request is pending.
            if(bClearOld)
            {
                lSpriteData.Clear();
                lLingItems.Clear();
                foreach(Transform trans in transContent)
                {
                    Destroy(trans.gameObject);
                }
                transLoading.gameObject.SetActive(false);
                HookTheScrollView(0);
            }

            iGenItemsProg++;
            foreach(KBEngine.SPRITE_ITEM oData in listSprite)
            {
                CreateLingItem(oData, 0);
            }
            bReqing = true;
            // The second request of a first load or refresh uses the cursor from this reply, which
            // is the parameter and not the field.
            KBEngine.Event.fireIn("ReqSpriteList", iLastIdx);
        }
        else if(iGenItemsProg == 1)
        {
            iGenItemsProg++;
            foreach(KBEngine.SPRITE_ITEM oData in listSprite)
            {
                CreateLingItem(oData, 0);
            }
            iDataIdx += iBatchCnt;
            bReqing = false;

            if(bClearOld)
            {
                bDownRefreshing = false;
                bClearOld = false;
            }
        }
        else
        {
            foreach(KBEngine.SPRITE_ITEM oData in listSprite)
            {
                CreateLingItem(oData, 0);
            }
            // Pads the batch to 20 rows. Example: 12 items give 8 hidden rows, so the 20-child
            // rotation in SwapEachOther stays aligned.
            for(int i = listSprite.Count; i < iBatchCnt; i++)
            {
                CreateLingItem(null, 0);
            }
            iDataIdx += iBatchCnt;

            SwapEachOther(0);
            HookTheScrollView(0);
            bUpLoading = false;
            bReqing = false;
        }

        this.iLastIdx = iLastIdx;
        // Data is stored after the rows are built, so the received batch extends the indices that
        // iDataIdx counts over.
        foreach(KBEngine.SPRITE_ITEM oData in listSprite)
        {
            lSpriteData.Add(oData);
        }
    }

    public void OnReqSpriteHomePage(KBEngine.NAME_CARD nameCard, KBEngine.STEP_ITEM_LIST lFootstep, KBEngine.ALBUM_ITEM_LIST lAlbum, KBEngine.SPRITE_COMMENT_LIST lComment)
    {
        panelHomePage.GetComponent<UIHomePage>().RefreshPanel(nameCard, lFootstep, lAlbum, lComment);
    }

    public void ReFreshPanel()
    {
        // A refresh is ignored while any request is pending.
        if(bReqing)
        {
            return;
        }
        bDownRefreshing = true;
        HookTheScrollView(2, 90);
        transLoading.gameObject.SetActive(true);
        // Both loading children are hidden during a refresh, and the loading container stays
        // active.
        transLoading.GetChild(0).gameObject.SetActive(false);
        transLoading.GetChild(1).gameObject.SetActive(false);
        bClearOld = true;
        bSpriteNotEnough = false;
        iLastIdx = -1;
        iDataIdx = 0;
        iNameIdx = 0;
        iGenItemsProg = 0;
        bReqing = true;
        KBEngine.Event.fireIn("ReqSpriteList", iLastIdx);
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////

    private void PreparePanel()
    {
        //拉初始一批数据
        if(iLastIdx == -1)
        {
            // Runs on every OnEnable but requests only while iLastIdx is -1, so re-showing the
            // panel keeps the loaded list.
            bReqing = true;
            KBEngine.Event.fireIn("ReqSpriteList", iLastIdx);
        }
    }

    //生成精灵&向列表中填充数据
    private void CreateLingItem(KBEngine.SPRITE_ITEM oData, byte iType)
    {
        GameObject goSpriteItem;

        // Below 40 objects a new row is made; beyond that, type 0 takes the top object for a row
        // added below, and type 1 takes the bottom object for a row added above. Sibling order is
        // left to SwapEachOther.
        if(lLingItems.Count < iDefaultItemCnt)
        {
            goSpriteItem = Instantiate(prefabLingItem, transContent);
            goSpriteItem.name = "item" + iNameIdx++;
            lLingItems.Add(goSpriteItem);
        }
        else
        {
            if(iType == 0)
            {
                goSpriteItem = lLingItems[0];
                lLingItems.RemoveAt(0);
                lLingItems.Add(goSpriteItem);
            }
            else
            {
                goSpriteItem = lLingItems[lLingItems.Count - 1];
                lLingItems.RemoveAt(lLingItems.Count - 1);
                lLingItems.Insert(0, goSpriteItem);
            }
        }

        //没有数据的行隐藏
        goSpriteItem.SetActive(oData != null);
        if(oData != null)
            goSpriteItem.GetComponent<LingItemCtl>().InitData(oData);
    }

    //钩子控制滚动条，当初始加载/加载后，此时滚动条不能拖动，需加载完毕再解锁
    private void HookTheScrollView(byte iType, int iRange = 100)
    {
        //解锁
        if(iType == 0)
        {
            // Unlocking puts Elastic movement back; the locked types use Unrestricted so the
            // content can sit past its edges without snapping back.
            EnableInertia(true);
            transContent.parent.parent.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
            transLoading.gameObject.SetActive(false);
        }
        //上部
        else if(iType == 1)
        {
            float iContentHei = transContent.GetComponent<RectTransform>().sizeDelta.y;
            EnableInertia(false);
            // Places the content iRange beyond its bottom edge, from contentHeight - 1334 + 175 +
            // iRange.
            transContent.GetComponent<RectTransform>().localPosition = new Vector3(transContent.GetComponent<RectTransform>().localPosition.x, iContentHei - 1334 + iScrollViewOffset + iRange, transContent.GetComponent<RectTransform>().localPosition.z);
            transContent.parent.parent.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Unrestricted;
            transLoading.gameObject.SetActive(true);
            transLoading.GetChild(0).gameObject.SetActive(false);
            transLoading.GetChild(1).gameObject.SetActive(true);
        }
        //底部
        else if(iType == 2)
        {
            EnableInertia(false);
            transContent.GetComponent<RectTransform>().localPosition = new Vector3(transContent.GetComponent<RectTransform>().localPosition.x, -iRange, transContent.GetComponent<RectTransform>().localPosition.z);
            transContent.parent.parent.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Unrestricted;
            transLoading.gameObject.SetActive(true);
            transLoading.GetChild(0).gameObject.SetActive(true);
            transLoading.GetChild(1).gameObject.SetActive(false);
        }
    }

    //交换内容
    private void SwapEachOther(byte iType)
    {
        // With 40 children, moving the first 20 to the end is a rotation by half, so both
        // directions give the same order. The y shift of 4740 units then keeps the visible rows in
        // place.
        for(int i = 0; i < iBatchCnt; i++)
        {
            Transform firstRollToEnd = transContent.GetChild(0);
            firstRollToEnd.SetAsLastSibling();
        }
        Vector3 newTopPosition = transContent.GetComponent<RectTransform>().localPosition;
        if(iType == 0)
        {
            newTopPosition.y -= iLingItemHeight * iBatchCnt;
        }
        else if(iType == 1)
        {
            newTopPosition.y += iLingItemHeight * iBatchCnt;
        }
        transContent.GetComponent<RectTransform>().localPosition = newTopPosition;
    }

    //加载下一批数据
    private void LoadNextBatch()
    {
        // Runs 0.4 s after a pull-up has filled rows from the cache; clearing bUpLoading lets the
        // next pull trigger.
        SwapEachOther(0);
        HookTheScrollView(0);
        iDataIdx += iBatchCnt;

        bUpLoading = false;
    }

    //加载上一批数据
    private void LoadLastBatch()
    {
        // The matching step after a pull-down has filled rows above; iDataIdx goes back by one
        // batch.
        SwapEachOther(1);
        HookTheScrollView(0);
        iDataIdx -= iBatchCnt;

        bDownLoading = false;
    }

    private void EnableInertia(bool bEnable)
    {
        bEnableInertia = bEnable;
        if(!bEnable)
        {
            // Disabling also stops any inertia roll that is running.
            bAutoRoll = false;
        }
    }
}
