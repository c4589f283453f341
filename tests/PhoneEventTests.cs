/*
 * Drives the app through phone events and checks what the screen and the voice engine show
 * afterwards: the back key closes the flame panel back to the Ling panel, time spent away from the
 * app is taken off a paid chat while the call rejoins, and an order whose time runs out while the
 * app is away shows a countdown that stays at zero.
 */
using agora_gaming_rtc;
using UnityEngine;
using Xunit;

// J40 the back key, J41 leaving the app and coming back (a call, an incoming order).
public class PhoneEventTests : AppTest
{
    [Fact]
    public void BackKeyClosesTheFlamePanel()
    {
        LogInWith(Me());
        Click("btnFlame");
        Assert.NotNull(Active("panelFlame"));

        StandIn.Press(KeyCode.Escape);

        Assert.Null(Active("panelFlame"));
        Assert.NotNull(Active("panelLing"));
    }

    [Fact]
    public void TimeAwayIsTakenOffTheCallsPaidTimeAndTheCallRejoins()
    {
        EnterChat(InOrder(3, fCoin: 2f));
        IRtcEngine engine = IRtcEngine.GetEngine(GlobalData.AGORAAPPID);
        uint iUid = engine.uid;

        StandIn.Pause(95f);

        Assert.Equal("1&2", engine.channel);
        // A different uid shows that the engine joined the channel again rather than keeping the
        // session from before the pause.
        Assert.NotEqual(iUid, engine.uid);
        Live(1f);
        // After 95 seconds away plus one second live, the timer must read 01:3x, so the time away
        // was counted against the paid time.
        Assert.StartsWith("01:3", TextOf("txtTime"));
        Live(9f);
        Assert.True(Shows("没有与灵币了，要继续本次聊天吗？"));
        // When the paid time runs out, the out-of-coin prompt appears and the engine has left its
        // channel.
        Assert.Null(engine.channel);
    }

    [Fact]
    public void AnOrderLeftLongerThanItsTimeShowsNoTimeLeft()
    {
        LogInWith(Me(1));
        Reply("OnReceiveNewOrder", OrderTests.NewOrder(1, string.Empty));

        StandIn.Pause(150f);

        Assert.Equal("00:00", TextIn("panelOrder", "txtCountDown"));
        Live(3f);
        // The countdown is checked again after more live time, so it must stay at zero rather than
        // start over or go below it.
        Assert.Equal("00:00", TextIn("panelOrder", "txtCountDown"));
    }
}
