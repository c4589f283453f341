/*
 * Video call panel built on the Agora RTC engine. Start sets the client or server role from the
 * order, loads the engine and joins the channel named by CChatMgr.GenChannelNo. It turns the
 * client's camera off and starts a once-a-second call timer from the server's charge start.
 * Buttons toggle the microphone and camera, swap cameras, swap which feed fills the big image, and
 * pass finish and gift requests to the parent CChatMgr. Engine callbacks place the local and
 * remote feeds. Pausing the app leaves the channel and resuming rejoins it, and OnDisable leaves
 * the channel and destroys the engine.
 */
using agora_gaming_rtc;
using UnityEngine;
using UnityEngine.UI;

public class UIChatRTVideo : MonoBehaviour
{
    public GameObject goBigRawImg;
    public GameObject goSmallRawImg;
    public Text txtTime;
    public Button btnSilence;
    public Button btnCloseCamera;
    public Button btnFinish;
    public Button btnSwitchCamera;               // 切换摄像头
    public Button btnSwitchVideoStream;          // 切换显示大小
    public Button btnSendGift;                   // 发送礼物

    private IRtcEngine mRtcEngine;

    int iTime;
    bool bMuteVoice;
    bool bMuteVideo;
    bool bImShowFrontCamera = true;
    uint uRemoteUID;
    bool bServer;
    bool bImShowOnBig;

    float fTimePause;

    void Start()
    {
        // The client gets the camera toggle and the server gets the mute toggle; the other button
        // is hidden.
        if (GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)
        {
            bServer = false;
            btnSilence.gameObject.SetActive(false);
            btnCloseCamera.gameObject.SetActive(true);
        }
        else
        {
            bServer = true;
            btnSilence.gameObject.SetActive(true);
            btnCloseCamera.gameObject.SetActive(false);
        }

        // The engine must load first, because JoinChannel returns at once while mRtcEngine is
        // null.
        LoadAgoraEngine();
        JoinChannel(CChatMgr.GenChannelNo());

        if (!bServer)
        {
            // bMuteVideo starts false, so this toggle turns the client's local video off at the
            // start of the call.
            OnClickCloseCameraBtn();
        }

        // timer
        iTime = (int)(GlobalTools.GetServerTime() - GlobalData.nameCard.orderData.timeStartCharge);
        // Within the first 10 s the timer starts at zero; for example, 8 s elapsed shows 00:00,
        // but 15 s elapsed starts at 15.
        if (iTime <= 10)
        {
            iTime = 0;
        }

        InvokeRepeating("Timer", 1, 1);
    }

    void OnEnable()
    {
        // Keeps the screen awake during the call; OnDisable restores the system setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;   // 永不锁屏

        btnSilence.onClick.AddListener(OnClickSilenceBtn);
        btnCloseCamera.onClick.AddListener(OnClickCloseCameraBtn);
        btnFinish.onClick.AddListener(OnClickFinishBtn);
        btnSwitchCamera.onClick.AddListener(OnClickSwitchCameraBtn);
        btnSwitchVideoStream.onClick.AddListener(OnClickSwitchVideoStreamBtn);
        btnSendGift.onClick.AddListener(OnClickSendGiftBtn);
    }

