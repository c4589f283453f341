using System;
using KBEngine;
using NIMAudio;
using UnityEngine;
using Xunit;

// J14: a sprite's footsteps, opened from its home page.
public class FootStepTests : AppTest
{
    // A stored voice of iMs milliseconds (the audio stand-in plays 2 bytes a millisecond); its URL.
    static string Voice(string sName, int iMs)
    {
        return new Uri(NewFile("ja-" + sName + ".aac", iMs * 2)).AbsoluteUri;
    }

    static STEP_ITEM Step(string sContent, string sVoiceUrl)
    {
        STEP_ITEM step = new STEP_ITEM();
        step.content = sContent;
        step.voiceUrl = sVoiceUrl;
        step.birthday = "2000.1.1";
        step.time = 1700000000;
        return step;
    }

    // Logs in, opens the sprite's home page from the Ling list with these footsteps, and views them all.
    void OpenFootSteps(STEP_ITEM_LIST steps)
    {
        LogInWith(Me());
        NAME_CARD sprite = Sprite();
        sprite.dbID = 7;
        sprite.nickname = "小精灵";
        OpenHomePage(sprite, steps);
        Assert.Equal(new object[] { 7ul }, LastCall("ReqSpriteHomePage"));
        Click("btnViewAllFootStep");
        Run(0.2f);
    }

    [Fact]
    public void FootStepsPlayEachVoiceAndGoOnToTheNext()
    {
        OpenFootSteps(new STEP_ITEM_LIST { Step("第一步", Voice("one", 3000)), Step("第二步", Voice("two", 3000)) });

        Assert.Equal("第二步", TextOf("txtContent"));
        Assert.Equal("小精灵", TextOf("txtNickname"));
        Assert.EndsWith("ja-two.aac", AudioAPI.Playing);

        Click("btnShowNext");
        Run(0.2f);
        Assert.Equal("第一步", TextOf("txtContent"));
        Assert.EndsWith("ja-one.aac", AudioAPI.Playing);

        Click("btnShowNext");
        Run(0.2f);
        Assert.Equal("第二步", TextOf("txtContent"));
    }

    [Fact]
    public void VoiceRepeatsTapStopsAndReplaysAndCloseStopsIt()
    {
        OpenFootSteps(new STEP_ITEM_LIST { Step("第一步", Voice("short", 500)) });
        Run(0.8f);
        Assert.EndsWith("ja-short.aac", AudioAPI.Playing);

        Click("btnBG");
        Run(0.1f);
        Assert.Null(AudioAPI.Playing);
        Click("btnBG");
        Assert.EndsWith("ja-short.aac", AudioAPI.Playing);

        Click("btnClosePanel");
        Run(0.1f);
        Assert.Null(AudioAPI.Playing);
        Assert.Null(Active("panelFootStepList"));
    }
}
