/*
 * The plug-in class that the loader creates. Load applies the two Harmony patches, puts the
 * plug-in's components on the loader's object that survives scene loads (their Start begins the
 * setup sequence), hands the game's player-joined and avatar-loaded events on, and starts two
 * routines: one that lets MenuBinder capture the quick menu once it exists, and one that refreshes
 * the nameplate lines every frame.
 */
using System.Collections;
using System.IO;
using App.Ui;
using BepInEx;
using BepInEx.Logging;
using BepInEx.Unity.IL2CPP;
using HarmonyLib;
using Obsatia.SDK.Patching;
using UnityEngine;

namespace Obsatia
{
    [BepInPlugin("com.obsatia.plugin", "Obsatia", "1.0.0")]
    public class Main : BasePlugin
    {
        public static new ManualLogSource Log;

        /// <summary>The folder that holds the plug-in.</summary>
        public static string folderPath;

        /// <summary>Where exported reports go; made when missing.</summary>
        public static string logFolderPath;

        private static MonoBehaviour host;

        public override void Load()
        {
            Log = base.Log;
            folderPath = Path.GetDirectoryName(typeof(Main).Assembly.Location);
            logFolderPath = Directory.CreateDirectory(Path.Combine(folderPath, "Logs")).FullName;

            var harmony = new Harmony("com.obsatia.plugin");
            LoadingScreenPatch.Initialize(harmony);
            SceneManagerPatch.Apply(harmony);

            host = AddComponent<OverlayController>();
            AddComponent<SceneBuilder>();
            AddComponent<VrIkArmController>();
            AddComponent<DebugGui>();

            PlayerManager.OnPlayerJoined += PlayerExtensions.Nameplate.OnPlayerJoin;
            VRCAvatarManager.OnAvatarLoaded += ComponentStripper.ProcessAvatar;

            StartRoutine(CaptureMenu());
            StartRoutine(RefreshNameplates());
        }

        /// <summary>Runs the routine on the plug-in's persistent object, without waiting for it.</summary>
        internal static void StartRoutine(IEnumerator routine) => host.StartCoroutine(routine);

        private static IEnumerator CaptureMenu()
        {
            while (!MenuBinder.Capture())
                yield return null;
        }

        private static IEnumerator RefreshNameplates()
        {
            while (true)
            {
                PlayerExtensions.Nameplate.PruneInstances();
                yield return null;
            }
        }
    }
}