    void OnDisable()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        btnSilence.onClick.RemoveListener(OnClickSilenceBtn);
        btnCloseCamera.onClick.RemoveListener(OnClickCloseCameraBtn);
        btnFinish.onClick.RemoveListener(OnClickFinishBtn);
        btnSwitchCamera.onClick.RemoveListener(OnClickSwitchCameraBtn);
        btnSwitchVideoStream.onClick.RemoveListener(OnClickSwitchVideoStreamBtn);
        btnSendGift.onClick.RemoveListener(OnClickSendGiftBtn);
        ResetPanel();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            fTimePause = Time.realtimeSinceStartup;
            // The channel is left while paused and rejoined on resume, and the paused duration is
            // added so the displayed time keeps counting.
            LeaveChannel();
        }
        else
        {
            iTime += (int)(Time.realtimeSinceStartup - fTimePause);
            JoinChannel(CChatMgr.GenChannelNo());
        }
    }

    //## 切换静音
    void OnClickSilenceBtn()
    {
        bMuteVoice = !bMuteVoice;
        mRtcEngine.MuteLocalAudioStream(bMuteVoice);

        if (bMuteVoice)
        {
            // Children 2 to 4 of the button are hidden while muted and shown again when unmuted,
            // alongside the label change.
            btnSilence.transform.GetChild(2).gameObject.SetActive(false);
            btnSilence.transform.GetChild(3).gameObject.SetActive(false);
            btnSilence.transform.GetChild(4).gameObject.SetActive(false);
            btnSilence.GetComponentInChildren<Text>().text = "取消静音";
        }
        else
        {
            btnSilence.transform.GetChild(2).gameObject.SetActive(true);
            btnSilence.transform.GetChild(3).gameObject.SetActive(true);
            btnSilence.transform.GetChild(4).gameObject.SetActive(true);
            btnSilence.GetComponentInChildren<Text>().text = "静音";
        }
    }

    //## 开启/关闭摄像头
    void OnClickCloseCameraBtn()
    {
        bMuteVideo = !bMuteVideo;
        mRtcEngine.MuteLocalVideoStream(bMuteVideo);

        if (bMuteVideo)
        {
            // If the local feed is on the big image, the remote feed is moved there first, because
            // the small image (then local) is about to be hidden.
            if (bImShowOnBig)
            {
                ShowMeOnBigRawImg(false);
            }

            goSmallRawImg.SetActive(false);
            btnCloseCamera.transform.GetChild(2).gameObject.SetActive(false);
            btnCloseCamera.transform.GetChild(3).gameObject.SetActive(false);
            btnCloseCamera.transform.GetChild(4).gameObject.SetActive(false);
            btnCloseCamera.GetComponentInChildren<Text>().text = "打开摄像头";
        }
        else
        {
            
            goSmallRawImg.SetActive(true);
            btnCloseCamera.transform.GetChild(2).gameObject.SetActive(true);
            btnCloseCamera.transform.GetChild(3).gameObject.SetActive(true);
            btnCloseCamera.transform.GetChild(4).gameObject.SetActive(true);
            btnCloseCamera.GetComponentInChildren<Text>().text = "关闭摄像头";
        }
    }

    void OnClickFinishBtn()
    {
        transform.parent.GetComponent<CChatMgr>().FinishOrder();
    }

    //## 切换摄像头
    void OnClickSwitchCameraBtn()
    {
        bImShowFrontCamera = !bImShowFrontCamera;
        mRtcEngine.SwitchCamera();
        // The mirror refresh runs 0.63 s after the camera switch, not right away.
        Invoke("RefreshRawImageMirror", 0.63f);
    }

    //## 切换视频显示模式
    void OnClickSwitchVideoStreamBtn()
    {
        ShowMeOnBigRawImg(!bImShowOnBig);
    }

    //## 发送与灵币界面
    void OnClickSendGiftBtn()
    {
        transform.parent.GetComponent<CChatMgr>().OpenSendGiftPanel();
    }
   
    public void LoadAgoraEngine()
    {
        // The engine is obtained with the app id, and its log filter is set to DEBUG.
        mRtcEngine = IRtcEngine.getEngine(GlobalData.AGORAAPPID);

		mRtcEngine.SetLogFilter(LOG_FILTER.DEBUG);
    }

    public void JoinChannel(string channel)
    {
        Debug.Log("calling join (channel = " + channel + ")");

        if (mRtcEngine == null)
            return;

        // set callbacks (optional)
        mRtcEngine.OnJoinChannelSuccess = onJoinChannelSuccess;
        mRtcEngine.OnUserJoined = onUserJoined;
        mRtcEngine.OnUserOffline = onUserOffline;
        mRtcEngine.OnUserMuteVideo = OnUserMuteVideo;
        // enable video
        mRtcEngine.EnableVideo();
        // allow camera output callback
        mRtcEngine.EnableVideoObserver();
        // join channel
        mRtcEngine.JoinChannel(channel, null, 0);
    }

    public void LeaveChannel()
    {
        if (mRtcEngine == null)
            return;

        // leave channel
        mRtcEngine.LeaveChannel();
        // deregister video frame observers in native-c code
        mRtcEngine.DisableVideoObserver();
    }

    public void UnLoadAgoraEngine()
    {
        if (mRtcEngine != null)
        {
            // Destroys the engine and clears the field, so later JoinChannel and LeaveChannel
            // calls return early.
            IRtcEngine.Destroy();
            mRtcEngine = null;
        }
    }

    #region -- Agora Event ---

    void onJoinChannelSuccess(string channelName, uint uid, int elapsed)
    {
        Debug.Log("JoinChannelSuccessHandler: uid = " + uid);
    }

    void onUserJoined(uint uid, int elapsed)
    {
        // Stores the remote uid for the video surfaces; the server puts its own feed on the big
        // image, and the client puts the remote feed there.
        uRemoteUID = uid;
        ShowMeOnBigRawImg(bServer);
    }

    void onUserOffline(uint uid, USER_OFFLINE_REASON reason)
    {
    }

    void OnUserMuteVideo(uint uid, bool muted)
    {
        // 隐藏对方视频
        if (muted)
        {
            // When the remote side turns its video off, the local feed is moved to the big image
            // and the small one, now holding the remote feed, is hidden.
            if (!bImShowOnBig)
            {
                ShowMeOnBigRawImg(true);
            }
            goSmallRawImg.SetActive(false);
        }

        // 显示对方视频
        else
        {
            // Turning the remote video back on only reshows the small image; the layout is not
            // swapped back.
            goSmallRawImg.SetActive(true);
        }
    }

    #endregion

    public string GetSdkVersion()
    {
        return IRtcEngine.GetSdkVersion();
    }

    void ResetPanel()
    {
        LeaveChannel();
        UnLoadAgoraEngine();
    }

    /// <summary>
    /// 显示大小图 
    /// </summary>
    /// <param name="bShow"></param>
    void ShowMeOnBigRawImg(bool bShow)
    {
        // In SetForUser, uid 0 means the local user, so true puts the local feed on the big image
        // and the remote feed on the small one. The mirror is refreshed afterwards to match the
        // new layout.
        bImShowOnBig = bShow;

        if (bShow)
        {
            VideoSurface surBig = goBigRawImg.GetComponent<VideoSurface>();
            surBig.SetForUser(0);
            surBig.SetEnable(true);

            VideoSurface surSmall = goSmallRawImg.GetComponent<VideoSurface>();
            surSmall.SetForUser(uRemoteUID);
            surSmall.SetEnable(true);
        }
        else
        {
            VideoSurface surBig = goBigRawImg.GetComponent<VideoSurface>();
            surBig.SetForUser(uRemoteUID);
            surBig.SetEnable(true);

            VideoSurface surSmall = goSmallRawImg.GetComponent<VideoSurface>();
            surSmall.SetForUser(0);
            surSmall.SetEnable(true);
        }

        RefreshRawImageMirror();
    }

    //## 由自拍摄像头垂直旋转 环绕镜像
    void RefreshRawImageMirror()
    {
        // Quaternion (0,0,1,0) is a 180° turn about z and (1,0,0,0) a 180° turn about x. With the
        // front camera, the two images get different turns depending on which feed is big; with
        // the rear camera, both get the x turn.
        if (bImShowFrontCamera)
        {
            if (bImShowOnBig)
            {
                goBigRawImg.transform.rotation = new Quaternion(0, 0, 1.0f, 0);     // 环
                goSmallRawImg.transform.rotation = new Quaternion(1.0f, 0, 0, 0);   // 镜
            }
            else
            {
                goBigRawImg.transform.rotation = new Quaternion(1.0f, 0, 0, 0);     // 镜
                goSmallRawImg.transform.rotation = new Quaternion(0, 0, 1.0f, 0);   // 环
            }
        }
        else
        {
            goBigRawImg.transform.rotation = new Quaternion(1.0f, 0, 0, 0);     // 镜
            goSmallRawImg.transform.rotation = new Quaternion(1.0f, 0, 0, 0);   // 镜
        }
    }

    void Timer()
    {
        // Formats elapsed seconds as mm:ss, padding minutes under 10; for example, 125 becomes
        // "02:05" and 754 becomes "12:34".
        iTime++;
        int iMinut = iTime / 60;
        int iSecond = iTime % 60;

        string sTime = string.Empty;
        if (iMinut < 10)
        {
            sTime = "0";
        }

        sTime = sTime + iMinut.ToString() + ":";

        if (iSecond < 10)
        {
            sTime = sTime + "0" + iSecond.ToString();
        }
        else
        {
            sTime += iSecond.ToString();
        }

        // 主叫 和 被叫都有timer
        txtTime.text = sTime;

    }

}
