/*
 * Hooks SceneManager's LoadScene (by name) and UnloadSceneAsync (by scene) through Harmony so each
 * call first runs a static method that logs the scene's name and build index; Apply installs both
 * hooks and must be called with a Harmony instance before any logging happens.
 */
using System.Reflection;
using HarmonyLib;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Obsatia.SDK.Patching
{
    public abstract class SceneManagerPatch
    {
        public static void Apply(HarmonyLib.Harmony harmony)
        {
            // OnSceneLoaded is passed in the prefix slot, so it runs before LoadScene's body and
            // Harmony fills its parameters from the original's arguments by name.
            harmony.Patch(typeof(SceneManager).GetMethod("LoadScene", new[] { typeof(string), typeof(LoadSceneMode) }), new HarmonyLib.HarmonyMethod(typeof(SceneManagerPatch), nameof(OnSceneLoaded), null));
            harmony.Patch(typeof(SceneManager).GetMethod("UnloadSceneAsync", new[] { typeof(Scene) }), new HarmonyLib.HarmonyMethod(typeof(SceneManagerPatch), nameof(OnSceneUnLoaded), null));
            Logger.Log("PATCHING SceneManager", LType.Info);
            Logger.Log("PATCHED SceneManager", LType.Info);
        }

        private static void OnSceneLoaded(string sceneName, LoadSceneMode mode)
        {
            Logger.Log($"Scene Loaded {sceneName} | {SceneUtility.GetBuildIndexByScenePath(sceneName)}", LType.Info);
        }

        /// <summary>
        /// Prefix for UnloadSceneAsync, filled the same way as OnSceneLoaded.
        /// </summary>
        private static void OnSceneUnLoaded(Scene scene)
        {
            Logger.Log($"Scene UNLoaded {scene.name} | {scene.buildIndex}", LType.Info);
        }
    }
}
