/*
 * Drives the in-chat voice and video call panels. Each test enters a chat for an order built by
 * Call, then checks the call engine's channel and flags and the panel's labels as buttons are
 * clicked and engine callbacks are dispatched. Engine looks the engine up afresh each time.
 * FinishCall is the shared ending of the voice and video tests and must run while the call panel
 * is still open.
 */
using System.IO;
using agora_gaming_rtc;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J39 voice call and video call (UIChatRTVoice, UIChatRTVideo) on the Agora stand-in.
public class CallTests : AppTest
{
    static IRtcEngine Engine
    {
        // Looked up on each access rather than kept in a field, using GlobalData.AGORAAPPID.
        get { return IRtcEngine.GetEngine(GlobalData.AGORAAPPID); }
    }

    static readonly byte[] avatar = { 0x89, (byte)'P', 1, 2, 3 };

    // A customer's call of that type with the sprite, started 65 s ago; the sprite's avatar is a local file.
    static NAME_CARD Call(byte iType, float fCoin = 10f)
    {
        NAME_CARD card = InOrder(iType, false, 2, fCoin, 65);
        string sAvatar = Path.Combine(Path.GetTempPath(), "jd-avatar.png");
        // Rewritten on every call, so each test finds a file holding exactly the avatar bytes that
        // the voice test later compares with the displayed texture.
        File.WriteAllBytes(sAvatar, avatar);
        card.orderData.avatarServer = "file://" + sAvatar;
        return card;
    }

    static string Label(string sButton)
    {
        // When the button isn't active, Active gives null and this throws instead of returning a
        // label.
        return Active(sButton).GetComponentInChildren<Text>().text;
    }

    static uint Shown(string sRawImg)
    {
        // The uid bound to the view: 0 is the local camera, and 7 is the remote user the video
        // test makes join.
        return Only(sRawImg).GetComponent<VideoSurface>().uid;
    }

    // Ends the call from its finish button; the server's answer opens the comment and the call leaves the channel.
    void FinishCall(string sPanel)
    {
        // Captured before the panel closes, so the final channel check reads the engine that was
        // in use during the call.
        IRtcEngine engine = Engine;
        Click("btnFinish");
        Assert.True(Shows("要结束订单吗？"));
        Click("btnLeft");
        Assert.NotNull(LastCall("FinishOrder"));
        // The finished order comes back in state 3, and this reply is what swaps the call panel
        // for the comment panel.
        Reply("OnFinishOrder", InOrder(3, false, 3).orderData);
        Run(0.1f);
        Assert.Null(Active(sPanel));
        Assert.NotNull(Active("panelComment"));
        Assert.Null(engine.channel);
    }

    [Fact]
    public void VoiceCallJoinsTheChannelAndItsButtonsActOnTheEngine()
    {
        EnterChat(Call(3));

        Assert.NotNull(Active("panelRTVoice"));
        Assert.Equal("1&2", Engine.channel);
        Assert.Equal("灵儿", TextOf("txtNickname"));
        Assert.Equal(avatar, ((Texture2D)Only("rawImgAvatar").GetComponent<RawImage>().texture).EncodeToPNG());
        Live(1f);
        // 65 s already elapsed plus one second of Live is 66 s, shown as 01:06; the pattern allows
        // up to 01:08 for time spent in setup.
        Assert.Matches("^01:0[6-8]$", TextOf("txtTime"));

        Click("btnSilence");
        Assert.True(Engine.bMuteLocalAudio);
        Assert.Equal("取消静音", Label("btnSilence"));
        Click("btnYangShengQi");
        Assert.True(Engine.bSpeakerphone);
        Assert.Equal("听筒", Label("btnYangShengQi"));
        Click("btnYangShengQi");
        Assert.False(Engine.bSpeakerphone);
        Assert.Equal("免提", Label("btnYangShengQi"));

        FinishCall("panelRTVoice");
    }

    [Fact]
    public void VideoCallStartsWithTheCustomersCameraOffAndSwapsViews()
    {
        EnterChat(Call(4));

        Assert.NotNull(Active("panelRTVideo"));
        Assert.Equal("1&2", Engine.channel);
        Assert.True(Engine.bVideoEnabled);
        Assert.Null(Active("btnSilence"));
        Assert.True(Engine.bMuteLocalVideo);
        Assert.Equal("打开摄像头", Label("btnCloseCamera"));
        Assert.Null(Active("goSmallRawImg"));
        Live(1f);
        Assert.Matches("^01:0[6-8]$", TextOf("txtTime"));

        // Remote user 7 joining must land on the big view.
        StandIn.Dispatch(() => Engine.OnUserJoined(7, 0));
        Assert.Equal(7u, Shown("goBigRawImg"));
        Click("btnCloseCamera");
        Assert.False(Engine.bMuteLocalVideo);
        Assert.Equal("关闭摄像头", Label("btnCloseCamera"));
        // Turning the camera on puts the local view, uid 0, in the small slot.
        Assert.Equal(0u, Shown("goSmallRawImg"));
        Click("btnSwitchVideoStream");
        Assert.Equal(0u, Shown("goBigRawImg"));
        Assert.Equal(7u, Shown("goSmallRawImg"));
        Click("btnSwitchCamera");
        Assert.Equal(1, Engine.iCameraSwitches);
        // After the swap the small view held 7, so 7 muting its video hides that small view.
        StandIn.Dispatch(() => Engine.OnUserMuteVideo(7, true));
        Assert.Null(Active("goSmallRawImg"));

        FinishCall("panelRTVideo");
    }

    [Fact]
    public void RunningOutInACallLeavesTheChannelAndARenewRejoins()
    {
        EnterChat(Call(3, 0.3f));
        Assert.Equal("1&2", Engine.channel);

        // With 0.3 coin the call runs out within this 5.1 s, and the channel is left before the
        // user answers the prompt.
        Live(5.1f);
        Assert.True(Shows("没有与灵币了，要继续本次聊天吗？"));
        Assert.Null(Engine.channel);
        Click("btnRight");
        // Accepting and topping up to 10.3 rejoins the same channel, 1&2.
        Reply("OnCoinChange", 10.3f);
        Assert.Equal("1&2", Engine.channel);
    }

    [Fact]
    public void LosingTheNetworkInACallShowsTheBannerAndLeavesTheChannel()
    {
        EnterChat(Call(4));

        Application.internetReachability = NetworkReachability.NotReachable;
        // The reachability change is only noticed as time passes, so about a second runs before
        // the banner, the leave and the removed video observer are expected.
        Run(1.1f);

        Assert.Equal("网络连接已断开", TextOf("imgNetworkError"));
        Assert.Null(Engine.channel);
        Assert.False(Engine.bVideoObserver);
    }
}
