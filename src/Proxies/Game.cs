/*
 * Proxies for the game's players and world, the setup routines and steps, the avatar limiter's
 * helpers, the start of coroutines, and the obfuscator's constructor hooks.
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
        public static Action Instance02 = SceneBuilder.CycleState;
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
        public static Action Instance01 = PlayerHighlighter.ClearAll;
        public static Action Instance02 = PlayerHighlighter.HighlightAll;
    }

    internal class StateHolder079 : Proxy
    {
        public static Action<object> First = ComponentStripper.WalkTransforms;
        public static Action<object> Second = ComponentStripper.RemoveHeavyRenderers;
        public static Action<object> Third = ComponentStripper.Kill;
    }

    internal class Holder0152 : Proxy
    {
        public static Func<object, bool> Instance01 = ComponentStripper.UsesProtectedMaterial;
    }

    internal class Holder0622 : Proxy
    {
        public static Func<object, int> Instance01 = ComponentStripper.CountTriangles;
    }

    internal class Holder030 : Proxy
    {
        public static Action<object, object> Instance = MusicFader.ApplyClip;
    }

    internal class StateHolder020 : Proxy
    {
        public static Func<APIUser> Current = () => APIUser.CurrentUser;
    }

    internal class StateHolder021 : Proxy
    {
        public static Func<object, APIUser> Third = p => ((Player)p).prop_APIUser_0;
    }

    internal class ComponentTarget : Proxy
    {
        public static Func<object, object> Primary = p => ((Player)p).prop_VRCPlayerApi_0;
        public static Func<object, object> Shared = p => ((Player)p).prop_APIUser_0;
    }

    internal class GameObjectRef : Proxy
    {
        public static Func<Player> Shared = () => Player.prop_Player_0;
    }

    internal class Holder068 : GameObjectRef { }

    internal class InstanceResolver : Proxy
    {
        public static Func<object, VRCPlayer> Instance04 = p => ((Player)p).prop_VRCPlayer_0;
        public static Func<object, VRCPlayer> Instance05 = p => ((Player)p).prop_VRCPlayer_0;
    }

    internal class Holder1112 : InstanceResolver { }

    internal class Holder0752 : Proxy
    {
        public static Func<object, PlayerNameplate> Instance01 = v => ((VRCPlayer)v).field_Public_PlayerNameplate_0;
    }

    internal class Holder0272 : Proxy
    {
        public static Func<VRCPlayer, Player> Instance01 = p => p.prop_Player_0;
    }

    internal class Holder083 : Proxy
    {
        public static Func<object, Player> Shared = v => ((VRCPlayer)v).prop_Player_0;
    }

    internal class Holder1062 : Proxy
    {
        public static Func<object, string> Instance01 = p => ((VRCPlayer)p).prop_Player_0?.prop_APIUser_0?.displayName;
    }

    internal class StateHolder048 : Proxy
    {
        public static Func<object, object> Current = p => ((VRCPlayer)p).prop_VRCAvatarManager_0;
    }

    internal class StateHolder073 : Proxy
    {
        public static Func<object, object> Current = p => ((Player)p).prop_APIUser_0.rankColor;
    }

    internal class Holder0362 : Proxy
    {
        public static Func<object, string> Instance02 = c => ColorUtility.ToHtmlStringRGB((Color)c);
    }

    internal class Holder039 : Proxy
    {
        public static Func<Player, string> Default = p => p.prop_PlayerNet_0.ping.ToString();
    }

    internal class Holder080 : Proxy
    {
        public static Func<object, bool> Instance = v => ((VRCPlayer)v).prop_VRCPlayerApi_0.IsUserInVR();
    }

    internal class StateHolder121 : Proxy
    {
        public static Func<object> Current = () => PlayerManager.prop_PlayerManager_0;
    }

    internal class Holder1162 : Proxy
    {
        public static Func<object, object> Instance01 = m => ((PlayerManager)m).field_Private_List_1_Player_0;
    }

    internal class StateHolder038 : Proxy
    {
        public static Func<object, object> Current = l => ((Il2CppSystem.Collections.Generic.List<Player>)l).ToArray();
    }

    internal class StateHolder070 : Proxy
    {
        public static Func<object, bool> Current = AuthServer.IsAuthorized;
    }

    internal class Holder0052 : Proxy
    {
        public static Func<object> Instance01 = () => RoomManager.field_Internal_Static_ApiWorld_0;
    }

    internal class Holder0772 : Proxy
    {
        public static Func<VRC.Udon.UdonBehaviour, Il2CppSystem.Collections.Generic.Dictionary<string, Il2CppSystem.Collections.Generic.List<uint>>> Instance01
            = b => b.field_Private_Dictionary_2_String_List_1_UInt32_0;
    }

    /// <summary>The obfuscator's hooks at the start of constructors: they make sure its runtime classes are set up.</summary>
    internal class Bootstrap : Proxy
    {
        public static Action Instance01 = () => RuntimeHelpers.RunClassConstructor(typeof(Strings).TypeHandle);
        public static Action Instance02 = () => RuntimeHelpers.RunClassConstructor(typeof(WRhArrClHDFXyWAvO6s).TypeHandle);
    }

    internal class Holder0712 : Bootstrap { }

    /// <summary>The obfuscator's runtime flag; while it is set, the arm IK leaves its frame at once.</summary>
    internal static class WRhArrClHDFXyWAvO6s
    {
        internal static bool Ph2YmjqdmQ;
    }
}
