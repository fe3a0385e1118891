/*
 * Runs the plug-in's start-up in separate processes, since these paths load scenes and can end the
 * program. One test runs LoadAndJoin in a child of this test assembly and checks the log it
 * prints. The other runs the Example program and checks its output, expecting a non-zero exit
 * where the run stops.
 */
using System;
using System.Diagnostics;
using System.Linq;
using App.Ui;
using BepInEx.Unity.IL2CPP;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadPatchesTheSceneLoadKeepsTheComponentsAndDecoratesAJoinedPlayer()
    {
        // RunChild starts TestWorld.Main in a new process. That process builds a fresh game,
        // echoes the plug-in log to the console and then calls LoadAndJoin. The returned output is
        // standard output followed by standard error.
        var (code, output) = TestWorld.RunChild("StartTests.LoadAndJoin", AppContext.BaseDirectory);

        Assert.Equal(0, code);
        Assert.Contains("Scene Loaded Loaded World | -1", output);
        // Expects exactly these four behaviours under the host, in this order. The host must
        // survive the single-mode scene load, and the earlier world's player manager object must
        // not.
        Assert.Contains("components: OverlayController,SceneBuilder,VrIkArmController,DebugGui; kept: True; old world kept: False", output);
        Assert.Contains("nameplate container: True", output);
    }

    /// <summary>The loader's part: create the plug-in class, Load() it, load a scene, let a player join; no frames.</summary>
    internal static void LoadAndJoin()
    {
        // Captured before the scene load, so the test can later report whether the load destroyed
        // it.
        GameObject oldWorld = PlayerManager.prop_PlayerManager_0.gameObject;
        // Created through Activator from the plug-in type. Its log is echoed to standard output
        // before Load, so every start-up message reaches the parent's output.
        var plugin = (BasePlugin)Activator.CreateInstance(typeof(Obsatia.Main));
        plugin.Log.LogEvent += (_, e) => Console.WriteLine(e.Data);
        plugin.Load();

        SceneManager.LoadScene("Loaded World", LoadSceneMode.Single);
        var game = new StandInGame();
        game.BuildWorld();
        game.Players.AddPlayer(game.RemotePlayers[0]);

        // Single() makes the child fail if Load left no OverlayController or more than one.
        GameObject host = UnityEngine.Object.FindObjectsOfType<OverlayController>().Single().gameObject;
        string names = string.Join(",", host.GetComponentsInChildren<MonoBehaviour>().Select(c => c.GetType().Name));
        // Casting a Unity object to bool gives false once it has been destroyed, so these two
        // values report survival.
        Console.WriteLine($"components: {names}; kept: {(bool)host}; old world kept: {(bool)oldWorld}");
        Transform contents = game.RemotePlayers[0].GetComponentInChildren<PlayerNameplate>().transform.Find(StandInGame.S(676580));
        // Checks the nameplate's container for a child whose name starts with the given prefix,
        // which shows the join decorated the player.
        Console.WriteLine($"nameplate container: {Enumerable.Cast<Transform>(contents).Any(c => c.name.StartsWith(StandInGame.S(676600)))}");
    }

    [Fact]
    public void ExampleRunsTheLoadersPartAndEndsAtTheVersionCheck()
    {
        // Runs Example.dll from the test output folder and waits up to 60 seconds. It kills the
        // process on timeout so the read below can finish.
        var start = new ProcessStartInfo("dotnet", "exec Example.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true };
        using Process process = Process.Start(start);
        bool ended = process.WaitForExit(60000);
        if (!ended)
            process.Kill();
        string output = process.StandardOutput.ReadToEnd();

        Assert.True(ended);

        // A non-zero exit is expected, because the run ends at the version check instead of
        // completing.
        Assert.NotEqual(0, process.ExitCode);
        Assert.Contains("PATCHED SceneManager", output);
        Assert.Contains("Loading screen patch applied.", output);
        Assert.Contains("Scene Loaded Stand-in World | -1", output);
        Assert.Contains("[game] loading page shown; Element01 active: False", output);
        Assert.Contains("nameplate lines under the first: 1", output);
        Assert.Contains($"[Warning] {StandInGame.S(13768)}Stand-in Avatar", output);
        // The frame-loop message must be the last output, so nothing is printed after frames
        // begin.
        Assert.EndsWith("[loader] running frames", output.TrimEnd());
    }
}
