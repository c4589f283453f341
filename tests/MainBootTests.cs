using System.Linq;
using KBEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

// J8 main boot, J9 connection lost, J10 kicked.
public class MainBootTests : AppTest
{
    readonly ITestOutputHelper output;

    public MainBootTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    [Fact]
    public void Explore()
    {
        LogInWith(Card());
        Run(3f);
        foreach (string s in Host.Show()) output.WriteLine(s);
        foreach (var c in server.calls) output.WriteLine("CALL " + c.Key);
        foreach (var e in StandIn.Errors) output.WriteLine("ERR " + e);
        output.WriteLine("NIM " + NIM.ClientAPI.Account);
    }
}
