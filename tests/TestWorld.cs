// Shared set-up for the tests: a fresh stand-in game with the templates captured, the plug-in's
// log collected, frames run on demand, and child processes for the paths that end the program.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using App.Ui;
using BepInEx.Logging;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestWorld
{
    public static readonly List<string> Log = new();

    /// <summary>A new interface and world, the menu captured, the plug-in's folders in a new temporary folder.</summary>
    public static StandInGame Fresh(bool world = true)
    {
        Engine.Reset();
        StandInGame game = StandInGame.BuildInterface();
        if (world)
            game.BuildWorld();
        MenuBinder.Capture();
        Log.Clear();
        Obsatia.Main.Log = new ManualLogSource("Tests");
        Obsatia.Main.Log.LogEvent += (_, e) => Log.Add(e.Data.ToString());
        Obsatia.Main.folderPath = Directory.CreateTempSubdirectory("obsatia").FullName;
        Obsatia.Main.logFolderPath = Directory.CreateDirectory(Path.Combine(Obsatia.Main.folderPath, "Logs")).FullName;
        return game;
    }

    private static bool patched;

    /// <summary>Applies the plug-in's two Harmony patches once for the whole test run.</summary>
    public static void Patch()
    {
        if (patched)
            return;
        var harmony = new HarmonyLib.Harmony("tests");
        LoadingScreenPatch.Initialize(harmony);
        Obsatia.SDK.Patching.SceneManagerPatch.Apply(harmony);
        patched = true;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    /// <summary>Runs a static method of this assembly ("Type.Method") in a new process, in the folder given.</summary>
    public static (int ExitCode, string Output) RunChild(string entry, string workingDirectory)
    {
        var start = new ProcessStartInfo("dotnet", $"exec \"{Assembly.GetExecutingAssembly().Location}\" {entry}")
        {
            WorkingDirectory = workingDirectory,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        using Process process = Process.Start(start);
        string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output);
    }

    /// <summary>The entry of a child process: a fresh game with the log printed, then the named method.</summary>
    public static void Main(string[] args)
    {
        string[] parts = args[0].Split('.');
        Fresh();
        Obsatia.Main.Log.LogEvent += (_, e) => Console.WriteLine(e.Data);
        Type.GetType(parts[0]).GetMethod(parts[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        Console.WriteLine("child ended normally");
    }
}
