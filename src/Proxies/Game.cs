/*
 * Proxies for the game's players and world, the setup routines and steps, the avatar limiter's
 * helpers, the start of coroutines, and the hooks at the start of constructors.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using VRC;
using VRC.Core;

namespace App.Ui
{
    internal class Holder037 : Proxy
    {
        public static Func<IEnumerator> Instance = OverlayController.RunSetupSequence;
        public static Func<IEnumerator> Primary = OverlayController.LogStatusRoutine;
        public static Func<IEnumerator> Secondary = OverlayController.CleanupRoutine;
        public static Func<IEnumerator> Tertiary = MusicFader.LoadClip;
        public static Func<IEnumerator> Alpha = OverlayController.FadeGraphicsRoutine;
        public static Func<IEnumerator> Beta = OverlayController.AvatarRoutine;
        public static Func<IEnumerator> Gamma = OverlayController.LabelColorRoutine;
        public static Func<IEnumerator> Delta = OverlayController.HidePanelsRoutine;
    }

    internal class Holder0732 : Proxy
    {
        public static Action<IEnumerator> Instance01 = Obsatia.Main.StartRoutine;
    }

    internal class EventLogger : Proxy
    {
        public static Action BeforeSetup = OverlayController.CheckVersion;
        public static Action CycleState = SceneBuilder.CycleState;
        public static Action Instance08 = OverlayController.MenuLogoPatch;
        public static Action Instance10 = OverlayController.ShutDown;
        public static Action Instance11 = OverlayMenu.BuildMenu;
        public static Action Instance12 = JobRunner.RegisterToggles;
        public static Action Instance13 = SceneBuilder.BuildScene;
        public static Action AfterSetup = OverlayController.ResetLabel;
    }

    internal class Holder103 : Proxy
    {
        public static Action<UnityEngine.UI.Image> Instance = OverlayController.ApplyIcon;
    }

    internal class Tracer : Proxy
    {
        public static Action ClearAll = PlayerHighlighter.ClearAll;
        public static Action HighlightAll = PlayerHighlighter.HighlightAll;
    }

    internal class StateHolder079 : Proxy
    {
        public static Action<object> First = ComponentStripper.WalkTransforms;
        public static Action<object> Second = ComponentStripper.RemoveHeavyRenderers;
        public static Action<object> Third = ComponentStripper.Kill;
    }

    internal class MaterialCheck : Proxy
    {
        public static Func<object, bool> UsesProtectedMaterial = ComponentStripper.UsesProtectedMaterial;
    }

    internal class TriangleCount : Proxy
    {
        public static Func<object, int> OfAvatar = ComponentStripper.CountTriangles;
    }

    internal class ClipSwap : Proxy
    {
        public static Action<object, object> Apply = MusicFader.ApplyClip;
    }

    internal class StateHolder020 : Proxy
    {
        public static Func<APIUser> Current = () => APIUser.CurrentUser;
    }

    internal class ApiUserOf : Proxy
    {
        public static Func<object, APIUser> Player = p => ((Player)p).prop_APIUser_0;
    }

    internal class ComponentTarget : Proxy
    {
        public static Func<object, object> PlayerApi = p => ((Player)p).prop_VRCPlayerApi_0;
        public static Func<object, object> Shared = p => ((Player)p).prop_APIUser_0;
    }

    internal class GameObjectRef : Proxy
    {
        public static Func<Player> Shared = () => Player.prop_Player_0;
    }

    internal class VrcPlayerOf : Proxy
    {
        public static Func<object, VRCPlayer> Player = p => ((Player)p).prop_VRCPlayer_0;
    }

    internal class NameplateOf : Proxy
    {
        public static Func<object, PlayerNameplate> VrcPlayer = v => ((VRCPlayer)v).field_Public_PlayerNameplate_0;
    }

    internal class PlayerOf : Proxy
    {
        public static Func<object, Player> VrcPlayer = v => ((VRCPlayer)v).prop_Player_0;
    }

    internal class DisplayNameOf : Proxy
    {
        public static Func<object, string> VrcPlayer = p => ((VRCPlayer)p).prop_Player_0?.prop_APIUser_0?.displayName;
    }

    internal class AvatarManagerOf : Proxy
    {
        public static Func<object, object> VrcPlayer = p => ((VRCPlayer)p).prop_VRCAvatarManager_0;
    }

    internal class RankColorOf : Proxy
    {
        public static Func<object, object> Player = p => ((Player)p).prop_APIUser_0.rankColor;
    }

    internal class HtmlColor : Proxy
    {
        public static Func<object, string> Rgb = c => ColorUtility.ToHtmlStringRGB((Color)c);
    }

    internal class PingOf : Proxy
    {
        public static Func<Player, string> Player = p => p.prop_PlayerNet_0.ping.ToString();
    }

    internal class IsInVr : Proxy
    {
        public static Func<object, bool> VrcPlayer = v => ((VRCPlayer)v).prop_VRCPlayerApi_0.IsUserInVR();
    }

    internal class CurrentPlayerManager : Proxy
    {
        public static Func<object> Get = () => PlayerManager.prop_PlayerManager_0;
    }

    internal class PlayerListOf : Proxy
    {
        public static Func<object, object> Manager = m => ((PlayerManager)m).field_Private_List_1_Player_0;
    }

    internal class PlayerArrayOf : Proxy
    {
        public static Func<object, object> List = l => ((Il2CppSystem.Collections.Generic.List<Player>)l).ToArray();
    }

    internal class StateHolder070 : Proxy
    {
        public static Func<object, bool> Current = AuthServer.IsAuthorized;
    }

    internal class CurrentWorld : Proxy
    {
        public static Func<object> Get = () => RoomManager.field_Internal_Static_ApiWorld_0;
    }

    internal class SymbolTableOf : Proxy
    {
        public static Func<VRC.Udon.UdonBehaviour, Il2CppSystem.Collections.Generic.Dictionary<string, Il2CppSystem.Collections.Generic.List<uint>>> Udon
            = b => b.field_Private_Dictionary_2_String_List_1_UInt32_0;
    }

    /// <summary>Hooks at the start of constructors: they make sure the string table and the runtime guard are set up.</summary>
    internal class Bootstrap : Proxy
    {
        public static Action Instance01 = () => RuntimeHelpers.RunClassConstructor(typeof(Strings).TypeHandle);
        public static Action Instance02 = () => RuntimeHelpers.RunClassConstructor(typeof(RuntimeGuard).TypeHandle);
    }

    internal class Holder0712 : Bootstrap { }

    /// <summary>A runtime flag; while it is set, the arm IK leaves its frame at once.</summary>
    internal static class RuntimeGuard
    {
        internal static bool Halted;
    }
}
