/*
 * Checks that scene loads and unloads are logged before the scene change takes effect. Each log
 * entry records whether the object held in resident still existed at the moment the message was
 * written.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneLoggingTests
{
    [Fact]
    public void LoadAndUnloadLogTheSceneBeforeTheirBodiesRun()
    {
        TestWorld.Fresh();
        TestWorld.Patch();
        GameObject resident = GameObject.Find("Udon");
        var seen = new List<string>();
        // Appending resident's liveness shows whether logging ran before the old scene's objects
        // were destroyed.
        Obsatia.Main.Log.LogEvent += (_, e) => seen.Add(e.Data + " " + (resident != null));

        SceneManager.LoadScene("Level", LoadSceneMode.Single);
        Assert.True(resident == null);
        resident = new GameObject("InLevel");
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
        Assert.True(resident == null);
        SceneManager.LoadScene("Init", LoadSceneMode.Additive);

        // Level reports build index -1 and Init reports 0; the last entry is False because the
        // unload already destroyed resident.
        Assert.Equal(new[] { "[Info] Scene Loaded Level | -1 True", "[Info] Scene UNLoaded Level | -1 True", "[Info] Scene Loaded Init | 0 False" }, seen);
    }
}
