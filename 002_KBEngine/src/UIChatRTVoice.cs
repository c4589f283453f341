/*
 * Runs a one-to-one voice call screen for an order, using the Agora RTC engine. Start creates the
 * engine, registers logging callbacks and joins a channel named by CChatMgr, then shows the other
 * party's avatar and nickname and starts a once-a-second call timer. Pausing the app leaves the
 * channel and resuming rejoins it, adding the paused seconds to the timer. The mute and speaker
 * buttons toggle engine state and swap their icons and labels. Disabling the component leaves the
 * channel and destroys the engine.
 */
using UnityEngine;
using agora_gaming_rtc;
using UnityEngine.UI;

public class UIChatRTVoice : MonoBehaviour
{
	public RawImage rawImgBg;
	public RawImage rawImgAvatar;
	public Text txtNickname;
	public Text txtTime;
	public Button btnSilence;
	public Button btnFinish;
	public Button btnYangShengQi;
	public GameObject goTipsLockScreen;
    public Button btnSendGift;

	private IRtcEngine mRtcEngine;
	/// <summary>
	/// Call seconds shown in txtTime, seeded from the server's charge start time and advanced by
	/// Timer and by resume.
	/// </summary>
	private int iTime;
	private bool bMute;
	private bool bSpeakerphone;
	/// <summary>
	/// Value of Time.realtimeSinceStartup when the app was paused, read back on resume.
	/// </summary>
	private float fTimePause;

	private void Awake()
	{
		Application.targetFrameRate = 30;
		// vSync is turned off so that the 30 fps target set above takes effect.
		QualitySettings.vSyncCount = 0;
	}

