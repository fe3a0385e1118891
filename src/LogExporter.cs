/*
 * Collects a text report on every UdonBehaviour in the loaded scene and hands it off once the scan
 * is finished. ExportLogs is an iterator meant to be driven as a coroutine. It settles the output
 * path, starts the line list with the BuildHeader timestamp line, then adds one block per
 * behaviour and pauses after each. The path lives in the static logFilePath, so each run replaces
 * the previous run's value. SanitizeFileName and GetHierarchyPath are standalone string helpers
 * that keep no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRC;
using VRC.Animation;
using VRC.Core;
using VRC.SDKBase;
using VRC.UI;
using VRC.UI.Elements;
using VRC.UI.Elements.Tooltips;
using VRC.UI.Shared;
using Object = UnityEngine.Object;
using System.Runtime.CompilerServices;

namespace App.Ui;

internal class LogExporter
{
    static string logFilePath = null;
    internal static LogExporter instance = null;

    /// <summary>
    /// Applies one replacement per character of the array, each pass working on the previous
    /// result, so every listed character is swapped for the same looked-up string; an empty array
    /// returns the name unchanged.
    /// </summary>
    internal static string SanitizeFileName(object name)
    {
        char[] invalidChars = FileNames.Invoke(FileNames.InvalidChars);
        for (int i = 0; i < invalidChars.Length; i++)
        {
            char invalid = invalidChars[i];
            name = Replace.Invoke(name, CharText.Invoke(ref invalid, CharText.Convert), Holder0562.Invoke(5220, Holder0562.Instance01), Replace.Text);
        }

        // The name comes in as object, and this cast relies on the replace calls having left a
        // string in it.
        return (string)name;
    }

    public LogExporter()
    {
        Holder0712.Invoke(Holder0712.Instance01);
        Holder0712.Invoke(Holder0712.Instance02);
    }

    /// <summary>
    /// Starts from the target's own value and walks up through its parents, putting each parent's
    /// value and a separator in front, until the loop test fails at the root; for C under B under A
    /// the result is A, B and C joined by that separator.
    /// </summary>
    internal static string GetHierarchyPath(object target)
    {
        string path = ValueExtractor.Invoke(target, ValueExtractor.Name);
        UnityEngine.Transform parent = Holder110.Invoke(target, Holder110.Default);
        while (Holder117.Invoke(parent, null, Holder117.Instance))
        {
            path = Concat.Invoke(ValueExtractor.Invoke(parent, ValueExtractor.Name), Holder0562.Invoke(676434, Holder0562.Instance01), path, Concat.OfThree);
            parent = Holder110.Invoke(parent, Holder110.Default);
        }

        return path;
    }

    internal static bool IsInstanceMissing() => instance == null;

    internal static LogExporter GetInstance() => instance;

    private static string BuildHeader()
    {
        // The arguments are the literal length hint (28 characters) and the number of formatted
        // holes (one, the DateTime below); the handler still grows if the literals turn out
        // longer.
        DefaultInterpolatedStringHandler header = new DefaultInterpolatedStringHandler(28, 1);
        Holder071.Invoke(ref header, Holder0562.Invoke(684298, Holder0562.Instance01), Holder071.Instance);
        header.AppendFormatted<System.DateTime>(Clock.Invoke(Clock.Now));
        Holder071.Invoke(ref header, Holder0562.Invoke(684344, Holder0562.Instance01), Holder071.Instance);
        return Formatter.Invoke(ref header, Formatter.ToStringAndClear);
    }

    /// <summary>
    /// Handles one behaviour per MoveNext, so the caller must keep stepping it, for example through
    /// StartCoroutine, until it ends; if it is stopped early, nothing is written.
    /// </summary>
    public static System.Collections.IEnumerator ExportLogs()
    {
        // Fallback world name, kept when the check below yields null.
        string worldName = Holder0562.Invoke(684238, Holder0562.Instance01);
        if (CurrentWorld.Invoke(CurrentWorld.Get) != null)
        {
            worldName = Holder0312.Invoke(CurrentWorld.Invoke(CurrentWorld.Get), Holder0312.WorldName);
            worldName = FileNames.Invoke(worldName, FileNames.Sanitize);
        }

        logFilePath = Holder0032.Invoke(Obsatia.Main.logFolderPath, Concat.Invoke(Holder0562.Invoke(684266, Holder0562.Instance01), worldName, Holder0562.Invoke(684286, Holder0562.Instance01), Concat.OfThree), Holder0032.Combine);

        System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        lines.Add(BuildHeader());

        // The array is taken once, so behaviours created during the scan are not included.
        System.Collections.Generic.IEnumerator<VRC.Udon.UdonBehaviour> behaviours = UnityEngine.Object.FindObjectsOfType<VRC.Udon.UdonBehaviour>().GetEnumerator();
        try
        {
            while (Holder038.Invoke(behaviours, Holder038.Shared))
            {
                VRC.Udon.UdonBehaviour behaviour = behaviours.Current;
                lines.Add(Holder0032.Invoke(Holder0562.Invoke(684362, Holder0562.Instance01), HierarchyPathOf.Invoke(Holder110.Invoke(behaviour, Holder110.Secondary), HierarchyPathOf.Object), Holder0032.Instance02));

                // Struct enumerator stepped with MoveNext; each key is one symbol name of the
                // behaviour.
                Il2CppSystem.Collections.Generic.Dictionary<string, Il2CppSystem.Collections.Generic.List<uint>>.Enumerator symbols = SymbolTableOf.Invoke(behaviour, SymbolTableOf.Udon).GetEnumerator();
                while (symbols.MoveNext())
                {
                    Il2CppSystem.Collections.Generic.KeyValuePair<string, Il2CppSystem.Collections.Generic.List<uint>> entry = symbols.Current;
                    // Keys for which this test against the looked-up string returns true are left
                    // out.
                    if (!TextMatch.Invoke(entry.Key, Holder0562.Invoke(5220, Holder0562.Instance01), TextMatch.StartsWith))
                    {
                        lines.Add(Holder0032.Invoke(Holder0562.Invoke(684398, Holder0562.Instance01), entry.Key, Holder0032.Instance02));
                    }
                }

                // The blank line separates blocks, and the yield then pauses until the next step.
                lines.Add("");
                yield return null;
            }
        }
        finally
        {
            // Runs both on normal completion and when the iterator is disposed before it finishes.
            if (behaviours != null)
            {
                ObjectMethods.Invoke(behaviours, ObjectMethods.Dispose);
            }
        }

        // Adds a closing line; the whole list is then passed with the path in one call, only after
        // the scan.
        lines.Add(Holder0562.Invoke(684424, Holder0562.Instance01));
        Files.Invoke(logFilePath, lines, Files.WriteLines);
        // The message shown includes logFilePath.
        ChatWriter.Invoke(Holder0562.Invoke(684472, Holder0562.Instance01), Holder0032.Invoke(Holder0562.Invoke(684490, Holder0562.Instance01), logFilePath, Holder0032.Instance02), 3f, ChatWriter.Instance01);
    }
}
