/*
 * Tests Log by reading back the ZPDebug.txt file it writes beside the program, and the console
 * output it prints. The first test checks level filtering and entry layout. The second checks
 * exceptions that reach Log through the engine's log callback. The third checks what Log.Assert
 * sends to the Trace listeners.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using LanbeRa;
using Xunit;

// Log and the engine's log callback are static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LogTests
{
    private static readonly string FilePath = UnityEngine.Application.persistentDataPath + "/ZPDebug.txt";

    static LogTests()
    {
        // Left by an earlier run: the first write of this run must clear it.
        File.WriteAllText(FilePath, "stale entry\r\n");
    }

    /// <summary>
    /// Throwing before returning gives the exception a stack trace, which an exception that is only
    /// constructed lacks; the second test looks for this method in that trace.
    /// </summary>
    private static Exception Thrown(string message)
    {
        try
        {
            throw new InvalidOperationException(message);
        }
        catch (Exception e)
        {
            return e;
        }
    }

    [Fact]
    public void WritesWhatIsAtOrAboveTheLevelToConsoleAndFile()
    {
        // Console output is redirected so the printed text can be checked, and restored in finally
        // even if a step throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Log.SetLogType(Log.LogType.Warning);
            Log.Info("info dropped");
            Log.Warning("warning {0}", "kept");
            Log.Error("error kept");
            Log.Exception(Thrown("exception kept"));
            // An empty message with arguments is expected to add nothing, so the file length must
            // not change.
            long length = new FileInfo(FilePath).Length;
            Log.Error("", "ignored");
            Assert.Equal(length, new FileInfo(FilePath).Length);
            Log.SetLogType(Log.LogType.None);
            Log.Error("error dropped");
            Log.Exception(Thrown("exception dropped"));
        }
        finally
        {
            Console.SetOut(console);
        }

        string text = File.ReadAllText(FilePath);
        Assert.DoesNotContain("stale entry", text);
        // Each entry is the message, two spaces, a yyyy-MM-dd HH:mm:ss stamp, a line break and
        // then a blank line.
        Assert.Matches(@"Warning: warning kept  \d{4}-\d\d-\d\d \d\d:\d\d:\d\d\r\n\r?\n", text);
        Assert.Contains("Error: error kept  ", text);
        Assert.Contains("Exception: System.InvalidOperationException: exception kept", text);
        Assert.DoesNotContain("dropped", text);
        Assert.Contains("warning kept", output.ToString());
        Assert.DoesNotContain("dropped", output.ToString());
    }

    [Fact]
    public void WritesOnlyTheFirstReportedExceptionWithItsStackTrace()
    {
        Log.SetLogType(Log.LogType.Info);
        UnityEngine.Debug.LogException(Thrown("first reported"));
        UnityEngine.Debug.LogException(Thrown("second reported"));

        // Whichever test reports first, exactly one exception and its stack trace are caught.
        string text = File.ReadAllText(FilePath);
        Assert.Equal(2, Regex.Matches(text, "None: ").Count);
        // The condition line ends in the stamp, and the stack trace follows as its own None entry,
        // starting with the frame in Thrown.
        Assert.Matches(@"None: InvalidOperationException: \w+ \w+  [^\n]*\n\r?\nNone:\s+at LogTests\.Thrown", text);
        Assert.DoesNotContain("second reported", text);
    }

    /// <summary>
    /// Write and WriteLine are abstract on TraceListener, so they are overridden to do nothing;
    /// only Fail is recorded, as message|detail.
    /// </summary>
    private class FailListener : TraceListener
    {
        public List<string> Failures = new List<string>();

        public override void Fail(string message, string detailMessage)
        {
            Failures.Add(message + "|" + detailMessage);
        }

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
        }
    }

    [Fact]
    public void AssertReportsOnlyAFalseCondition()
    {
        FailListener listener = new FailListener();
        // The current listeners are saved and removed so a failure reaches only this listener,
        // then put back in finally.
        TraceListener[] listeners = new TraceListener[Trace.Listeners.Count];
        Trace.Listeners.CopyTo(listeners, 0);
        Trace.Listeners.Clear();
        Trace.Listeners.Add(listener);
        try
        {
            Log.Assert(true, "holds");
            Log.Assert(false, "broken", "details");
            Log.Assert(false, "no details");
        }
        finally
        {
            Trace.Listeners.Clear();
            Trace.Listeners.AddRange(listeners);
        }

        // String concatenation turns a null detail into nothing, so no details| holds whether the
        // detail passed on is null or empty.
        Assert.Equal(new[] { "broken|details", "no details|" }, listener.Failures);
    }
}
