// Stand-in for the game's own types that the plug-in reaches: players and their user records,
// nameplates, avatar managers, the quick-menu pages and their state controller, tooltips, radio
// buttons, styled elements, the loading page, Udon behaviours and the IK controller. Member
// names follow the interop names the plug-in uses; the bodies keep plain state and raise the
// game's events when the host (the example or a test) makes things happen.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using VRC.Core;
using VRC.Localization;

public class ToolTip : Behaviour
{
    public LocalizableString localizableString { get; set; }

    public LocalizableString field_Public_LocalizableString_0 { get => localizableString; set => localizableString = value; }
}

public class UiToggleTooltip : ToolTip { }

public class RadioButton : MonoBehaviour
{
    public bool selected { get; set; }

    public RectTransform field_Public_RectTransform_0 { get; set; }

    /// <summary>Turns the radio on or off.</summary>
    public void Method_Public_Void_Boolean_0(bool value) => selected = value;
}

public class SnapSliderExtendedCallbacks : Slider
{
    public UnityEngine.Events.UnityEvent field_Private_UnityEvent_0 { get; set; } = new();
}

public class VRCRectMask2D : RectMask2D { }

public class VRCScrollRect : ScrollRect { }

public class MonoBehaviour1PublicBuExTaBuToEnIcBuEnGaUnique : MonoBehaviour { }

public class MonoBehaviour1PublicVoVo5 : MonoBehaviour { }

public class Button1PublicObSt_c_sSt_cBoStStStUnique : Button
{
    public string field_Public_String_0 { get; set; }
}

public class TextMeshProUGUIEx : TMPro.TextMeshProUGUI { }

public class VRCVrIkController : Behaviour { }

public class VRCUiPageLoadingMusicController : MonoBehaviour { }

public class VRCUiPageLoading : MonoBehaviour
{
    /// <summary>Shows the loading page.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Method_Public_Void_Boolean_Boolean_PDM_0(bool param_1, bool param_2) => gameObject.SetActive(true);
}

public class PlayerNameplate : MonoBehaviour { }

/// <summary>Outlines renderers; the stand-in keeps the set of outlined ones.</summary>
public static class HighlightsFX
{
    private static readonly System.Collections.Generic.HashSet<Renderer> outlined = new();

    public static void EnableObjectHighlight(Renderer renderer, bool enabled)
    {
        if (enabled)
            outlined.Add(renderer);
        else
            outlined.Remove(renderer);
    }

    public static bool IsHighlighted(Renderer renderer) => outlined.Contains(renderer);
}

public class PlayerNet : MonoBehaviour
{
    public short ping { get; set; }
}

public class VRCAvatarManager : MonoBehaviour
{
    /// <summary>Raised with the avatar object, its record and the player once an avatar has loaded.</summary>
    public static event Action<GameObject, ApiAvatar, VRCPlayer> OnAvatarLoaded;

    public GameObject prop_GameObject_0 { get; private set; }

    /// <summary>Puts the avatar under this manager and announces it.</summary>
    public void LoadAvatar(GameObject avatar, ApiAvatar apiAvatar)
    {
        avatar.transform.SetParent(transform, false);
        prop_GameObject_0 = avatar;
        OnAvatarLoaded?.Invoke(avatar, apiAvatar, GetComponentInParent());
    }

    private VRCPlayer GetComponentInParent()
    {
        for (Transform t = transform; t != null; t = t.parent)
            if (t.GetComponent<VRCPlayer>() is VRCPlayer p)
                return p;
        return null;
    }
}

public class VRCPlayer : MonoBehaviour
{
    public VRC.Player prop_Player_0 => GetComponent<VRC.Player>();

    public PlayerNameplate field_Public_PlayerNameplate_0 => GetComponentInChildren<PlayerNameplate>(true);

    public VRCAvatarManager prop_VRCAvatarManager_0 => GetComponentInChildren<VRCAvatarManager>(true);

    public VRC.SDKBase.VRCPlayerApi prop_VRCPlayerApi_0 => prop_Player_0?.prop_VRCPlayerApi_0;
}

public class PlayerManager : MonoBehaviour
{
    /// <summary>Raised when a player has joined the instance.</summary>
    public static event Action<VRC.Player> OnPlayerJoined;

    public static PlayerManager prop_PlayerManager_0 { get; private set; }

    public Il2CppSystem.Collections.Generic.List<VRC.Player> field_Private_List_1_Player_0 { get; } = new();

    internal override void Awake() => prop_PlayerManager_0 = this;

    public void AddPlayer(VRC.Player player)
    {
        field_Private_List_1_Player_0.Add(player);
        OnPlayerJoined?.Invoke(player);
    }
}

public static class RoomManager
{
    public static ApiWorld field_Internal_Static_ApiWorld_0 { get; set; }
}

