/*
 * The pieces the widgets and routines share: MenuBinder keeps the templates taken from the game's
 * quick menu and the toggle events; MenuCache finds or adds components and walks child
 * transforms; ActionHelper runs a handler and logs what it throws; the settings file, the notices,
 * the player highlights, the overlay flags and the sprite library.
 */
using System;
using System.IO;
using System.Linq;
using BepInEx.Configuration;
using Obsatia.SDK;
using UnityEngine;
using UnityEngine.UI;
using VRC.UI.Elements;

namespace App.Ui
{
    /// <summary>The quick menu's objects that the widgets clone, captured once the menu exists.</summary>
    internal static class MenuBinder
    {
        public static bool IsReady { get; private set; }

        public static bool IsInitialized => IsReady;

        public static MenuStateController StateController;
        public static Transform DescriptionLabel, Template, TitleLabel, SliderTemplate;
        public static GameObject SidebarPanel, FooterPanel, HeaderPanel, PanelTemplate, ScrollView;
        public static GameObject ApplyButton, CancelButton, CloseButton, ToggleButton;
        public static Sprite DefaultSprite, IconSprite, HighlightSprite;

        /// <summary>Events raised by every toggle of each kind, after its own handler.</summary>
        public static class ToggleEvents
        {
            public static Action<OptionControl, bool> StateToggled;
            public static Action<ToggleOption, bool> PageToggled;
            public static Action<ToggleRow2, bool> ItemToggled;
        }

        /// <summary>Takes the templates from the active quick menu; false while the menu or a template is missing.</summary>
        internal static bool Capture()
        {
            IsReady = false;
            Transform menu = GameObject.Find("UserInterface/QuickMenu")?.transform;
            if (menu == null)
                return false;
            Transform templates = menu.Find("Container/Window/Templates");
            Transform icons = menu.Find("Container/Window/Icons");
            if (templates == null || icons == null)
                return false;
            StateController = menu.GetComponent<MenuStateController>();
            DescriptionLabel = menu.Find("Container/Window/QMParent/Menu_Description");
            Template = templates.Find("Button_Page");
            TitleLabel = templates.Find("Button_Tile");
            SliderTemplate = templates.Find("Slider");
            SidebarPanel = templates.Find("Sidebar")?.gameObject;
            FooterPanel = templates.Find("Footer")?.gameObject;
            HeaderPanel = templates.Find("Header")?.gameObject;
            PanelTemplate = templates.Find("Panel")?.gameObject;
            ScrollView = templates.Find("ScrollView")?.gameObject;
            ApplyButton = templates.Find("Toggle_Apply")?.gameObject;
            CancelButton = templates.Find("Separator")?.gameObject;
            CloseButton = templates.Find("Button_Close")?.gameObject;
            ToggleButton = templates.Find("Selector")?.gameObject;
            DefaultSprite = icons.Find("Default")?.GetComponent<Image>().sprite;
            IconSprite = icons.Find("ToggleOn")?.GetComponent<Image>().sprite;
            HighlightSprite = icons.Find("ToggleOff")?.GetComponent<Image>().sprite;
            IsReady = new UnityEngine.Object[] { StateController, DescriptionLabel, Template, TitleLabel, SliderTemplate, SidebarPanel, FooterPanel,
                HeaderPanel, PanelTemplate, ScrollView, ApplyButton, CancelButton, CloseButton, ToggleButton }.All(o => o != null);
            return IsReady;
        }
    }

    internal static class MenuCache
    {
        public static T GetOrAddComponent<T>(Component owner) where T : Component => GetOrAddComponentOnObject<T>(owner.gameObject);

        public static T GetOrAddComponentOnObject<T>(GameObject owner) where T : Component
        {
            T component = owner.GetComponent<T>();
            if (component == null)
                component = owner.AddComponent<T>();
            return component;
        }

        /// <summary>The first descendant with that name, depth first, or null.</summary>
        public static Transform FindObjectRecursive(this Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name)
                    return child;
                Transform found = child.FindObjectRecursive(name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Destroys every child, or only those the predicate picks.</summary>
        public static void DestroyChildren(this Transform parent, Func<Transform, bool> predicate = null)
        {
            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                Transform child = parent.GetChild(i);
                if (predicate == null || predicate(child))
                    UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }

    internal static class ActionHelper
    {
        public static void SafeInvoke(bool value, Action<bool> action, string name) => SafeInvoke(() => action?.Invoke(value), name);

        public static void SafeInvoke(Action action, string name)
        {
            try
            {
                action?.Invoke();
            }
            catch (Exception e)
            {
                Logger.Msg($"{name}: {e}", LType.Error);
            }
        }
    }

    /// <summary>The engine component that the plug-in's own components derive from.</summary>
    internal class PlayerEventListener : MonoBehaviour
    {
    }

    /// <summary>The settings file in the plug-in's folder, as text values under keys.</summary>
    internal class LogChannel
    {
        private const string Section = "Settings";
        private readonly ConfigFile file;

        private LogChannel(ConfigFile file) => this.file = file;

        internal static LogChannel Load() => new(new ConfigFile(Path.Combine(Obsatia.Main.folderPath, "Obsatia.cfg"), false));

        internal string Read(string key) => file.Bind(Section, key, "").Value;

        internal void Write(string key, string value) => file.Bind(Section, key, "").Value = value;
    }

    /// <summary>Posts a short notice with a title to the log.</summary>
    internal static class Notifier
    {
        internal static void Show(string title, string text, float seconds) => Logger.Msg($"{title} | {text} ({seconds}s)", LType.Info);
    }

    internal static class PlayerHighlighter
    {
        public static bool highlightsEnabled;

        /// <summary>Outlines the avatar of every player but the local one.</summary>
        internal static void HighlightAll() => SetAll(true);

        internal static void ClearAll() => SetAll(false);

        private static void SetAll(bool on)
        {
            VRC.Player local = VRC.Player.prop_Player_0;
            foreach (VRC.Player player in PlayerManager.prop_PlayerManager_0?.field_Private_List_1_Player_0.ToArray() ?? new VRC.Player[0])
            {
                GameObject avatar = player == null || player == local ? null : player.prop_VRCPlayer_0?.prop_VRCAvatarManager_0?.prop_GameObject_0;
                if (avatar != null)
                    foreach (Renderer renderer in avatar.GetComponentsInChildren<Renderer>(true))
                        HighlightsFX.EnableObjectHighlight(renderer, on);
            }
        }
    }

    internal static class PlayerNameOverlay
    {
        public static bool OverlayHidden;

        public static bool ShowPlayerNames;
    }

    /// <summary>Icons loaded from files beside the plug-in; null while a file is missing.</summary>
    internal static class SpriteLibrary
    {
        private static Sprite background, seventh;

        public static Sprite BackgroundIcon => background ??= Path.Combine(Obsatia.Main.folderPath, "Sprites", "Background.png").ToSprite();

        public static Sprite SeventhIcon => seventh ??= Path.Combine(Obsatia.Main.folderPath, "Sprites", "Icon7.png").ToSprite();
    }
}
