using System.Linq;
using Xunit;

public class WSuspendTests
{
    // The arguments of each Application.SetSuspendState call that the program makes.
    static string[] SuspendStateCalls(string Switch)
    {
        string Trace = ChildProcess.Run("-O=-inline --trace=M:System.Windows.Forms.Application:SetSuspendState WSuspend.exe " + Switch);
        return Trace.Split('\n').Where(Line => Line.Contains("ENTER:")).Select(Line => Line.Substring(Line.LastIndexOf('(')).Trim()).ToArray();
    }

    [Theory]
    [InlineData("/SUSPEND", "(0, 0, 0)")]
    [InlineData("/HIBERNATE", "(1, 0, 0)")]
    public void SwitchAsksForItsStateOnceAndExits(string Switch, string Arguments)
    {
        Assert.Equal(new[] { Arguments }, SuspendStateCalls(Switch));
    }

    [Fact]
    public void OtherSwitchAsksNothing()
    {
        Assert.Empty(SuspendStateCalls("/suspend"));
    }

    [Fact]
    public void NoSwitchKeepsTheWindowOpen()
    {
        using (var Program = ChildProcess.Start("WSuspend.exe"))
        {
            Assert.False(Program.WaitForExit(5000));
            Program.Kill();
        }
    }
}