	private void Start()
	{
		// The engine must exist before callbacks are registered and before JoinChannel, since both
		// use mRtcEngine.
		LoadAgoraEngine();
		RegAgoraCBs();

		JoinChannel(CChatMgr.GenChannelNo());
		// When the local user is the order's client, the server side's avatar and nickname are
		// shown, otherwise the client's, so the screen always shows the other party.
		if(GlobalData.nameCard.dbID == GlobalData.nameCard.orderData.dbIDClient)
		{
			StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarServer, rawImgAvatar, false));
			StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarServer, rawImgBg, false));
			txtNickname.text = GlobalData.nameCard.orderData.nicknameServer;
		}
		else
		{
			StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarClient, rawImgAvatar, false));
			StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.orderData.avatarClient, rawImgBg, false));
			txtNickname.text = GlobalData.nameCard.orderData.nicknameClient;
		}
		iTime = (int)(GlobalTools.GetServerTime() - GlobalData.nameCard.orderData.timeStartCharge);
		// An elapsed time of 10 seconds or less is shown as zero.
		if(iTime <= 10)
			iTime = 0;

		// Timer first runs after 1 second and then every second; the lock-screen tip hides after 5
		// seconds.
		InvokeRepeating ("Timer", 1, 1);
		Invoke ("HideTipsLockScreen", 5.0f);
	}

	private void OnEnable()
	{
		// Keeps the screen awake during the call; OnDisable restores the system setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		btnSilence.onClick.AddListener (OnClickSilenceBtn);
		btnFinish.onClick.AddListener (OnClickFinishBtn);
		btnYangShengQi.onClick.AddListener (OnClickYangShengQiBtn);
		btnSendGift.onClick.AddListener (OnClickSendGiftBtn);
	}

	private void OnDisable()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		btnSilence.onClick.RemoveListener (OnClickSilenceBtn);
		btnFinish.onClick.RemoveListener (OnClickFinishBtn);
		btnYangShengQi.onClick.RemoveListener (OnClickYangShengQiBtn);
        btnSendGift.onClick.RemoveListener (OnClickSendGiftBtn);
		// Leaving the channel and destroying the engine here ends the call whenever the panel is
		// disabled.
		ResetPanel ();
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			fTimePause = Time.realtimeSinceStartup;
			LeaveChannel();
		}
		else
		{
			// The timer does not tick while the app is paused, so the real seconds spent paused
			// are added: paused at 100.0 and resumed at 130.4 gives iTime += 30.
			iTime += (int)(Time.realtimeSinceStartup - fTimePause);
			JoinChannel(CChatMgr.GenChannelNo());
		}
	}

	private void OnClickSilenceBtn()
	{
		bMute = !bMute;
		// The mute flag is flipped first, and the icons and label follow the new state.
		mRtcEngine.MuteLocalAudioStream(bMute);
		if(bMute)
		{
			// Children 2 to 4 of the button are hidden while muted and shown again when unmuted.
			btnSilence.transform.GetChild (2).gameObject.SetActive (false);
			btnSilence.transform.GetChild (3).gameObject.SetActive (false);
			btnSilence.transform.GetChild (4).gameObject.SetActive (false);
			btnSilence.GetComponentInChildren<Text> ().text = "取消静音";
		}
		else
		{
			btnSilence.transform.GetChild (2).gameObject.SetActive (true);
			btnSilence.transform.GetChild (3).gameObject.SetActive (true);
			btnSilence.transform.GetChild (4).gameObject.SetActive (true);
			btnSilence.GetComponentInChildren<Text> ().text = "静音";
		}
	}

	private void OnClickFinishBtn()
	{
		transform.parent.GetComponent<CChatMgr> ().FinishOrder ();
	}

	private void OnClickYangShengQiBtn()
	{
		bSpeakerphone = !bSpeakerphone;
		// Children 2 to 4 of this button are shown only while speakerphone is on, the reverse of
		// the mute button.
		this.mRtcEngine.SetEnableSpeakerphone(bSpeakerphone);
		if (bSpeakerphone)
		{
			btnYangShengQi.transform.GetChild (2).gameObject.SetActive (true);
			btnYangShengQi.transform.GetChild (3).gameObject.SetActive (true);
			btnYangShengQi.transform.GetChild (4).gameObject.SetActive (true);
			btnYangShengQi.GetComponentInChildren<Text> ().text = "听筒";
		}
		else
		{
			btnYangShengQi.transform.GetChild (2).gameObject.SetActive (false);
			btnYangShengQi.transform.GetChild (3).gameObject.SetActive (false);
			btnYangShengQi.transform.GetChild (4).gameObject.SetActive (false);
			btnYangShengQi.GetComponentInChildren<Text> ().text = "免提";
		}
	}

    private void OnClickSendGiftBtn()
    {
        transform.parent.GetComponent<CChatMgr>().OpenSendGiftPanel();
    }

	public void LoadAgoraEngine()
	{
		mRtcEngine = IRtcEngine.GetEngine(GlobalData.AGORAAPPID);
		mRtcEngine.SetLogFilter(LOG_FILTER.INFO);
		mRtcEngine.SetChannelProfile(CHANNEL_PROFILE.GAME_FREE_MODE);
	}

	public void UnLoadAgoraEngine()
	{
		if (mRtcEngine != null)
		{
			// Destroy is static and mRtcEngine is cleared, so a second call does nothing.
			IRtcEngine.Destroy();  
			mRtcEngine = null;
		}
	}

	public void JoinChannel(string sChannel)
	{
		// The current speaker setting is applied before each join, so a rejoin after resume keeps
		// the user's choice.
		mRtcEngine.SetEnableSpeakerphone(bSpeakerphone);
		// Joins with no token and uid 0, which lets Agora assign the uid.
		mRtcEngine.JoinChannel(sChannel, null, 0);
	}

	public void LeaveChannel()
	{
		mRtcEngine.LeaveChannel();
	}

	/// <summary>
	/// Each handler only writes to the Unity log; none of them changes the call or the UI.
	/// </summary>
	private void RegAgoraCBs()
	{
		mRtcEngine.OnJoinChannelSuccess += (string channelName, uint uid, int elapsed) => {
			string log = string.Format("joinChannel callback uid: {0}, channel: {1}, version: {2}",
				uid, channelName, IRtcEngine.GetSdkVersion());
			Debug.Log(log);
		};

		mRtcEngine.OnLeaveChannel += (RtcStats stats) => {
			string log = string.Format("onLeaveChannel callback duration {0}, tx: {1}, rx: {2}, tx kbps: {3}, rx kbps: {4}",
				stats.duration, stats.txBytes, stats.rxBytes, stats.txKBitRate, stats.rxKBitRate);
			Debug.Log(log);
		};

		mRtcEngine.OnUserJoined += (uint uid, int elapsed) =>
		{
			string log = string.Format("onUserJoined callback uid {0} {1}", uid, elapsed);
			Debug.Log(log);
		};

		mRtcEngine.OnUserOffline += (uint uid, USER_OFFLINE_REASON reason) =>
		{
			string log = string.Format("onUserOffline callback uid {0} {1}", uid, reason);
			Debug.Log(log);
		};

		mRtcEngine.OnVolumeIndication += (AudioVolumeInfo[] speakers, int speakerNumber, int totalVolume) =>
		{
			// With no remote speakers only the total volume is logged, and the loop below does not
			// run.
			if (speakerNumber == 0 || speakers == null)
			{
				Debug.Log(string.Format("onVolumeIndication only local {0}", totalVolume));
			}

			for (int idx = 0; idx < speakerNumber; idx++)
			{
				string log = string.Format("{0} onVolumeIndication {1} {2}", speakerNumber, speakers[idx].uid, speakers[idx].volume);
				Debug.Log(log);
			}
		};

		mRtcEngine.OnUserMuted += (uint uid, bool muted) =>
		{
			string log = string.Format("onUserMuted callback uid {0} {1}", uid, muted);
			Debug.Log(log);
		};

		mRtcEngine.OnWarning += (int warn, string msg) =>
		{
			string description = IRtcEngine.GetErrorDescription(warn);
			string log = string.Format("onWarning callback {0} {1} {2}", warn, msg, description);
			Debug.Log(log);
		};

		mRtcEngine.OnError += (int error, string msg) =>
		{
			string description = IRtcEngine.GetErrorDescription(error);
			string log = string.Format("onError callback {0} {1} {2}", error, msg, description);
			Debug.Log(log);
		};

		mRtcEngine.OnRtcStats += (RtcStats stats) =>
		{
			string log = string.Format(
				"onRtcStats callback duration {0}, tx: {1}, rx: {2}, tx kbps: {3}, rx kbps: {4}, tx(a) kbps: {5}, rx(a) kbps: {6} users {7}",
				stats.duration, stats.txBytes, stats.rxBytes, stats.txKBitRate, stats.rxKBitRate, stats.txAudioKBitRate, stats.rxAudioKBitRate,
						stats.users);
			Debug.Log(log);

			// Audio-mixing duration and position are read and logged with every stats report.
			int playTs = mRtcEngine.GetAudioMixingDuration();
			int playPts = mRtcEngine.GetAudioMixingCurrentPosition();

			string log1 = string.Format("Mixing File Meta {0}, {1}", playTs, playPts);
			Debug.Log(log1);
		};

		mRtcEngine.OnAudioRouteChanged += (AUDIO_ROUTE route) =>
		{
			string log = string.Format("onAudioRouteChanged {0}", route);
			Debug.Log(log);
		};

		mRtcEngine.OnRequestToken += () =>
		{
			string log = string.Format("OnRequestToken");
			Debug.Log(log);
		};

		mRtcEngine.OnConnectionInterrupted += () =>
		{
			string log = string.Format("OnConnectionInterrupted");
			Debug.Log(log);
		};

		mRtcEngine.OnConnectionLost += () =>
		{
			string log = string.Format("OnConnectionLost");
			Debug.Log(log);
		};
	}

	private void ResetPanel()
	{
		LeaveChannel ();
		UnLoadAgoraEngine ();
	}

	private void Timer()
	{
		iTime++;
		// Formats iTime as mm:ss: 65 gives "01:05" and 754 gives "12:34"; from 100 minutes on the
		// minutes take three digits.
		int min = iTime / 60;
		int sec = iTime % 60;
		string showTime = string.Empty;
		if(min < 10)
			showTime = "0";
		showTime = showTime + min.ToString () + ":";
		if (sec < 10)
			showTime = showTime + "0" + sec.ToString ();
		else
			showTime += sec.ToString ();

		txtTime.text = showTime;
	}

	private void HideTipsLockScreen()
	{
		goTipsLockScreen.SetActive (false);
	}
}
