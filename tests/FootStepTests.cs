using System;
using System.IO;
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
        string sFile = Path.Combine(Path.GetTempPath(), "ja-" + sName + ".aac");
        File.WriteAllBytes(sFile, new byte[iMs * 2]);
        return new Uri(sFile).AbsoluteUri;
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
        NAME_CARD me = Card();
        me.averageScore = 100f;
        me.timeLastSignIn = 1;
        LogInWith(me);
        SPRITE_ITEM item = new SPRITE_ITEM();
        item.dbID = 7;
        item.nickname = "小精灵";
        item.birthday = "2000.1.1";
        Reply("OnReqSpriteList", 0, new SPRITE_LIST { item });
        Run(0.1f);
        Click("btnViewHomePage");
        Assert.Equal(new object[] { 7ul }, LastCall("ReqSpriteHomePage"));
        NAME_CARD sprite = Card("20002", "小精灵");
        sprite.dbID = 7;
        sprite.spriteLevel = 2;
        Reply("OnReqSpriteHomePage", sprite, steps, new ALBUM_ITEM_LIST(), new SPRITE_COMMENT_LIST());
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
