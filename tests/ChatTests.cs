/*
 * Exercises the chat scene entered for an order: the text and voice panel, the comment panel that
 * follows a finished order, the coin and trial-time prompts, gifts and cash on the sprite side,
 * and the three-dot menu. Each test builds an order card with InOrder and enters the chat. It then
 * drives the UI by clicking and typing and answers the server's calls with Reply. It checks the
 * recorded server calls, the messages sent through TalkAPI and the panels left active. Run and
 * Live move time forward, so the coin and trial prompts can be checked at the seconds their
 * budgets run out.
 */
using System.IO;
using System.Linq;
using KBEngine;
using NIM;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J37 chat scene (CChatMgr, UIComment), J38 text and voice chat (UIChatVoice, VoiceItemCtl).
public class ChatTests : AppTest
{
    static string[] Messages()
    {
        // Collects every Text under the message list in child order, so the asserted arrays give
        // the messages in the order they were added.
        return Only("transContent").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    [Fact]
    public void FinishingAChatLeadsToTheCommentWhichReachesTheServer()
    {
        // Order type 2 opens the text and voice panel; in the call tests, types 3 and 4 open the
        // voice and video call panels instead.
        EnterChat(InOrder(2));
        Assert.NotNull(Active("panelVoice"));
        Assert.Equal("灵儿", TextOf("txtNickname"));

        Click("btnFinishChat");
        Assert.True(Shows("要结束订单吗？"));
        Click("btnLeft");
        Assert.NotNull(LastCall("FinishOrder"));
        // The finished order returns in state 3, and this reply is what replaces the voice panel
        // with the comment panel.
        ORDER_DATA order = InOrder(2, false, 3).orderData;
        Reply("OnFinishOrder", order);
        Run(0.1f);
        Assert.Null(Active("panelVoice"));
        Assert.NotNull(Active("panelComment"));
        // The score field starts at 100 before anything is typed.
        Assert.Equal("100", TextOf("inputFieldScore"));

        Type("inputFieldScore", "95");
        Type("inputFieldContent", "很好");
        Click("btnSubmit");
        // The score reaches the server as a byte, followed by the comment text as typed.
        Assert.Equal(new object[] { (byte)95, "很好" }, LastCall("CommentOrder"));
        NAME_CARD after = InOrder(2, false, 3);
        // Score, zero earnings for this customer, then the card after commenting.
        Reply("OnCommentOrder", (byte)95, 0f, after);
        Assert.True(Shows("灵儿已经收到了你想告诉Ta的话"));
        Click("btnOK");
        Run(0.2f);
        Assert.Equal(1, Scene);
        // After the comment the app is back in scene 1 and has asked for the name card a second
        // time.
        Assert.Equal(2, Count("ReqNameCard"));
    }

    [Fact]
    public void CommentChecksTheScoreAndTheTimeLeft()
    {
        NAME_CARD card = InOrder(2, false, 3);
        // The charge stopped 230 s ago, so the chat opens straight onto the comment panel. The ten
        // live seconds later push it past the comment deadline, after which submitting shows the
        // default-review message and sends nothing.
        card.orderData.timeStopCharge = (uint)GlobalTools.GetUnixTimestamp10() - 230;
        EnterChat(card);
        Assert.NotNull(Active("panelComment"));
        Assert.Null(Active("panelVoice"));

        Type("inputFieldScore", "150");
        // A score above 100 is refused in the field itself, which shows 100 again.
        Assert.Equal("100", TextOf("inputFieldScore"));
        Type("inputFieldScore", "");
        // An empty score is stopped with a prompt.
        Click("btnSubmit");
        Assert.True(Shows("还没有输入评分哦~"));

        Live(10f);
        Type("inputFieldScore", "80");
        Click("btnSubmit");
        Assert.True(Shows("由于您未及时评价，系统已默认好评！"));
        Assert.Null(server.LastCall("CommentOrder"));
    }

    [Fact]
    public void RunningOutOfCoinOffersACharge()
    {
        // With 0.3 coin there is no prompt after 4.5 s of Run but one after 0.6 more s of Live, so
        // the balance lasts about five seconds.
        EnterChat(InOrder(2, false, 2, 0.3f));

        Run(4.5f);
        Assert.False(Shows("没有与灵币了"));
        Live(0.6f);
        Assert.True(Shows("没有与灵币了，要继续本次聊天吗？"));

        Click("btnRight");
        // Accepting the prompt opens the coin charge panel; backing out of it brings the same
        // prompt back.
        Assert.NotNull(Active("CoinCharge(Clone)"));
        Click("btnBack");
        Assert.True(Shows("没有与灵币了，要继续本次聊天吗？"));
        Click("btnRight");
        // A new balance of 10.3 against the 0.3 held before is reported as 10.00 charged.
        Reply("OnCoinChange", 10.3f);
        Assert.True(Shows("恭喜，您已成功充值10.00与灵币"));
        Click("btnOK");
        Live(10f);
        Assert.False(Shows("没有与灵币了"));
        // Ten live seconds after topping up bring no new prompt and no automatic FinishOrder.
        Assert.Null(server.LastCall("FinishOrder"));
    }

    [Fact]
    public void AFinishedOrderNoLongerChecksTheCoin()
    {
        EnterChat(InOrder(2, false, 2, 0.3f));

        Click("btnFinishChat");
        Click("btnLeft");
        // Once the order is finished, ten live seconds with 0.3 coin pass without the coin prompt.
        Reply("OnFinishOrder", InOrder(2, false, 3).orderData);
        Live(10f);
        Assert.NotNull(Active("panelComment"));
        Assert.False(Shows("没有与灵币了"));
    }

    [Fact]
    public void EndOfTrialMinutesOffersAHangUp()
    {
        NAME_CARD card = InOrder(2, false, 2, 0.1f);
        // One trial minute: no prompt at 45 s, the prompt by 50.1 s, and the left button hangs up
        // by sending FinishOrder.
        card.orderData.iTryChatMinu = 1;
        EnterChat(card);

        Live(45f);
        Assert.False(Shows("试聊结束"));
        Live(5.1f);
        Assert.True(Shows("试聊结束，要继续本次聊天吗？"));
        Click("btnLeft");
        Assert.NotNull(LastCall("FinishOrder"));
    }

    [Fact]
    public void SpriteIsNotChargedAndSeesGiftsCashAndEarnings()
    {
        // Sprite side with zero coin: ten live seconds pass without any continue prompt.
        EnterChat(InOrder(2, true, 2, 0f));
        Assert.Equal("客户2", TextOf("txtNickname"));
        Live(10f);
        Assert.False(Shows("要继续本次聊天吗"));
        // Gift kind, count, cash value, sender's nickname and an empty last argument; the 3.0 cash
        // is added to the name card's cash.
        Reply("OnRecvGift", (byte)1, (ushort)2, 3f, "客户2", string.Empty);
        Assert.True(Shows("<b>客户2</b></color>向您赠送了"));
        Assert.Equal(3f, GlobalData.nameCard.cash);
        Reply("OnMoneyGivenMe");
        Assert.True(Shows("您申请提现的现金已到账，请于支付宝查收！"));
        Click("btnOK");

        NAME_CARD done = InOrder(2, true, 3, 0f);
        Reply("OnFinishOrder", done.orderData);
        // On finish, the sprite is told that earnings arrive after the customer's comment. The
        // comment reply then brings score 90 and 8.5 cash, shown with two decimals.
        Assert.True(Shows("您本次服务收益于客户评价后到账"));
        Reply("OnCommentOrder", (byte)90, 8.5f, done);
        Assert.True(Shows("评分：90分"));
        Assert.True(Shows("时长：10分钟"));
        Assert.True(Shows("收益：8.50现金"));
        Click("btnOK");
        Run(0.2f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void TextGoesThroughNimAndReceivedTextAndVoiceShow()
    {
        EnterChat(InOrder(2));
        // Counted first so the later assertion proves exactly one message was added.
        int iSent = TalkAPI.SentMessages.Count;

        Click("btnSwitch");
        // An empty field is refused with a prompt.
        Click("btnSend");
        Assert.True(Shows("不能发送空白消息哦~"));
        Type("inputFieldMsg", "你好 呀");
        Click("btnSend");
        NIMTextMessage sent = (NIMTextMessage)TalkAPI.SentMessages.Last();
        Assert.Equal(iSent + 1, TalkAPI.SentMessages.Count);
        Assert.Equal(GlobalTools.GetNIMLoginAct(2), sent.ReceiverID);
        // The ordinary space typed reaches NIM as a no-break space, U+00A0, and the field is
        // emptied after sending.
        Assert.Equal("你好\u00A0呀", sent.TextContent);
        Assert.Equal(string.Empty, TextOf("inputFieldMsg"));

        TalkAPI.Deliver(new NIMTextMessage { SenderID = GlobalTools.GetNIMLoginAct(2), TextContent = "在的" });
        // Only messages from this order's partner, account 2, are listed; the one from account 3
        // is dropped.
        TalkAPI.Deliver(new NIMTextMessage { SenderID = GlobalTools.GetNIMLoginAct(3), TextContent = "别人" });
        string sVoice = NewFile("jd-voice.aac", 6000);
        // A duration of 3000 ms is listed as 3''.
        TalkAPI.Deliver(new NIMAudioMessage { SenderID = GlobalTools.GetNIMLoginAct(2), AudioAttachment = new NIMAudioAttachment { RemoteUrl = "file://" + sVoice, Duration = 3000 } });
        Run(0.1f);
        Assert.Equal(new[] { "你好\u00A0呀", "在的", "3''" }, Messages());

        // Third child, matching the voice's place in Messages.
        GameObject goVoice = Only("transContent").transform.GetChild(2).gameObject;
        StandIn.Click(goVoice.GetComponent<VoiceItemCtl>().btnPlay.gameObject);
        Run(0.5f);
        Assert.NotNull(NIMAudio.AudioAPI.Playing);
        // The played file is the same length as the delivered one.
        Assert.Equal(new FileInfo(sVoice).Length, new FileInfo(NIMAudio.AudioAPI.Playing).Length);
    }

    [Fact]
    public void HoldingSpeakRecordsAndSendsAudio()
    {
        EnterChat(InOrder(2));
        GameObject btnSpeak = Active("btnSpeak");

        StandIn.Fire(btnSpeak, EventTriggerType.PointerDown);
        Run(2f);
        Assert.StartsWith("正在录制  01:", TextOf("imgRecording"));
        StandIn.Fire(btnSpeak, EventTriggerType.PointerUp);
        Run(0.1f);

        Assert.Null(Active("imgRecording"));
        NIMAudioMessage sent = (NIMAudioMessage)TalkAPI.SentMessages.Last();
        Assert.Equal(GlobalTools.GetNIMLoginAct(2), sent.ReceiverID);
        // Holding for 2 s gives a duration between 1900 and 2200 ms, listed as 2''.
        Assert.InRange(sent.AudioAttachment.Duration, 1900, 2200);
        Assert.Equal(new[] { "2''" }, Messages());

        // A recording that fails is neither sent nor shown.
        StandIn.Fire(btnSpeak, EventTriggerType.PointerDown);
        Run(2f);
        // Set before release so the stop that follows ends with this code.
        NIMAudio.AudioAPI.NextStopCode = 500;
        StandIn.Fire(btnSpeak, EventTriggerType.PointerUp);
        Run(0.1f);
        Assert.Null(Active("imgRecording"));
        // Still the first message instance: the failed recording added nothing.
        Assert.Same(sent, TalkAPI.SentMessages.Last());
        Assert.Equal(new[] { "2''" }, Messages());
    }

    [Fact]
    public void TextOnlyOrderOpensTheKeyboardAndRefusesVoice()
    {
        // Order type 1 starts on the keyboard and refuses voice even after switching to the speak
        // button.
        EnterChat(InOrder(1));
        int iSent = TalkAPI.SentMessages.Count;

        Assert.NotNull(Active("inputFieldMsg"));
        Assert.Null(Active("btnSpeak"));
        Click("btnSwitch");
        StandIn.Fire(Active("btnSpeak"), EventTriggerType.PointerDown);
        Run(1f);
        StandIn.Fire(Active("btnSpeak"), EventTriggerType.PointerUp);

        Assert.True(Shows("还是专心的打字叭~"));
        Assert.Null(Active("imgRecording"));
        // Held a full second, yet no recording remains and nothing is sent.
        Assert.Equal(iSent, TalkAPI.SentMessages.Count);
    }

    [Fact]
    public void ThreeDotMenuSwitchesSkinAndOpensTheGiftPanel()
    {
        EnterChat(InOrder(2, false, 2, 5f));

        Click("btnThreeDot");
        // Half a second after opening the menu before its buttons are clicked.
        Run(0.5f);
        // btn2 toggles the skin: the first press applies WhiteSKin to the mask, the finish button
        // and the gift text; the second brings back ColorfulSKin.
        Click("btn2");
        Assert.Equal(CChatMgr.WhiteSKin.cBgMask, Only("imgBgMask").GetComponent<Image>().color);
        Assert.Equal(CChatMgr.WhiteSKin.cFinishChatBtn, Only("Img_FinishOrder").GetComponent<Image>().color);
        Assert.Equal(CChatMgr.WhiteSKin.cPanelRecvGiftX, Only("txtPanelRecvGiftX").GetComponent<Text>().color);
        Run(1f);
        Click("btnThreeDot");
        Run(0.5f);
        Click("btn2");
        Assert.Equal(CChatMgr.ColorfulSKin.cBgMask, Only("imgBgMask").GetComponent<Image>().color);

        Run(1f);
        Click("btnThreeDot");
        Run(0.5f);
        Click("btn1");
        Run(0.1f);
        GameObject goGift = Active("SendGift(Clone)");
        Assert.NotNull(goGift);
        // The range from 4.98 to 5 allows the balance to have dropped slightly from the 5 coin the
        // order started with.
        Assert.InRange(float.Parse(goGift.GetComponent<UISendGift>().txtCurCoin.text), 4.98f, 5f);
    }
}
