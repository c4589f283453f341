/*
 * Runs the text chat panel of an order: on wake it shows a loading overlay while the background
 * photo downloads, fetches both avatars one after the other, and picks the other party's nickname
 * and NIM account by whether the user is the client. Sending rejects blank input, swaps spaces for
 * no-break spaces, sends through CNIM and adds a local bubble. NIM messages from the same peer are
 * queued onto the main thread and added as the other side's bubble. The three-dot button toggles
 * between two color skins, and the finish button hands over to the parent's FinishOrder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KBEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Newtonsoft.Json;
using NIMSDK;
using NIM;
using NIM.Extension;
using NIM.Nos;

public class UIChatText : MonoBehaviour
{
    public GameObject prefabTextMsgMine;
    public GameObject prefabTextMsgOther;

    public ScrollRect scrollRectList;
    public Transform transContent;
    public Button btnFinishChat;
    public Text txtNickname;
    public Button btnThreeDot;
    public InputField inputFieldMsg;
    public Button btnSend;
    public Image imgToolBar;
    public Image imgToolBarLine;
    public Image imgBgMask;
    public Image imgFuncBar;

    public Transform transBuffer;
    public Transform transBufferLine;

    private enum TextMsg_Type
    {
        Mine,
        Other
    }
    /// <summary>
    /// NIM account of the other party; incoming messages from any other sender are dropped.
    /// </summary>
    string strOtherNIMAct;
    /// <summary>
    /// Replacing spaces with this keeps Text from wrapping a message at its spaces.
    /// </summary>
    const string NO_BREAK_SPACE = "\u00A0"; // 不换行空格
    /// <summary>
    /// Widest a bubble's text may grow before it is fixed to this width and wraps.
    /// </summary>
    const int TEXTMSGITEM_MAX_WIDTH = 447;
    /// <summary>
    /// Starts on the colored skin, so the first three-dot click switches to white.
    /// </summary>
    bool bColorfulSkin = true;

    void Awake()
    {
        // The overlay and progress line stay up until LoadImgByUrl has the background photo.
        transBuffer.GetComponentInChildren<Text>().text = "渲染主题..";
        transBuffer.gameObject.SetActive(true);
        transBufferLine.gameObject.SetActive(true);
        StartCoroutine(LoadImgByUrl(GlobalData.nameCard.orderData.homePagePhotoServer, GetComponent<Image>()));

        // Server avatar first; its callback then starts the client avatar download.
        NosAPI.Download(GlobalData.nameCard.orderData.avatarServer, OnDownloadServerCompleted);

        if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)   // 如果本人是客户
        {
            txtNickname.text = GlobalData.nameCard.orderData.nicknameServer;
            strOtherNIMAct = GlobalTools.GetNIMLoginAct(GlobalData.nameCard.orderData.NIMActServer);
        }
        else
        {
            txtNickname.text = GlobalData.nameCard.orderData.nicknameClient;
            strOtherNIMAct = GlobalTools.GetNIMLoginAct(GlobalData.nameCard.orderData.NIMActClient);
        }

        GlobalTools.AddTriggersListener(inputFieldMsg.gameObject, EventTriggerType.Select, OnSelectInputField);
    }

    void OnEnable()
    {
        // Keeps the screen awake while chatting; OnDisable restores the system setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        NIMEvents.OnNIMReceiveTextMsg += NIMEvents_ReceiveTextMsg;

        btnFinishChat.onClick.AddListener(OnClickFinishChatBtn);
        btnThreeDot.onClick.AddListener(OnClickThreeDotBtn);
        btnSend.onClick.AddListener(OnClickSendBtn);
    }

    void OnDisable()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        NIMEvents.OnNIMReceiveTextMsg -= NIMEvents_ReceiveTextMsg;

        btnFinishChat.onClick.RemoveListener(OnClickFinishChatBtn);
        btnThreeDot.onClick.RemoveListener(OnClickThreeDotBtn);
        btnSend.onClick.RemoveListener(OnClickSendBtn);
    }

    public void OnSelectInputField(BaseEventData arg0)
    {
        // Zero is the bottom of the list, where the newest messages are.
        scrollRectList.verticalNormalizedPosition = 0;
    }

    void OnClickFinishChatBtn()
    {
        // Finishing is delegated to the CChatMgr on the parent object.
        transform.parent.GetComponent<CChatMgr>().FinishOrder();
    }

    void OnClickThreeDotBtn()
    {
        // Flips first, so the branch below applies the skin being switched to.
        bColorfulSkin = !bColorfulSkin;
        if (!bColorfulSkin)
        {
            imgBgMask.color = CChatMgr.WhiteSKin.cBgMask;
            imgToolBar.color = CChatMgr.WhiteSKin.cImgToolBar;
            imgToolBarLine.color = CChatMgr.WhiteSKin.cToolBarLine;
            // Child images and texts are looked up by name under each control.
            GlobalTools.GetComponentInChildrenByName<Image>("Img_FinishOrder", btnFinishChat.transform).color = CChatMgr.WhiteSKin.cFinishChatBtn;
            txtNickname.color = CChatMgr.WhiteSKin.cNickname;
            GlobalTools.GetComponentInChildrenByName<Image>("Img_ThreeDot", btnThreeDot.transform).color = CChatMgr.WhiteSKin.cThreeDot;
            imgFuncBar.color = CChatMgr.WhiteSKin.cImgFuncBar;

            GlobalTools.GetComponentInChildrenByName<Text>("Placeholder", inputFieldMsg.transform).color = CChatMgr.WhiteSKin.cPlaceholder;
            GlobalTools.GetComponentInChildrenByName<Text>("Text", inputFieldMsg.transform).color = CChatMgr.WhiteSKin.cMsgText;
        }
        else
        {
            imgBgMask.color = CChatMgr.ColorfulSKin.cBgMask;
            imgToolBar.color = CChatMgr.ColorfulSKin.cImgToolBar;
            imgToolBarLine.color = CChatMgr.ColorfulSKin.cToolBarLine;
            GlobalTools.GetComponentInChildrenByName<Image>("Img_FinishOrder", btnFinishChat.transform).color = CChatMgr.ColorfulSKin.cFinishChatBtn;
            txtNickname.color = CChatMgr.ColorfulSKin.cNickname;
            GlobalTools.GetComponentInChildrenByName<Image>("Img_ThreeDot", btnThreeDot.transform).color = CChatMgr.ColorfulSKin.cThreeDot;
            imgFuncBar.color = CChatMgr.ColorfulSKin.cImgFuncBar;

            GlobalTools.GetComponentInChildrenByName<Text>("Placeholder", inputFieldMsg.transform).color = CChatMgr.ColorfulSKin.cPlaceholder;
            GlobalTools.GetComponentInChildrenByName<Text>("Text", inputFieldMsg.transform).color = CChatMgr.ColorfulSKin.cMsgText;
        }
    }

    void OnClickSendBtn()
    {
        // Whitespace-only input shows a short tip instead of sending.
        if(inputFieldMsg.text.Trim() == string.Empty)
        {
            GameObject prefabErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goErrorTips = Instantiate(prefabErrorTips, transform);
            goErrorTips.GetComponent<ErrorTipsCtl>().Show("不能发送空白消息哦~", 0.125f, 1f, 0.25f);
        }
        else
        {
            // Runs before sending, so the peer also receives the no-break spaces.
            PreventAutoNewLine();
            CNIM.LVSendText(strOtherNIMAct, inputFieldMsg.text);
            AddTextMessage(inputFieldMsg.text);
            inputFieldMsg.text = string.Empty;
        }
    }

    void NIMEvents_ReceiveTextMsg(string senderID, string txt)
    {
        if (senderID != strOtherNIMAct)
        {
            return;
        }
        // The NIM callback is handed to Loom so the bubble is created on Unity's main thread.
        Loom.QueueOnMainThread(() => {
            AddTextMessage(txt, TextMsg_Type.Other);
        });
    }

    #region 下载双方头像及添加消息
    void OnDownloadServerCompleted(int rescode, string filePath, string callId, string resId)
    {
        // 200 marks a successful download; on any other code the client avatar is still fetched.
        if (rescode == 200)
        {
            // When the user is the client, the server avatar goes on the other side's bubble,
            // otherwise on the user's own.
            if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)   // 如果本人是客户
            {
                Loom.QueueOnMainThread(() =>
                {
                    // The texture goes on the prefab itself, so bubbles instantiated from then on
                    // carry the avatar.
                    StartCoroutine(GlobalTools.LoadImgByFilePath(filePath, prefabTextMsgOther.GetComponentInChildren<RawImage>(), false));
                });
            }
            else
            {
                Loom.QueueOnMainThread(() =>
                {
                    StartCoroutine(GlobalTools.LoadImgByFilePath(filePath, prefabTextMsgMine.GetComponentInChildren<RawImage>(), false));
                });
            }

            NosAPI.Download(GlobalData.nameCard.orderData.avatarClient, OnDownloadClientCompleted);
        }
        else
        {
            NosAPI.Download(GlobalData.nameCard.orderData.avatarClient, OnDownloadClientCompleted);
        }
    }

    void OnDownloadClientCompleted(int rescode, string filePath, string callId, string resId)
    {
        if (rescode == 200)
        {
            // Mirror of the server case: the client avatar is the user's own when the user is the
            // client.
            if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)   // 如果本人是客户
            {
                Loom.QueueOnMainThread(()=> {
                    StartCoroutine(GlobalTools.LoadImgByFilePath(filePath, prefabTextMsgMine.GetComponentInChildren<RawImage>(), false));
                });
            }
            else
            {
                Loom.QueueOnMainThread(() => {
                    StartCoroutine(GlobalTools.LoadImgByFilePath(filePath, prefabTextMsgOther.GetComponentInChildren<RawImage>(), false));
                });
            }
        }
    }

    void AddTextMessage(string txt, TextMsg_Type msgType = TextMsg_Type.Mine)
    {
        // Jumps to the bottom before adding the row.
        scrollRectList.verticalNormalizedPosition = 0;

        Text txtIns = null;
        if (msgType == TextMsg_Type.Mine)
            txtIns = Instantiate(prefabTextMsgMine, transContent).GetComponentInChildren<Text>();
        else
            txtIns = Instantiate(prefabTextMsgOther, transContent).GetComponentInChildren<Text>();
        txtIns.text = txt;
        // Long text: the layout group stops sizing the width and the text is fixed at 447, e.g. a
        // preferred 600 becomes 447 and wraps onto more lines.
        if (txtIns.preferredWidth > TEXTMSGITEM_MAX_WIDTH)
        {
            txtIns.GetComponentInParent<HorizontalLayoutGroup>().childControlWidth = false;
            RectTransform oRTF = txtIns.GetComponent<RectTransform>();
            oRTF.sizeDelta = new Vector2(TEXTMSGITEM_MAX_WIDTH, oRTF.sizeDelta.y);
        }

        // An upward velocity keeps the list scrolling toward the new row after it enlarges the
        // content.
        scrollRectList.velocity = new Vector2(0, 1444);
    }
#endregion

    public IEnumerator LoadImgByUrl(string sUrl, Image img)
    {
        WWW www = new WWW(sUrl);
        while (!www.isDone)
        {
            // The width offset grows from -750 at no progress to 0 when done, e.g. -375 at half.
            transBufferLine.GetComponent<RectTransform>().sizeDelta = new Vector2(-(750 - 750 * www.progress), 5);
            yield return null;
        }
        yield return www;

        transBuffer.gameObject.SetActive(false);
        transBufferLine.gameObject.SetActive(false);

        // 将下载的图片放进缓冲区
        Texture2D textureNow = www.texture;
        // The texture is taken out before the request is disposed.
        www.Dispose();

        // The sprite covers the whole texture with a centered pivot.
        img.sprite = Sprite.Create(textureNow, new Rect(0, 0, textureNow.width, textureNow.height), new Vector2(0.5f,0.5f));
    }

    void PreventAutoNewLine()
    {
        // Only ordinary spaces are replaced; other whitespace stays as typed.
        if (inputFieldMsg.text.Contains(" "))
            inputFieldMsg.text = inputFieldMsg.text.Replace(" ", NO_BREAK_SPACE);
    }
}
