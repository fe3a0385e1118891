// The loader's part: builds the stand-in game, loads the plug-in the way the BepInEx IL2CPP
// loader does (finds the plug-in class in its assembly, creates it, calls Load), makes the game
// do a few things, then runs the engine's frames while printing the plug-in's log.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Unity.IL2CPP;
using StandIn;
using UnityEngine.SceneManagement;
using VRC.Core;

public static class Program
{
    public static void Main()
    {
        StandInGame game = StandInGame.BuildInterface();

        Assembly assembly = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "Obsatia.dll"));
        Type pluginType = assembly.GetTypes().First(t => typeof(BasePlugin).IsAssignableFrom(t) && t.GetCustomAttribute<BepInPlugin>() != null);
        var plugin = (BasePlugin)Activator.CreateInstance(pluginType);
        plugin.Log.LogEvent += (_, e) => Console.WriteLine(e);
        Console.WriteLine($"[loader] loading {pluginType.GetCustomAttribute<BepInPlugin>().Name}");
        plugin.Load();

        SceneManager.LoadScene("Stand-in World", LoadSceneMode.Single);
        game.BuildWorld();

        game.LoadingPage.Method_Public_Void_Boolean_Boolean_PDM_0(true, false);
        Console.WriteLine($"[game] loading page shown; Element01 active: {game.LoadingPage.transform.Find("Element01").gameObject.activeSelf}, particle rate: {game.LoadingPage.transform.Find("LoadIcon/particleSystem").GetComponent<UnityEngine.ParticleSystem>().emission.rateOverTime.constantMax}");

        foreach (VRC.Player player in game.RemotePlayers)
            game.Players.AddPlayer(player);
        UnityEngine.Transform contents = game.RemotePlayers[0].GetComponentInChildren<PlayerNameplate>().transform.Find(StandInGame.S(676580));
        Console.WriteLine($"[game] players joined; nameplate lines under the first: {contents.childCount - 3}");

        VRC.Player remote = game.RemotePlayers[0];
        remote.prop_VRCPlayer_0.prop_VRCAvatarManager_0.LoadAvatar(StandInGame.Avatar("Avatar", 25, 250000), new ApiAvatar { name = "Stand-in Avatar" });

        Console.WriteLine("[loader] running frames");
        while (true)
            Engine.Frame();
    }
}
