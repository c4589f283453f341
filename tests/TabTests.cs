using System.Linq;
using KBEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

// J11 tabs, J12 sprite list, J20 messages, J21 Jin feed and footsteps.
public class TabTests : AppTest
{
    readonly ITestOutputHelper output;

    public TabTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    [Fact]
    public void Probe()
    {
        LogInWith(Card());
        output.WriteLine(string.Join("\n", Host.Show()));
        output.WriteLine("CALLS " + string.Join(",", server.calls.Select(c => c.Key)));
        foreach (var e in StandIn.Errors) output.WriteLine("ERR " + e);
    }
}
