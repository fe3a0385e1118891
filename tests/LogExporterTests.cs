/*
 * Runs the LogExporter.ExportLogs coroutine by hand and checks the file it writes into
 * Obsatia.Main.logFolderPath and the message it logs. Run counts how many times MoveNext returns
 * true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Ui;
using Xunit;

public class LogExporterTests
{
    private static string S(int id) => StandInGame.S(id);

    private static int Run(IEnumerator routine)
    {
        int steps = 0;
        while (routine.MoveNext())
            steps++;
        return steps;
    }

    [Fact]
    public void ExportWritesOneBlockPerBehaviourAndPostsThePath()
    {
        TestWorld.Fresh();

        // The routine yields three times for the fresh world, whose behaviours are Door, Mirror
        // and Pickup.
        Assert.Equal(3, Run(LogExporter.ExportLogs()));

        string path = Path.Combine(Obsatia.Main.logFolderPath, S(684266) + "Stand-in World" + S(684286));
        string[] lines = File.ReadAllLines(path);
        // The first line must parse as a date once its S(684298) prefix and S(684344) suffix are
        // cut off.
        Assert.True(DateTime.TryParse(lines[0][S(684298).Length..^S(684344).Length], out _));
        var expected = new List<string>();
        foreach (string name in new[] { "Door", "Mirror", "Pickup" })
            expected.AddRange(new[] { S(684362) + "Udon" + S(676434) + name, S(684398) + "_start" + name, S(684398) + "_interact" + name, "" });
        expected.Add(S(684424));
        Assert.Equal(expected, lines.Skip(1));
        Assert.Contains(TestWorld.Log, l => l.Contains(S(684472)) && l.Contains(S(684490) + path));
    }

    [Fact]
    public void StoppedEarlyWritesNothingAndFileNamesAreSanitisedOrFallBack()
    {
        TestWorld.Fresh();
        IEnumerator routine = LogExporter.ExportLogs();
        // Stopping after one step writes no file and logs nothing, so the file is written only at
        // the end.
        routine.MoveNext();
        ((IDisposable)routine).Dispose();
        Assert.Empty(Directory.GetFiles(Obsatia.Main.logFolderPath));
        Assert.Empty(TestWorld.Log);

        // The slash and the null character are each replaced by S(5220), and a null world falls
        // back to the name S(684238).
        RoomManager.field_Internal_Static_ApiWorld_0.name = "a/b\0c";
        Run(LogExporter.ExportLogs());
        RoomManager.field_Internal_Static_ApiWorld_0 = null;
        Run(LogExporter.ExportLogs());

        string[] names = { S(684266) + "a" + S(5220) + "b" + S(5220) + "c" + S(684286), S(684266) + S(684238) + S(684286) };
        // Both sides are sorted because GetFiles returns files in no set order.
        Assert.Equal(names.Order(), Directory.GetFiles(Obsatia.Main.logFolderPath).Select(Path.GetFileName).Order());
    }
}
