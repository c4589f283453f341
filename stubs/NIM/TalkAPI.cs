// Stand-in for the NIM IM SDK and its cloud: one-to-one text and voice messages. Sent messages are
// kept in SentMessages (a voice message's file is first stored in the NOS stand-in, which gives its
// RemoteUrl). Deliver is the cloud's side: it hands an incoming message to the receive handlers,
// or keeps it until the next login, when it comes as a batch.
using System;
using System.Collections.Generic;
using NIM.Nos;

namespace NIM.Session
{
    public enum NIMSessionType
    {
        kNIMSessionTypeP2P,
    }
}

namespace NIM
{
    public enum NIMMessageType
    {
        kNIMMessageTypeText,
        kNIMMessageTypeAudio,
    }

    public class NIMIMMessage
    {
        public NIMMessageType MessageType { get; protected set; }
        public Session.NIMSessionType SessionType { get; set; }
        public string SenderID { get; set; }
        public string ReceiverID { get; set; }
        public long TimeStamp { get; set; }
        public bool NeedCounting { get; set; }
        public bool NeedPush { get; set; }
        public bool NeedPushNick { get; set; }
        public string PushContent { get; set; }
    }

    public class NIMTextMessage : NIMIMMessage
    {
        public string TextContent { get; set; }

        public NIMTextMessage()
        {
            MessageType = NIMMessageType.kNIMMessageTypeText;
        }
    }

    public class NIMAudioAttachment
    {
        public long Size { get; set; }
        public string RemoteUrl { get; set; }
        public string DisplayName { get; set; }
        public string FileExtension { get; set; }
        public int Duration { get; set; }
    }

    public class NIMAudioMessage : NIMIMMessage
    {
        public string LocalFilePath { get; set; }
        public NIMAudioAttachment AudioAttachment { get; set; }

        public NIMAudioMessage()
        {
            MessageType = NIMMessageType.kNIMMessageTypeAudio;
        }
    }

    public class NIMReceivedMessage
    {
        public NIMIMMessage MessageContent { get; set; }
    }

    public class NIMReceiveMessageEventArgs : EventArgs
    {
        public NIMReceivedMessage Message { get; set; }
    }

    public class MessageArcEventArgs : EventArgs
    {
    }

    public static class TalkAPI
    {
        // STAND-IN ENTRY: every message sent, oldest first.
        public static readonly List<NIMIMMessage> SentMessages = new List<NIMIMMessage>();

        public static event EventHandler<MessageArcEventArgs> OnSendMessageCompleted;
        public static event EventHandler<NIMReceiveMessageEventArgs> OnReceiveMessageHandler;

        private static Action<List<NIMReceivedMessage>> onBatchReceived;
        private static readonly List<NIMReceivedMessage> listOffline = new List<NIMReceivedMessage>();

        public static void RegReceiveBatchMessagesCb(Action<List<NIMReceivedMessage>> cb)
        {
            onBatchReceived = cb;
        }

        public static void SendMessage(NIMIMMessage message, ProgressResultHandler uploadProgressCb)
        {
            message.SenderID = ClientAPI.Account;
            NIMAudioMessage audio = message as NIMAudioMessage;
            if (audio != null && string.IsNullOrEmpty(audio.AudioAttachment.RemoteUrl))
            {
                audio.AudioAttachment.RemoteUrl = NosAPI.Store(audio.LocalFilePath, "Audio", uploadProgressCb);
            }
            SentMessages.Add(message);
            if (OnSendMessageCompleted != null)
            {
                OnSendMessageCompleted(null, new MessageArcEventArgs());
            }
        }

        // The local copy of a received voice message's file, fetched when it arrived.
        public static string GetAttachmentPathFromMsg(NIMAudioMessage message)
        {
            return message.LocalFilePath;
        }

        // STAND-IN ENTRY: the cloud delivers a message to the logged-in account. A voice message's
        // RemoteUrl (a file:// URL of the NOS stand-in) is fetched first, as the SDK does.
        public static void Deliver(NIMIMMessage message)
        {
            NIMAudioMessage audio = message as NIMAudioMessage;
            if (audio != null)
            {
                audio.LocalFilePath = NosAPI.Fetch(audio.AudioAttachment.RemoteUrl, null);
            }
            NIMReceivedMessage received = new NIMReceivedMessage { MessageContent = message };
            if (ClientAPI.GetLoginState(null) != NIMLoginState.kNIMLoginStateLogin)
            {
                listOffline.Add(received);
            }
            else if (OnReceiveMessageHandler != null)
            {
                OnReceiveMessageHandler(null, new NIMReceiveMessageEventArgs { Message = received });
            }
        }

        internal static void DeliverOffline()
        {
            if (listOffline.Count > 0 && onBatchReceived != null)
            {
                List<NIMReceivedMessage> listBatch = new List<NIMReceivedMessage>(listOffline);
                listOffline.Clear();
                onBatchReceived(listBatch);
            }
        }
    }
}