namespace VRC
{
    public class Player : MonoBehaviour
    {
        /// <summary>The local player: the one whose user is logged in.</summary>
        public static Player prop_Player_0 => UnityEngine.Object.FindObjectsOfType<Player>().FirstOrDefault(p => p.prop_APIUser_0 != null && p.prop_APIUser_0 == APIUser.CurrentUser);

        public VRCPlayer prop_VRCPlayer_0 => GetComponent<VRCPlayer>();

        public PlayerNet prop_PlayerNet_0 => GetComponent<PlayerNet>();

        public APIUser prop_APIUser_0 { get; set; }

        public SDKBase.VRCPlayerApi prop_VRCPlayerApi_0 { get; set; }
    }
}

namespace VRC.Core
{
    public class APIUser : Il2CppSystem.Object
    {
        public static APIUser CurrentUser { get; set; }

        public string id { get; set; }

        public string displayName { get; set; }

        public bool isFriend { get; set; }

        public bool IsOnMobile { get; set; }

        public string rank { get; set; }

        public Color rankColor { get; set; } = Color.white;
    }

    public class ApiContentModel<T> : Il2CppSystem.Object
    {
        public string name { get; set; }
    }

    public class ApiAvatar : ApiContentModel<ApiAvatar> { }

    public class ApiWorld : ApiContentModel<ApiWorld> { }
}

namespace VRC.SDKBase
{
    public class VRCPlayerApi
    {
        public bool isMaster { get; set; }

        public bool inVR { get; set; }

        public bool IsUserInVR() => inVR;
    }
}

namespace VRC.Udon
{
    public class UdonBehaviour : MonoBehaviour
    {
        /// <summary>Event names with the addresses of their entry points.</summary>
        public Il2CppSystem.Collections.Generic.Dictionary<string, Il2CppSystem.Collections.Generic.List<uint>> field_Private_Dictionary_2_String_List_1_UInt32_0 { get; private set; } = new();

        internal override Component CloneComponent()
        {
            var copy = (UdonBehaviour)base.CloneComponent();
            copy.field_Private_Dictionary_2_String_List_1_UInt32_0 = new();
            return copy;
        }
    }
}

namespace VRC.Localization
{
    public class LocalizableString : Il2CppSystem.Object
    {
        private readonly string text;

        internal LocalizableString(string text) => this.text = text;

        public override string ToString() => text;
    }

    public static class LocalizableStringExtensions
    {
        /// <summary>No translation table is loaded here, so the text stands as given.</summary>
        public static LocalizableString Localize(this string text, Il2CppSystem.Object arg1, Il2CppSystem.Object arg2, Il2CppSystem.Object arg3) => new(text);
    }
}

namespace VRC.UI.Core.Styles
{
    public class StyleElement : MonoBehaviour
    {
        public bool disabledLook { get; private set; }

        /// <summary>Shows the element greyed out, or normal again.</summary>
        public void Method_Public_Void_Boolean_0(bool disabled) => disabledLook = disabled;
    }
}

namespace VRC.UI.Elements
{
    public interface IUIPage { }

    public class IUIPageFactory : Il2CppSystem.Object { }

    public class UIPageFactory : IUIPageFactory
    {
        public Il2CppSystem.Collections.Generic.Dictionary<string, IUIPage> field_Private_Dictionary_2_String_IUIPage_0 { get; } = new();

        public Il2CppSystem.Collections.Generic.List<IUIPage> field_Private_List_1_IUIPage_0 { get; } = new();
    }

    public class UIPage : MonoBehaviour, IUIPage
    {
        public string field_Public_String_0 { get; set; }

        public bool field_Public_Boolean_0 { get; set; }

        public string Name => field_Public_String_0;

        public void Close() => gameObject.SetActive(false);
    }

    /// <summary>Switches between the quick menu's root pages, showing one at a time.</summary>
    public class MenuStateController : MonoBehaviour
    {
        private UIPage current;

        public IUIPageFactory field_Private_IUIPageFactory_0 { get; set; } = new UIPageFactory();

        public Il2CppInterop.Runtime.InteropTypes.Arrays.Il2CppReferenceArray<UIPage> field_Public_ArrayOf_UIPage_0 { get; set; } = new UIPage[0];

        public UIPage GetCurrentPage() => current;

        public void SwitchToRootPage(int index, Il2CppSystem.Object context, bool fromPageStack, bool instant)
        {
            if (current != null && current != field_Public_ArrayOf_UIPage_0[index])
                current.gameObject.SetActive(false);
            current = field_Public_ArrayOf_UIPage_0[index];
            current.gameObject.SetActive(true);
        }
    }
}

// Namespaces the plug-in imports without using a type from them.
namespace VRC.Animation { internal static class Namespace { } }

namespace VRC.UI.Elements.Tooltips { internal static class Namespace { } }

namespace VRC.UI.Shared { internal static class Namespace { } }
