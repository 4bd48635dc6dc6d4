/*
 * Drives the module through its input registries and checks the exact order of output writes for
 * each case. The constructor initializes the module and subscribes to every output, so each write
 * lands in one queue tagged with its kind letter, join and value. Tests set inputs by join with
 * the Set helpers, then read the queue with Changes, which can wait for writes that come later
 * from waits or pulses.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Crestron.SimplSharp;
using UserModule_WMF51_S_;
using Xunit;

/// <summary>Hosts the module as the processor does: inputs set and outputs read by join number.
/// Every output change is recorded in order as "S0=text", "A3=42" or "D0=1".</summary>
public class ModuleTests
{
    const uint FromDevice = 0, FromDeviceBuf = 1, Vol = 2, OutputWindow = 3, WindowInput = 4, AudioSource = 5, StandbyDelay = 6;

    readonly UserModuleClass_WMF51_S_ module = new UserModuleClass_WMF51_S_("WMF51", "1", CrestronStringEncoding.eEncodingASCII);
    /// <summary>
    /// A concurrent queue, because writes from waits and pulses arrive on the scheduler's
    /// background thread while the test thread reads.
    /// </summary>
    readonly ConcurrentQueue<string> changes = new ConcurrentQueue<string>();

    public ModuleTests()
    {
        // Runs before the subscriptions, which enumerate the registries as they stand at this
        // point.
        module.LogosSplusInitialize();
        foreach (var (join, output) in module.m_StringOutputList)
            output.Changed += value => changes.Enqueue($"S{join}={value}");
        foreach (var (join, output) in module.m_AnalogOutputList)
            output.Changed += value => changes.Enqueue($"A{join}={value}");
        foreach (var (join, output) in module.m_DigitalOutputList)
            output.Changed += value => changes.Enqueue($"D{join}={value}");
    }

    void Set(uint join, ushort value) => module.m_AnalogInputList[join].SetValue(value);
    void Set(uint join, string text) => module.m_StringInputList[join].SetValue(text);

    /// <summary>The changes recorded once at least count of them have come, or after two seconds.</summary>
    List<string> Changes(int count = 0)
    {
        // Polls every 5 ms. Changes(2) returns as soon as two entries exist, or whatever is there
        // after 2000 ms, so a shortfall fails the equality instead of hanging. Changes() with no
        // count is an immediate snapshot.
        var clock = Stopwatch.StartNew();
        while (changes.Count < count && clock.ElapsedMilliseconds < 2000)
            Thread.Sleep(5);
        return changes.ToList();
    }

    [Fact]
    public void VolumeSendsOnlyValuesUpTo100()
    {
        Set(Vol, 35);
        // A value of 101 writes nothing, so only the first set shows.
        Set(Vol, 101);
        Assert.Equal(new[] { "S0=VOL 35\r" }, Changes());
    }

    [Fact]
    public void RoutingGoesOutWhenTheWindowChangesWithBothInRange()
    {
        Set(WindowInput, 3);
        Assert.Empty(Changes());
        // With input 3 held, this window change is the only set here that sends. After input 5,
        // the change to window 1 sends nothing.
        Set(OutputWindow, 2);
        Set(WindowInput, 5);
        Set(OutputWindow, 1);
        Assert.Equal(new[] { "S0=OUT 00 W 2 FR 3\r" }, Changes());
    }

    [Theory]
    [InlineData(3, "AUDIO MODE 02\r", "AUDIO FR 3\r")]
    [InlineData(6, "AUDIO MODE 03\r", "AUDIO FR 2\r")]
    public void AudioSourceSendsTheModeThenTheSourceAfterAWait(ushort source, string mode, string from)
    {
        Set(AudioSource, 9);
        var clock = Stopwatch.StartNew();
        Set(AudioSource, source);
        // The immediate snapshot holds only the mode. The source follows through the scheduler, no
        // sooner than the 90 ms lower bound below.
        Assert.Equal(new[] { "S0=" + mode }, Changes());
        Assert.Equal(new[] { "S0=" + mode, "S0=" + from }, Changes(2));
        Assert.InRange(clock.ElapsedMilliseconds, 90, 2000);
    }

    [Theory]
    [InlineData(15, "STBYON\r", "STBDLY 15\r")]
    [InlineData(0, "STBYOFF\r", "STBDLY 0\r")]
    public void StandbyDelaySwitchesStandbyThenSendsTheDelay(ushort delay, string standby, string then)
    {
        Set(StandbyDelay, 31);
        Set(StandbyDelay, delay);
        // Changes(2) returns every recorded write, so this expectation also shows that setting 31
        // wrote nothing.
        Assert.Equal(new[] { "S0=" + standby, "S0=" + then }, Changes(2));
    }

    [Theory]
    [InlineData("[SUCCESS]Set volume level to 42\r\n", "A3=42")]
    [InlineData("[SUCCESS]Set STBDLY To 10\r\n", "A7=10")]
    [InlineData("[SUCCESS]Set STBYOFF\r\n", "A7=0")]
    [InlineData("[SUCCESS]No Signal Standby To OFF\r\n", "A7=0")]
    [InlineData("[SUCCESS]Set output audio to Analogue and HDMI\r\n", "A5=1")]
    [InlineData("[SUCCESS]Set output audio to Analogue only\r\n", "A5=2")]
    [InlineData("[SUCCESS]Set output audio to HDMI only\r\n", "A5=3")]
    [InlineData("[SUCCESS]Set Output 01 from Input 03\r\n", "A4=3")]
    [InlineData("[SUCCESS]Set Output 00 Multiview Window 2 From Input 4\r\n", "A9=4")]
    [InlineData("[SUCCESS]Set output audio from input 3\r\n", "A6=3")]
    [InlineData("[SUCCESS]Set output audio from Window 2\r\n", "A6=6")]
    [InlineData("[SUCCESS]Set system power ON\r\n", "D0=1", "D0=0")]
    [InlineData("[SUCCESS]Set system power OFF\r\n", "D1=1", "D1=0")]
    [InlineData("[FAILED]Set volume level to 42\r\n")]
    public void AcknowledgedRepliesSetTheirFeedback(string reply, params string[] expected)
    {
        Set(FromDevice, reply);
        // For the failed reply, expected is empty, so the snapshot is taken at once and must show
        // no writes. For power replies, the falling 0 of the pulse arrives later from the
        // scheduler.
        Assert.Equal(expected, Changes(expected.Length));
    }

    [Fact]
    public void BufferedStatusSetsEveryFeedbackItHolds()
    {
        Set(FromDeviceBuf, "Power\r\nON\r\n=== MV-01 Control Info ===\r\n=== Output Info ===\r\nFW Version:V1.05\r\n"
            + "=== Status Info ===\r\nInput 1 AudVol 42\r\n");
        // D0=0 comes last because the pulse's drop to 0 runs on the scheduler after every
        // synchronous write.
        Assert.Equal(new[] { "D0=1", "S2=MV-01", "S1=V1.05", "A3=42", "D0=0" }, Changes(5));
    }

    [Fact]
    public void HelpersAnswerOneOrZero()
    {
        Assert.Equal(1, module.IsNull(null));
        Assert.Equal(0, module.IsNull(module));
        var signalled = new UserModuleClass_WMF51_S_.__CEvent__();
        Assert.Equal(1, signalled.Set());
        Assert.Equal(1, signalled.Wait(100));
        // This event is never set, so the 10 ms wait times out and reports 0.
        Assert.Equal(0, new UserModuleClass_WMF51_S_.__CEvent__().Wait(10));
        var mutex = new UserModuleClass_WMF51_S_.__CMutex__();
        Assert.Equal(1, mutex.WaitForMutex());
        mutex.ReleaseMutex();
    }
}
