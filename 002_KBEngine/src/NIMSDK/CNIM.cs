/*
 * Starts the NIM SDK and its audio module when the component wakes, and shuts both down when it is
 * destroyed. Static methods log in, log out and send one-to-one text and voice messages. SDK
 * callbacks come back into private handlers, which pass results on through the static events of
 * NIMEvents. Login and logout results are queued onto the main thread before those events fire.
 * SDK cleanup runs only after the final logout completes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using NIM;
using NIM.Session;
using NIM.Team;
using NIM.Nos;
using NIM.Chatroom;
using NIM.Contact;
using NIM.DTSync;
using NIMAudio;

public class CNIM : MonoBehaviour
{
    private static string _appDataPath = null;

    /// <summary>
    /// Computed on first read and cached in _appDataPath. On iOS the path is under
    /// persistentDataPath. On Android it is under /sdcard when that folder exists, and under
    /// persistentDataPath otherwise. On Windows it is a relative folder.
    /// </summary>
    public static string AppDataPath
    {
        get
        {
            if (string.IsNullOrEmpty(_appDataPath))
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    _appDataPath = Application.persistentDataPath + "/NimPelveVex";
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    string dirName = "com.OBBERIO.PelveVex";
                    if (Directory.Exists(("/sdcard")))
                    {
                        _appDataPath = Path.Combine("/sdcard", dirName);
                    }
                    else
                    {
                        _appDataPath = Path.Combine(Application.persistentDataPath, dirName);
                    }
                }
                else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    _appDataPath = "NimPelveVex";
                }
            }
            return _appDataPath;
        }
    }

    private void Awake()
    {
        // The SDK must initialise before callbacks are registered or the audio module is set up,
        // and both get the same AppDataPath.
        if (ClientAPI.Init(AppDataPath, string.Empty, null)) //NIM SDK初始化
        {
            RegisterNimCBs();
            NIMAudio.AudioAPI.InitModule(CNIM.AppDataPath);
        }
        else
        {
            Debug.LogError("NIM初始化失败！");
        }
    }

    private void OnDestroy()
    {
        // The audio module is released before UnInit starts the asynchronous logout.
        NIMAudio.AudioAPI.UninitModule();
        UnInit();
    }

    // DoLogin
    public static void DoLogin(string NIMAccount, string NIMPassword)
    {
        ClientAPI.RegisterSdkCallbacks();
        InitNOSTags();
        ClientAPI.Login(GlobalData.NIMAPPKEY, NIMAccount, NIMPassword, HandleLoginResult);
    }

    static private void HandleLoginResult(NIM.NIMLoginResult result)
    {
        // The callback fires once per login step. The linking steps are ignored and only the final
        // Login step is acted on.
        switch (result.LoginStep)
        {
            case NIM.NIMLoginStep.kNIMLoginStepLinking:
                break;
            case NIM.NIMLoginStep.kNIMLoginStepLink:
                break;
            case NIM.NIMLoginStep.kNIMLoginStepLogin:
                if (result.Code == ResponseCode.kNIMResSuccess)
                {
                    // Queued to the main thread so that subscribers to OnNIMLoginSuccess can use
                    // the Unity API, which must be called from the main thread.
                    Loom.QueueOnMainThread(() => { NIMSDK.NIMEvents.NIMLoginSuccessCB(); });
                }
                else
                {
                    Debug.LogError("NIM登录失败, result.Code = " + result.Code);
                }
                break;
        }
    }

    // DoLoginOut
    public static void DoLoginOut()
    {
        // Uses the change-account logout type, while UnInit uses the app-exit type.
        ClientAPI.Logout(NIMLogoutType.kNIMLogoutChangeAccout, OnAppLoginOutCompleted);
    }

    static private void OnAppLoginOutCompleted(NIM.NIMLogoutResult result)
    {
        Loom.QueueOnMainThread(() => { NIMSDK.NIMEvents.NIMLoginOutSuccessCB(); });
    }

    private static void UnInit()
    {
        DeRegisterNimCBs();
        ClientAPI.Logout(NIMLogoutType.kNIMLogoutAppExit, OnAppDestroyCompleted);
    }

    private static void OnAppDestroyCompleted(NIM.NIMLogoutResult result)
    {
        // Cleanup is called only here, so it always waits until the app-exit logout has completed.
        ClientAPI.Cleanup();
    }

    // LVSendText
    public static void LVSendText(string NIMAccount, string sTxt)
    {
        // A one-to-one message. PushContent repeats the text, so the push notification carries the
        // message body.
        NIMTextMessage message = new NIMTextMessage
        {
            SessionType = NIM.Session.NIMSessionType.kNIMSessionTypeP2P,
            ReceiverID = NIMAccount,
            TimeStamp = GlobalTools.GetUnixTimestamp13(),
            TextContent = sTxt,
            NeedCounting = true,
            NeedPush = true,
            NeedPushNick = true,
            PushContent = sTxt
        };
        // No callback is passed for this call. The send result goes to OnSendMessageCompleted,
        // which RegisterNimCBs subscribes to.
        TalkAPI.SendMessage(message, null);
    }

    // LVSendAudio
    public static void LVSendAudio(string NIMAccount, string sFilePath, string sFileExt, long lFileSize, int iAudioDuration)
    {
        NIMAudioMessage audioMessage = new NIMAudioMessage();
        {
            audioMessage.SessionType = NIM.Session.NIMSessionType.kNIMSessionTypeP2P;
            audioMessage.ReceiverID = NIMAccount;
            audioMessage.TimeStamp = GlobalTools.GetUnixTimestamp13();
            audioMessage.LocalFilePath = sFilePath;
            NIM.NIMAudioAttachment att = new NIM.NIMAudioAttachment();
            {
                att.Size = lFileSize;
                att.RemoteUrl = string.Empty;
                att.DisplayName = "Voice";
                att.FileExtension = sFileExt;
                att.Duration = iAudioDuration;
            }
            audioMessage.AudioAttachment = att;
        }
        TalkAPI.SendMessage(audioMessage, null);
    }

    private static void RegisterNimCBs()
    {
        // Each registration here is undone in DeRegisterNimCBs, which passes null to the Reg
        // methods and uses -= on the events.
        ClientAPI.RegDisconnectedCb(OnDisconnected);
        ClientAPI.RegAutoReloginCb(OnAutoRelogin, null);
        TalkAPI.OnSendMessageCompleted += OnSendMessageResult;
        TalkAPI.OnReceiveMessageHandler += OnMessageReceived;
        TalkAPI.RegReceiveBatchMessagesCb(OnBatchMessagesReceived);
    }

    private static void DeRegisterNimCBs()
    {
        ClientAPI.RegDisconnectedCb(null);
        ClientAPI.RegAutoReloginCb(null, null);
        TalkAPI.OnSendMessageCompleted -= OnSendMessageResult;
        TalkAPI.OnReceiveMessageHandler -= OnMessageReceived;
        TalkAPI.RegReceiveBatchMessagesCb(null);
    }

    static private void OnDisconnected()
    {
    }

    static private void OnAutoRelogin(NIM.NIMLoginResult result)
    {
    }

    static private void OnSendMessageResult(object sender, MessageArcEventArgs args)
    {
    }

    static private void OnMessageReceived(object sender, NIMReceiveMessageEventArgs args)
    {
        if (args == null || args.Message == null)
        {
            return;
        }

        // Only text and audio messages are passed on. Any other type is logged and dropped.
        if (args.Message.MessageContent.MessageType == NIM.NIMMessageType.kNIMMessageTypeText)
        {
            NIMTextMessage txtMessage = args.Message.MessageContent as NIMTextMessage;
            NIMSDK.NIMEvents.NIMReceiveTextMsgCB(txtMessage.SenderID, txtMessage.TextContent);
        }
        else if (args.Message.MessageContent.MessageType == NIM.NIMMessageType.kNIMMessageTypeAudio)
        {
            NIMAudioMessage audioMessage = args.Message.MessageContent as NIMAudioMessage;
            string strFilePath = TalkAPI.GetAttachmentPathFromMsg(audioMessage);
            NIMSDK.NIMEvents.NIMReceiveAudioMsgCB(audioMessage.SenderID, strFilePath, audioMessage.AudioAttachment.Duration);
        }
        else
        {
            Debug.LogError("收到其他类型消息");
        }
    }

    static private void OnBatchMessagesReceived(List<NIMReceivedMessage> msgsList)
    {
        if (msgsList == null)
        {
            return;
        }

        foreach (NIMReceivedMessage pMsg in msgsList)
        {
        }
    }

    public static void InitNOSTags()
    {
        // Registers a single NOS tag named Avatar. DoLogin calls this before every login.
        NosTagInfo tag = new NosTagInfo();
        tag.Name = "Avatar";
        tag.ExpiredSeconds = 999999999;
        List<NosTagInfo> nosinfos = new List<NosTagInfo>() { tag };
        NosAPI.InitNosTags(nosinfos);
    }
}

namespace NIMSDK
{
    /// <summary>
    /// Static relay from the SDK handlers in CNIM to the rest of the app. Each CB method checks for
    /// subscribers first, so raising an event with none attached does nothing.
    /// </summary>
    public class NIMEvents
    {
        public static event OnNIMLoginSuccessHandler OnNIMLoginSuccess;
        public static void NIMLoginSuccessCB()
        {
            if (NIMEvents.OnNIMLoginSuccess != null)
                NIMEvents.OnNIMLoginSuccess();
        }

        public static event OnNIMLoginOutSuccessHandler OnNIMLoginOutSuccess;
        public static void NIMLoginOutSuccessCB()
        {
            if (NIMEvents.OnNIMLoginOutSuccess != null)
                NIMEvents.OnNIMLoginOutSuccess();
        }

        public static event OnNIMReceiveTextMsgHandler OnNIMReceiveTextMsg;
        public static void NIMReceiveTextMsgCB(string senderID, string txt)
        {
            if (NIMEvents.OnNIMReceiveTextMsg != null)
                NIMEvents.OnNIMReceiveTextMsg(senderID, txt);
        }

        public static event OnNIMReceiveAudioMsgHandler OnNIMReceiveAudioMsg;
        public static void NIMReceiveAudioMsgCB(string senderID, string filePath, int duration)
        {
            if (NIMEvents.OnNIMReceiveAudioMsg != null)
                NIMEvents.OnNIMReceiveAudioMsg(senderID, filePath, duration);
        }
    }
}
