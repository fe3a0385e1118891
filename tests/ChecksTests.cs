/*
 * Runs the startup checks in a child process through TestWorld.RunChild, because a failed check
 * ends the process; the tests then judge the exit code and the printed output. StepSequence drives
 * the setup sequence to its version check, first with an empty directory and then with a version
 * file holding 0.0.0. CheckList reads a name list written under the key Strings.Get(662330), looks
 * up a user who is not in it, and then lets the sequence's next step report the shutdown messages.
 */
using System;
using System.IO;
using System.Net;
using App.Ui;
using VRC.Core;
using Xunit;

public class ChecksTests
{
    [Fact]
    public void SetupSequenceEndsTheProcessAtTheVersionCheck()
    {
        // A non-zero exit with "stepping" printed but not "first step done" shows that the process
        // ended inside the first MoveNext.
        var (code, output) = TestWorld.RunChild("ChecksTests.StepSequence", Directory.CreateTempSubdirectory("obsatia").FullName);

        Assert.NotEqual(0, code);
        Assert.Contains("stepping", output);
        Assert.DoesNotContain("first step done", output);
        Assert.DoesNotContain("child ended normally", output);

        // A version that downloads but differs ends the same way.
        string dir = Directory.CreateTempSubdirectory("obsatia").FullName;
        File.WriteAllText(Path.Combine(dir, Strings.Get(662244)), "0.0.0");
        (code, output) = TestWorld.RunChild("ChecksTests.StepSequence", dir);
        Assert.NotEqual(0, code);
        Assert.DoesNotContain("first step done", output);
    }

    /// <summary>
    /// Runs inside the child process; the second line prints only if MoveNext returns.
    /// </summary>
    internal static void StepSequence()
    {
        var sequence = Holder037.Instance();
        Console.WriteLine("stepping");
        sequence.MoveNext();
        Console.WriteLine("first step done");
    }

    [Fact]
    public void NameListIsReadFromItsKeyAndAListedUserEndsInShutDown()
    {
        // In the test process, with no list file set up, isAllowed throws a WebException instead
        // of returning.
        Assert.Throws<WebException>(() => OverlayController.isAllowed());
        string dir = Directory.CreateTempSubdirectory("obsatia").FullName;
        // Only the array under the 662330 key is read: names come back in file order with the
        // duplicate kept, and usr_two under "other" is ignored.
        File.WriteAllText(Path.Combine(dir, Strings.Get(663996)), $"{{\"{Strings.Get(662330)}\": [{{\"name\": \"usr_one\"}}, {{\"name\": \"usr_local\"}}, {{\"name\": \"usr_one\"}}], \"other\": [{{\"name\": \"usr_two\"}}]}}");

        var (code, output) = TestWorld.RunChild("ChecksTests.CheckList", dir);

        Assert.NotEqual(0, code);
        Assert.Contains("names: usr_one,usr_local,usr_one", output);
        Assert.Contains("usr_two listed: False", output);
        // Two pieces after the split means the warning text appears exactly once.
        Assert.Equal(2, output.Split("AUTHORIZATION NECESSARY.").Length);
        Assert.Contains($"[Warning] AUTHORIZATION NECESSARY.{Environment.NewLine}[Error] {Strings.Get(662394)}", output);
        Assert.DoesNotContain("child ended normally", output);
    }

    internal static void CheckList()
    {
        Console.WriteLine("names: " + string.Join(",", OverlayController.FetchNameList()));
        APIUser local = APIUser.CurrentUser;
        // The current user is swapped to usr_two only for the lookup and then restored.
        APIUser.CurrentUser = new APIUser { id = "usr_two" };
        Console.WriteLine("usr_two listed: " + OverlayController.isAllowed());
        APIUser.CurrentUser = local;
        // The sequence's own step after CheckVersion.
        if (StateHolder065.Second())
            EventLogger.Instance10();
    }
}
