using System.Linq;
using KBEngine;
using Xunit;

// The KBEngine layer carries calls both ways as bytes, by EntityDef's types.
public class KBEngineLayerTests : AppTest
{
    public class Listener
    {
        public NAME_CARD card;
        public uint iTime;

        public void OnReqNameCard(NAME_CARD nameCard, uint iServerTime)
        {
            card = nameCard;
            iTime = iServerTime;
        }
    }

    [Fact]
    public void BaseCallReachesServerDecoded()
    {
        LogIn();
        server.calls.Clear();

        Event.fireIn("ReqNameCard", "13900139000", "secret99");

        Assert.Equal(new object[] { "13900139000", "secret99" }, LastCall("ReqNameCard"));
    }

    [Fact]
    public void ReplyArrivesThroughRemoteMethodCall()
    {
        LogIn();
        Listener listener = new Listener();
        Event.registerOut("OnReqNameCard", listener, "OnReqNameCard");
        NAME_CARD card = Card("20002", "阿灵");
        card.coin = 12.5f;
        card.orderData.dbIDServer = 77;
        card.orderData.argv = "聊天&海边";
        card.orderData.price = 3.5f;

        server.CallClient("OnReqNameCard", card, 1234567u);
        Event.deregisterOut(listener);

        Assert.NotSame(card, listener.card);
        Assert.Equal("20002", listener.card.userID);
        Assert.Equal("阿灵", listener.card.nickname);
        Assert.Equal(12.5f, listener.card.coin);
        Assert.Equal(77ul, listener.card.orderData.dbIDServer);
        Assert.Equal("聊天&海边", listener.card.orderData.argv);
        Assert.Equal(3.5f, listener.card.orderData.price);
        Assert.Equal(1234567u, listener.iTime);
    }
}
