/*
 * Drives a one-to-one chat panel that exchanges text and recorded voice messages with a single
 * peer account. Awake works out which side of the order the local user is on, fills in avatars,
 * nickname and peer account, and starts the background photo download. OnEnable and OnDisable
 * attach and detach the SDK, button and dialog handlers as a pair. Outgoing text goes from the
 * input field to CNIM.LVSendText, and voice goes from pressing and releasing the speak button
 * through the capture callbacks to CNIM.LVSendAudio. Outgoing and incoming messages both end in
 * AddTextMessage or AddAudioMessage, which clone a bubble prefab into the scroll list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using KBEngine;
using Newtonsoft.Json;

public class UIChatVoice : MonoBehaviour 
{
    ////////////////////////////////////////prefab////////////////////////////////////////
    public GameObject prefabTextMsgMine;
    public GameObject prefabTextMsgOther;

    public GameObject prefabVoiceMsgMine;
    public GameObject prefabVoiceMsgOther;
    ////////////////////////////////////////////////////////////////////////////////////////

    ////////////////////////////////////////chat content////////////////////////////////////////
    public ScrollRect scrollRectList;
    public Transform transContent;
    ////////////////////////////////////////////////////////////////////////////////////////

    ////////////////////////////////////////top bar////////////////////////////////////////
    public Button btnFinishChat;
    public Text txtNickname;
    public Button btnThreeDot;
    ////////////////////////////////////////////////////////////////////////////////////////

    ////////////////////////////////////////functions bar////////////////////////////////////////
    public Button btnSwitch;
    public InputField inputFieldMsg;
    public Button btnSend;
    public Button btnSpeak;
    ////////////////////////////////////////////////////////////////////////////////////////

    public GameObject imgRecording;
    public RawImage rawImgBg;
    public Image imgToolBar;
    public Image imgToolBarLine;
    public Image imgBgMask;
    public Image imgFuncBar;
    public Transform transBuffer;
    public Transform transBufferLine;
    public Text txtPanelRecvGiftX;

    /// <summary>
    /// Replaces ordinary spaces in outgoing text so that a Text component does not break lines at
    /// them; see PreventAutoNewLine.
    /// </summary>
    const string NO_BREAK_SPACE = "\u00A0";

    /// <summary>
    /// Widest a text bubble may grow; AddTextMessage pins wider text to this width so it wraps
    /// instead.
    /// </summary>
    const int TEXTMSGITEM_MAX_WIDTH = 447;
    /// <summary>
    /// A voice bubble's width starts from this minimum and grows with duration up to
    /// AUDIOMSGITEM_MAX_WIDTH.
    /// </summary>
    const int AUDIOMSGITEM_MIN_WIDTH = 30;
    const int AUDIOMSGITEM_MAX_WIDTH = 272;

	/// <summary>
	/// True while the speak button is shown and the input field and send button are hidden;
	/// OnClickSwitchBtn flips it.
	/// </summary>
	private bool bSpeakMode = true;
    /// <summary>
    /// Countdown value shown while recording; DoCountDown lowers it once per second and
    /// StopCaptureCallback restores it to 120.
    /// </summary>
    private int ResidueTime = 120;
    /// <summary>
    /// Starts true, so the first SwitchSkin call applies the white skin.
    /// </summary>
    private bool bColorfulSkin = true;
    /// <summary>
    /// Peer account resolved in Awake; incoming messages from any other sender are dropped, and
    /// outgoing ones are addressed to it.
    /// </summary>
    private string strOtherNIMAct = "";

    private enum Msg_Type
	{
		Mine,
		Other
	}

    //-----------------mono function-----------------------    
    void Awake()
    {
        // The loading overlay and its progress line stay visible until LoadImgByUrl finishes the
        // background download.
        transBuffer.gameObject.SetActive(true);
        transBufferLine.gameObject.SetActive(true);

        StartCoroutine(LoadImgByUrl(GlobalData.nameCard.orderData.homePagePhotoServer));

        // When the local user's dbID matches the order's client ID, the local side takes the
        // client avatar and the peer is the server side; the else branch swaps every one of these
        // roles.
        if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)//主动方fei主播
        {
            // Targets the RawImage inside the prefab asset rather than an instance, so bubbles
            // cloned later from these prefabs share whatever this load puts there.
            StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarClient, prefabTextMsgMine.GetComponentInChildren<RawImage>(), false));
            StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarServer, prefabTextMsgOther.GetComponentInChildren<RawImage>(), false));

            StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarClient, prefabVoiceMsgMine.GetComponentInChildren<RawImage>(), false));
            StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarServer, prefabVoiceMsgOther.GetComponentInChildren<RawImage>(), false));

            txtNickname.text = GlobalData.nameCard.orderData.nicknameServer;
            strOtherNIMAct = GlobalTools.GetNIMLoginAct(GlobalData.nameCard.orderData.NIMActServer);
        }
        else//被动方是主播
        {
            StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarClient, prefabTextMsgOther.GetComponentInChildren<RawImage>(), false));
            StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarServer, prefabTextMsgMine.GetComponentInChildren<RawImage>(), false));

            StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarClient, prefabVoiceMsgOther.GetComponentInChildren<RawImage>(), false));
            StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarServer, prefabVoiceMsgMine.GetComponentInChildren<RawImage>(), false));

            txtNickname.text = GlobalData.nameCard.orderData.nicknameClient;
            strOtherNIMAct = GlobalTools.GetNIMLoginAct(GlobalData.nameCard.orderData.NIMActClient);
        }

        // The starting layout matches bSpeakMode being true: only the speak button is visible.
        inputFieldMsg.gameObject.SetActive(false);
        btnSend.gameObject.SetActive(false);

        GlobalTools.AddTriggersListener(inputFieldMsg.gameObject, EventTriggerType.PointerClick, OnSelectInputField);
        // Holding the speak button records and releasing it stops; event triggers are used instead
        // of onClick because both the press and the release are needed.
        GlobalTools.AddTriggersListener(btnSpeak.gameObject, EventTriggerType.PointerDown, OnBeginPressSpeakBtn);
        GlobalTools.AddTriggersListener(btnSpeak.gameObject, EventTriggerType.PointerUp, OnEndPressSpeakBtn);
    }

	void OnEnable () 
    {
        // Keeps the screen awake while the panel is enabled; OnDisable restores the system
        // setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        NIMSDK.NIMEvents.OnNIMReceiveTextMsg += NIMEvents_ReceiveTextMsg;
        NIMSDK.NIMEvents.OnNIMReceiveAudioMsg += NIMEvents_ReceiveAudioMsg;

        btnFinishChat.onClick.AddListener(OnClickFinishChatBtn);

        btnThreeDot.onClick.AddListener(OnClickThreeDotBtn);
        btnSwitch.onClick.AddListener(OnClickSwitchBtn);
        btnSend.onClick.AddListener(OnClickSendBtn);
        
        // Capture results come back through these callbacks; OnDisable registers null to detach
        // them.
        NIMAudio.AudioAPI.RegStartCaptureCb(StartCaptureCallback);
        NIMAudio.AudioAPI.RegStopCaptureCb(StopCaptureCallback);

        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;

        // Runs after every handler is attached, because PreparePanel may call OnClickSwitchBtn.
        PreparePanel();
	}

    void OnDestroy()
    {

    }

    void OnDisable()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        NIMSDK.NIMEvents.OnNIMReceiveTextMsg -= NIMEvents_ReceiveTextMsg;
        NIMSDK.NIMEvents.OnNIMReceiveAudioMsg -= NIMEvents_ReceiveAudioMsg;

        btnFinishChat.onClick.RemoveListener(OnClickFinishChatBtn);

        btnThreeDot.onClick.RemoveListener(OnClickThreeDotBtn);
        btnSwitch.onClick.RemoveListener(OnClickSwitchBtn);
        btnSend.onClick.RemoveListener(OnClickSendBtn);

        NIMAudio.AudioAPI.RegStartCaptureCb(null);
        NIMAudio.AudioAPI.RegStopCaptureCb(null);

        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;
    }

    public void OnSelectInputField(BaseEventData arg0)
    {
        // Scrolls the list to its bottom when the input field is tapped.
        scrollRectList.verticalNormalizedPosition = 0f;
    }
    ////////////////////////顶部栏///////////////////////////////
    void OnClickFinishChatBtn()
    {
        transform.parent.GetComponent<CChatMgr>().FinishOrder();
    }

    void OnClickThreeDotBtn()
    {
        GameObject prefabBtmDlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject objBtmDlg = GameObject.Instantiate(prefabBtmDlg, transform);
        // Opens a bottom dialog tagged DLG68; its button presses come back through
        // OnClickBtmDlgBtns.
        objBtmDlg.GetComponent<BtmDlgCtl>().MoveIn("送Ta礼物", "切换主题", "取消", new Color(255f / 255, 0, 39f / 255, 1f), new Color(0, 0, 0, 1f), new Color(0, 122f / 255, 255f / 255, 1f), DlgDef.DLG68, true);
    }

    void OnClickSwitchBtn()
    {
        // Toggles between the speak button and the text input with its send button, then flips the
        // mode flag.
        if (bSpeakMode)
        {
            inputFieldMsg.gameObject.SetActive(true);
            btnSend.gameObject.SetActive(true);

            btnSpeak.gameObject.SetActive(false);
        }
        else
        {
            inputFieldMsg.gameObject.SetActive(false);
            btnSend.gameObject.SetActive(false);

            btnSpeak.gameObject.SetActive(true);
        }

        bSpeakMode = !bSpeakMode;
    }

    void OnClickSendBtn()
    {
        // Text that is empty or only whitespace is rejected with a tip and left in the field.
        if (inputFieldMsg.text.Trim() == string.Empty)
        {
            GameObject prefabErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject objErrorTips = GameObject.Instantiate(prefabErrorTips, transform);
            objErrorTips.GetComponent<ErrorTipsCtl>().Show("不能发送空白消息哦~", 0.125f, 1f, 0.25f);
        }
        else
        {
            // Spaces are converted before sending, so the peer and the local bubble both get the
            // non-breaking version; for example "a b" is sent as a, U+00A0, b.
            PreventAutoNewLine();
            CNIM.LVSendText(strOtherNIMAct, inputFieldMsg.text);
            AddTextMessage(inputFieldMsg.text, Msg_Type.Mine);
            // The field is cleared only after the send and the local bubble, so both use the same
            // text.
            inputFieldMsg.text = string.Empty;
        }
    }

    void OnBeginPressSpeakBtn(BaseEventData arg0)
    {
        // Order type 1 is text-only: a press shows a tip and no capture starts.
        if (GlobalData.nameCard.orderData.type == 1)
        {
            GameObject prefabErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject objErrorTips = GameObject.Instantiate(prefabErrorTips, transform);
            objErrorTips.GetComponent<ErrorTipsCtl>().Show("还是专心的打字叭~", 0.125f, 1f, 0.25f);
            return;
        }

        // Stops any voice message that is playing before recording starts.
        NIMAudio.AudioAPI.StopPlayAudio();
        NIMAudio.AudioAPI.StartCapture(0, 100, 0, string.Empty);
    }

    void OnEndPressSpeakBtn(BaseEventData arg0)
    {
        // Mirrors the type-1 check in OnBeginPressSpeakBtn, so no StopCapture is issued for a
        // capture that never started.
        if (GlobalData.nameCard.orderData.type == 1) return;

        NIMAudio.AudioAPI.StopCapture();
    }

    void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        // Only presses from the DLG68 dialog opened by OnClickThreeDotBtn are handled; index 1
        // opens the gift panel, index 2 toggles the skin, and any other index does nothing.
        if (dlgNo == DlgDef.DLG68)
        {
            if (idx == 1)
            {
                transform.parent.GetComponent<CChatMgr>().OpenSendGiftPanel();
            }
            else if (idx == 2)
            {
                SwitchSkin();
            }
        }
    }

    void NIMEvents_ReceiveTextMsg(string senderID, string txt)
    {
        // Messages from anyone other than the peer resolved in Awake are ignored.
        if (senderID != strOtherNIMAct)
        {
            return;
        }
        // Queued onto Unity's main thread, so the bubble is created there whichever thread raised
        // the event.
        Loom.QueueOnMainThread(() =>
        {
            AddTextMessage(txt, Msg_Type.Other);
        });
    }

    void NIMEvents_ReceiveAudioMsg(string senderID, string filePath, int duration)
    {
        if (senderID != strOtherNIMAct)
        {
            return;
        }
        Loom.QueueOnMainThread(() =>
        {
            AddAudioMessage(filePath, duration, Msg_Type.Other);
        });
    }

    public void StartCaptureCallback(int rescode)
    {
        // Only a result code of 200 shows the recording indicator and starts the per-second
        // countdown; any other code leaves the UI unchanged.
        if (rescode == 200)
        {
            Loom.QueueOnMainThread(() =>
            {
                imgRecording.SetActive(true);

                InvokeRepeating("DoCountDown", 0f, 1f);
            });
        }
    }

    public void StopCaptureCallback(int rescode, string file_path, string file_ext, int file_size, int audio_duration)
    {
        Loom.QueueOnMainThread(() =>
        {
            // Cleanup runs for every result code: CancelInvoke stops all pending invokes on this
            // component, including DoCountDown, and the counter is reset for the next recording.
            CancelInvoke();
            imgRecording.SetActive(false);
            ResidueTime = 120;

            // Only a successful capture is sent to the peer and shown as the local user's voice
            // bubble.
            if (rescode == 200)
            {
                CNIM.LVSendAudio(strOtherNIMAct, file_path, file_ext, file_size, audio_duration);

                AddAudioMessage(file_path, audio_duration, Msg_Type.Mine);
            }
        });
    }

    //-----------------prepare-----------------------
    private void PreparePanel()
    {
        //弹幕型服务
        if (GlobalData.nameCard.orderData.type == 1)
        {
            // For order type 1 the panel starts in text mode by toggling once away from the speak
            // mode set in Awake.
            OnClickSwitchBtn();
        }
    }

    private void SwitchSkin()
    {
        // The flag is flipped first, so false applies the white skin and true applies the colorful
        // one.
        bColorfulSkin = !bColorfulSkin;

        if (!bColorfulSkin)
        {
            imgBgMask.color = CChatMgr.WhiteSKin.cBgMask;            
            imgToolBar.color = CChatMgr.WhiteSKin.cImgToolBar;
            imgToolBarLine.color = CChatMgr.WhiteSKin.cToolBarLine;

            // These lookups find children by name, so renaming Img_FinishOrder, Img_ThreeDot,
            // Placeholder, Text or Img_Switch in the prefab breaks the skin switch.
            GlobalTools.GetComponentInChildrenByName<Image>("Img_FinishOrder", btnFinishChat.transform).color = CChatMgr.WhiteSKin.cFinishChatBtn;
            txtNickname.color = CChatMgr.WhiteSKin.cNickname;
            GlobalTools.GetComponentInChildrenByName<Image>("Img_ThreeDot", btnThreeDot.transform).color = CChatMgr.WhiteSKin.cThreeDot;

            imgFuncBar.color = CChatMgr.WhiteSKin.cImgFuncBar;
            GlobalTools.GetComponentInChildrenByName<Text>("Placeholder", inputFieldMsg.transform).color = CChatMgr.WhiteSKin.cPlaceholder;
            GlobalTools.GetComponentInChildrenByName<Text>("Text", inputFieldMsg.transform).color = CChatMgr.WhiteSKin.cMsgText;
            GlobalTools.GetComponentInChildrenByName<Image>("Img_Switch", btnSwitch.transform).color = CChatMgr.WhiteSKin.cSwitchChatModeBtn;
            txtPanelRecvGiftX.color = CChatMgr.WhiteSKin.cPanelRecvGiftX;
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
            GlobalTools.GetComponentInChildrenByName<Image>("Img_Switch", btnSwitch.transform).color = CChatMgr.ColorfulSKin.cSwitchChatModeBtn;
            txtPanelRecvGiftX.color = CChatMgr.ColorfulSKin.cPanelRecvGiftX;
        }
    }

	private void AddTextMessage(string txt, Msg_Type msgType = Msg_Type.Mine)
	{
		// Jumps to the bottom of the list before the new bubble is added.
		scrollRectList.verticalNormalizedPosition = 0f;

		Text itemTxtMsg = null;

		if (msgType == Msg_Type.Mine)
		{
			GameObject copyObj = GameObject.Instantiate(prefabTextMsgMine, transContent);

			itemTxtMsg = copyObj.GetComponentInChildren<Text>();
		}
		else
		{
			GameObject copyObj = GameObject.Instantiate(prefabTextMsgOther, transContent);

			itemTxtMsg = copyObj.GetComponentInChildren<Text>();
		}

		itemTxtMsg.text = txt;

		// If the text would be wider than 447, the layout group stops sizing the bubble's width
		// and the width is fixed at 447, so the text wraps onto more lines. Text at or under 447
		// keeps the width set by the layout.
		if (itemTxtMsg.preferredWidth > TEXTMSGITEM_MAX_WIDTH)
		{
			itemTxtMsg.GetComponentInParent<HorizontalLayoutGroup>().childControlWidth = false;

			RectTransform itemRect = itemTxtMsg.GetComponent<RectTransform>();
			itemRect.sizeDelta = new Vector2(TEXTMSGITEM_MAX_WIDTH, itemRect.sizeDelta.y);
		}

		// Sets a vertical scroll velocity on the list after the bubble is added.
		scrollRectList.velocity = new Vector2(0f, 1444f);
	}

	private void AddAudioMessage(string sLocalPath, int duration, Msg_Type msgType = Msg_Type.Mine)
	{
		scrollRectList.verticalNormalizedPosition = 0f;

		Transform item = null;

		if (msgType == Msg_Type.Mine)
		{
			GameObject obj = GameObject.Instantiate(prefabVoiceMsgMine, transContent);

			item = obj.transform;
		}
		else
		{
			GameObject obj = GameObject.Instantiate(prefabVoiceMsgOther, transContent);

			item = obj.transform;
		}

		// The bubble keeps the local audio path on its VoiceItemCtl.
		item.GetComponent<VoiceItemCtl>().sLocalPath = sLocalPath;

		Text txtVoiceLenth = item.GetComponentInChildren<Text>();

		// Duration is divided by 1000 with integer division before display, so 5999 shows as 5''.
		txtVoiceLenth.text = (duration / 1000).ToString() + "''";

		RectTransform itemRect = txtVoiceLenth.GetComponent<RectTransform>();
		// Width is 30 plus duration/124, capped at 272: a duration of 5000 gives 30 + 40 = 70, and
		// any duration of 30008 or more gives the cap.
		itemRect.sizeDelta = new Vector2(Mathf.Min(AUDIOMSGITEM_MIN_WIDTH + (duration / 124), AUDIOMSGITEM_MAX_WIDTH), itemRect.sizeDelta.y);

		scrollRectList.velocity = new Vector2(0f, 1444f);
	}

    private void DoCountDown()
	{
		// The value is shown before it is decremented, so the first tick displays 02:00.
		imgRecording.GetComponentInChildren<Text>().text = "正在录制  " + GetResidueTimeString();

		ResidueTime--;

		// After 120 ticks capture is stopped, about 119 seconds after the start callback, since
		// the first tick runs at once. StopCaptureCallback then clears the countdown.
		if (ResidueTime == 0)
		{
            NIMAudio.AudioAPI.StopCapture();
		}
	}

	/// <summary>
	/// Formats ResidueTime as a zero-prefixed minute, a colon and two-digit seconds: 120 gives
	/// 02:00 and 65 gives 01:05.
	/// </summary>
	private string GetResidueTimeString()
	{
		int iMinute = ResidueTime / 60;
		int iSecond = ResidueTime % 60;

		string sRet = "0";

		sRet += (iMinute.ToString() + ":");

		if (iSecond < 10)
		{
			sRet += ("0" + iSecond.ToString());
		}
		else
		{
			sRet += (iSecond.ToString());
		}

		return sRet;
	}

	/// <summary>
	/// Downloads the background photo and moves the progress line while waiting. It then hides the
	/// overlay and sizes the photo to cover a panel 1334 units tall.
	/// </summary>
	public IEnumerator LoadImgByUrl(string sUrl)
	{
		WWW www = new WWW(sUrl);

		while (!www.isDone)
		{
			// The line's width offset runs from -750 at no progress to 0 when done; progress 0.4
			// gives -450.
			transBufferLine.GetComponent<RectTransform>().sizeDelta = new Vector2(-(750f - 750f * www.progress), 5f);

			yield return null;
		}

		yield return www;

		transBuffer.gameObject.SetActive(false);
		transBufferLine.gameObject.SetActive(false);

		rawImgBg.texture = www.texture;
		www.Dispose();

		// fPanelWidth is the panel's width at a height of 1334 for the screen's aspect, so
		// fPanelRate equals Screen.height / Screen.width and is compared with the photo's
		// height/width ratio.
		float fPanelWidth = 1334f * Screen.width / Screen.height;
		float fPanelRate = 1334f / fPanelWidth;
		float fPhotoRate = (float)rawImgBg.texture.height / (float)rawImgBg.texture.width;

		// A photo relatively wider than the panel is fitted to the full height and overflows
		// sideways; a relatively taller one fits the width and overflows vertically. On a 750x1334
		// screen, a 1000x1000 photo has ratio 1, below 1.78, so it becomes 1334x1334.
		if (fPanelRate > fPhotoRate)
		{
			rawImgBg.GetComponent<RectTransform>().sizeDelta = new Vector2(1334f / fPhotoRate, 1334f);
		}
		else if (fPanelRate < fPhotoRate)
		{
			rawImgBg.GetComponent<RectTransform>().sizeDelta = new Vector2(fPanelWidth, fPanelWidth * fPhotoRate);
		}
		else
		{
			rawImgBg.GetComponent<RectTransform>().sizeDelta = new Vector2(fPanelWidth, 1334f);            
		}

		// Places the photo at its parent's origin.
		rawImgBg.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f);
	}

    void PreventAutoNewLine()
    {
        if (inputFieldMsg.text.Contains(" "))
        {
            inputFieldMsg.text = inputFieldMsg.text.Replace(" ", NO_BREAK_SPACE);
        }
    }
}
