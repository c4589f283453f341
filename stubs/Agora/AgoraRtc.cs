// Stand-in for the Agora RTC SDK (agora_gaming_rtc) used by the voice and video call panels.
// No audio or video is sent: the engine keeps the state its callers set (channel, mutes,
// speakerphone, camera) and reports joining and leaving through its callback fields.
using System;
using System.Diagnostics;
using UnityEngine;

namespace agora_gaming_rtc
{
    public enum LOG_FILTER { DEBUG, INFO }

    public enum CHANNEL_PROFILE { GAME_FREE_MODE }

    // The callers only pass these on; their members are not named anywhere.
    public enum USER_OFFLINE_REASON { }

    public enum AUDIO_ROUTE { }

    public struct RtcStats
    {
        public uint duration, txBytes, rxBytes, txKBitRate, rxKBitRate, txAudioKBitRate, rxAudioKBitRate, users;
    }

    public struct AudioVolumeInfo
    {
        public uint uid, volume;
    }

    public class IRtcEngine
    {
        private static IRtcEngine engine;
        private static uint uLastUid;

        public string channel;              // null while not in a channel
        public uint uid;
        public bool bMuteLocalAudio, bMuteLocalVideo, bSpeakerphone, bVideoEnabled, bVideoObserver;
        public int iCameraSwitches;
        private readonly Stopwatch swInChannel = new Stopwatch();

        public Action<string, uint, int> OnJoinChannelSuccess;
        public Action<RtcStats> OnLeaveChannel, OnRtcStats;
        public Action<uint, int> OnUserJoined;
        public Action<uint, USER_OFFLINE_REASON> OnUserOffline;
        public Action<AudioVolumeInfo[], int, int> OnVolumeIndication;
        public Action<uint, bool> OnUserMuted, OnUserMuteVideo;
        public Action<int, string> OnWarning, OnError;
        public Action<AUDIO_ROUTE> OnAudioRouteChanged;
        public Action OnRequestToken, OnConnectionInterrupted, OnConnectionLost;

        public static IRtcEngine GetEngine(string appId)
        {
            if (engine == null)
            {
                engine = new IRtcEngine();
            }
            return engine;
        }

        public static IRtcEngine getEngine(string appId)
        {
            return GetEngine(appId);
        }

        public static void Destroy()
        {
            engine = null;
        }

        public static string GetSdkVersion()
        {
            return "stand-in";
        }

        public static string GetErrorDescription(int code)
        {
            return "error " + code;
        }

        public void SetLogFilter(LOG_FILTER filter)
        {
        }

        public void SetChannelProfile(CHANNEL_PROFILE profile)
        {
        }

        // uid 0 lets the engine give one.
        public void JoinChannel(string channelName, string info, uint uid)
        {
            channel = channelName;
            this.uid = uid != 0 ? uid : ++uLastUid;
            swInChannel.Restart();
            if (OnJoinChannelSuccess != null)
            {
                OnJoinChannelSuccess(channel, this.uid, 0);
            }
        }

        public void LeaveChannel()
        {
            if (channel == null)
            {
                return;
            }
            channel = null;
            RtcStats stats = new RtcStats { duration = (uint)swInChannel.Elapsed.TotalSeconds, users = 1 };
            if (OnLeaveChannel != null)
            {
                OnLeaveChannel(stats);
            }
        }

        public void SetEnableSpeakerphone(bool enable)
        {
            bSpeakerphone = enable;
        }

        public void MuteLocalAudioStream(bool mute)
        {
            bMuteLocalAudio = mute;
        }

        public void MuteLocalVideoStream(bool mute)
        {
            bMuteLocalVideo = mute;
        }

        public void SwitchCamera()
        {
            iCameraSwitches++;
        }

        public void EnableVideo()
        {
            bVideoEnabled = true;
        }

        public void EnableVideoObserver()
        {
            bVideoObserver = true;
        }

        public void DisableVideoObserver()
        {
            bVideoObserver = false;
        }

        // No audio mixing file is ever played.
        public int GetAudioMixingDuration()
        {
            return 0;
        }

        public int GetAudioMixingCurrentPosition()
        {
            return 0;
        }
    }

    // Shows the video of one user (0 = this device) on its object.
    public class VideoSurface : MonoBehaviour
    {
        public uint uid;

        public void SetForUser(uint uid)
        {
            this.uid = uid;
        }

        public void SetEnable(bool enable)
        {
        }
    }
}
