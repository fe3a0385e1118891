// Builds the stand-in game's objects: the interface (quick menu with every template the widgets
// clone, the menus the setup restyles, the loading page) and a world (players with nameplates,
// IK and avatar managers, Udon behaviours). Objects the plug-in looks up under a hidden string
// take their name from the same Strings call.
using System;
using App.Ui;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VRC.Core;
using VRC.UI.Core.Styles;
using VRC.UI.Elements;
using Object = UnityEngine.Object;

/// <summary>
/// Holds the objects that callers reach after building. BuildInterface fills UserInterface,
/// QuickMenu, LoadingPage, StateController and MainPage. BuildWorld fills Players, LocalPlayer and
/// RemotePlayers, so those three stay null until it runs.
/// </summary>
public class StandInGame
{
    public GameObject UserInterface, QuickMenu;
    public VRCUiPageLoading LoadingPage;
    public MenuStateController StateController;
    public UIPage MainPage;
    public PlayerManager Players;
    public VRC.Player LocalPlayer;
    /// <summary>
    /// BuildWorld sets this to two players. The first is not a friend and the second is, so code
    /// that branches on friendship sees both cases.
    /// </summary>
    public VRC.Player[] RemotePlayers;

    /// <summary>
    /// Every Strings-named object here takes its name from this call, so editing an entry in
    /// Strings renames the built object as well.
    /// </summary>
    internal static string S(int id) => Strings.Get(id);

    /// <summary>
    /// Creates the object, parents it, then adds each listed component in the order given. A null
    /// parent leaves the object at the scene root.
    /// </summary>
    internal static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        // Passing false keeps the new object's local position, rotation and scale as they are,
        // instead of recomputing them to hold its world pose under the parent.
        go.transform.SetParent(parent, false);
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// The ?. turns a null parent into a null transform, which the Transform overload accepts, so
    /// the object is left unparented.
    /// </summary>
    internal static GameObject Make(string name, GameObject parent, params Type[] components) => Make(name, parent?.transform, components);

    /// <summary>
    /// Wraps a 4×4 RGBA texture in a sprite that covers all of it, with the pivot at the centre and
    /// 100 pixels per unit. The sprite therefore spans 4 / 100 = 0.04 units on each side. Both the
    /// texture and the sprite carry the given name.
    /// </summary>
    private static Sprite Blank(string name)
    {
        var texture = new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = name };
        // The arguments after the pixels-per-unit are: extrude 0, a full-rect mesh, no border, and
        // no fallback physics shape.
        var sprite = Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 100f, 0, SpriteMeshType.FullRect, Vector4.zero, false);
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// Returns the object rather than its Image, so callers can nest children under it or add
    /// components to it. BuildPageTemplate and Player both rely on this.
    /// </summary>
    private static GameObject Image(string name, GameObject parent)
    {
        GameObject go = Make(name, parent, typeof(RectTransform), typeof(Image));
        go.GetComponent<Image>().sprite = Blank(name);
        return go;
    }

    /// <summary>
    /// Returns the text component, not its object. A caller that needs the object goes through
    /// .gameObject, as the slider's TextValue does.
    /// </summary>
    private static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        var tmp = Make(name, parent, typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        tmp.text = text;
        return tmp;
    }

    /// <summary>The interface that lives across scenes, and the main camera.</summary>
    public static StandInGame BuildInterface()
    {
        // The root is marked to survive scene loads before anything is attached to it. The whole
        // interface then outlives the LoadScene that runs before BuildWorld.
        var game = new StandInGame { UserInterface = new GameObject("UserInterface") };
        Object.DontDestroyOnLoad(game.UserInterface);
        GameObject ui = game.UserInterface;
        GameObject qm = game.QuickMenu = Make("QuickMenu", ui, typeof(MenuStateController));
        game.StateController = qm.GetComponent<MenuStateController>();

        // Container, Window and QMParent nest three deep. The page template, the widget templates
        // and the icons all hang off Window.
        GameObject window = Make("Window", Make("Container", qm));
        GameObject pages = Make("QMParent", window);
        game.MainPage = Make("Menu_Dashboard", pages, typeof(UIPage)).GetComponent<UIPage>();
        // SwitchToRootPage(0, ...) picks index 0 of the page array. That index only exists once
        // the one-entry array is assigned, so the array is set before the call.
        game.MainPage.field_Public_String_0 = S(5642);
        game.StateController.field_Public_ArrayOf_UIPage_0 = new[] { game.MainPage };
        game.StateController.SwitchToRootPage(0, null, false, false);
        BuildPageTemplate(pages);
        BuildTemplates(Make("Templates", window));
        GameObject icons = Make("Icons", window);
        // Three named blank sprites. Their object, sprite and texture names all match.
        Image("Default", icons);
        Image("ToggleOn", icons);
        Image("ToggleOff", icons);

        GameObject shortcut = Make("ShortcutMenu", qm);
        // Each shortcut button gets a label that shows its own name, and an icon child.
        foreach (string name in new[] { "ActivitiesButton", "FriendsButton" })
        {
            GameObject button = Make(name, shortcut, typeof(Button));
            Text("Text", button, name);
            Image("Icon", button);
        }
        GameObject toolbar = Make(S(9084), qm);
        // The toolbar button carries four components. Under it sit an image child and a bare
        // RectTransform child.
        GameObject toolbarButton = Make(S(9304), toolbar, typeof(StyleElement), typeof(Button), typeof(MonoBehaviour1PublicVoVo5), typeof(ToolTip));
        Image(S(5194), toolbarButton);
        Make(S(5888), toolbarButton, typeof(RectTransform));

        BuildRestyledMenus(ui, qm);
        game.LoadingPage = BuildLoadingPage(ui);
        return game;
    }

    private static void BuildPageTemplate(GameObject pages)
    {
        // The page template is created with its canvas, canvas group and raycaster already on it.
        GameObject page = Make("Menu_Description", pages, typeof(MonoBehaviour1PublicBuExTaBuToEnIcBuEnGaUnique), typeof(Canvas), typeof(CanvasGroup), typeof(GraphicRaycaster));
        // Deactivated straight away. The children added afterwards still exist, but they stay
        // inactive in the hierarchy.
        page.SetActive(false);
        GameObject header = Make(S(676976), page);
        Make(S(5396), header, typeof(Button));
        GameObject extra = Make(S(5458), header, typeof(ToolTip), typeof(Button));
        // Image returns the child object, so the StyleElement goes on the image, not on the button
        // that holds it.
        Image(S(5194), extra).AddComponent<StyleElement>();
        Text(S(5308), page, "Description");
        Make(S(5532), page, typeof(VRCScrollRect));
        GameObject content = Make(S(5226), page, typeof(VerticalLayoutGroup));
        Make("Entry", content);
        Make(S(5556), page, typeof(Scrollbar));
        Make(S(5600), page, typeof(VRCRectMask2D));
    }

    /// <summary>
    /// Each top-level child of Templates is one widget template. Several part names recur across
    /// templates because different widgets use the same part name.
    /// </summary>
    private static void BuildTemplates(GameObject templates)
    {
        GameObject tile = Make("Button_Tile", templates, typeof(RectTransform), typeof(Button), typeof(ToolTip), typeof(LayoutElement));
        Text("Text", tile, "Tile");
        Image(S(8572), tile);
        Make(S(8596), tile);
        // This is the only template part given a non-zero position: it is raised 10 units on local
        // y.
        Make(S(5860), tile, typeof(RectTransform)).transform.localPosition = new Vector3(0f, 10f, 0f);
        Image(S(5888), tile);
        Make(S(8702), tile);
        Image(S(8766), tile);
        Image(S(8796), tile);
        Make("Tip", tile, typeof(ToolTip));

        GameObject pageButton = Make("Button_Page", templates, typeof(Button1PublicObSt_c_sSt_cBoStStStUnique), typeof(StyleElement));
        Text("Text", Make("Content", pageButton));
        Image("ActionButton_Borders", pageButton).AddComponent<StyleElement>();

        GameObject slider = Make("Slider", templates, typeof(RectTransform));
        Text("Text", Make("ToolTip", slider, typeof(ToolTip)));
        Make("InputSlider", slider, typeof(ToolTip), typeof(SnapSliderExtendedCallbacks), typeof(CanvasGroup));
        // .gameObject is needed because Text returns the component, and the CanvasGroup has to go
        // on that component's object.
        Text("TextValue", slider).gameObject.AddComponent<CanvasGroup>();
        Make("ResetButton", slider, typeof(ToolTip), typeof(Button), typeof(StyleElement)).SetActive(false);
        GameObject os = Make("OS_Icon", slider, typeof(Toggle), typeof(UiToggleTooltip));
        GameObject radio = Make("RadioButton", os, typeof(RadioButton));
        // The cast holds because Make added a RectTransform, which replaces the plain Transform on
        // the knob.
        radio.GetComponent<RadioButton>().field_Public_RectTransform_0 = (RectTransform)Make("Knob", radio, typeof(RectTransform)).transform;
        // OS_Icon is deactivated only after its radio button and knob are built, so the whole
        // branch stays hidden.
        os.SetActive(false);
        Make("Toggle", slider, typeof(Toggle)).SetActive(false);
        Text(S(6486), slider, "Slider");
        Make(S(6536), slider, typeof(ToolTip), typeof(SnapSliderExtendedCallbacks));
        Text(S(6590), slider, "0");
        // The button is made inline and passed to Image, so the image sits under that button, not
        // directly under the slider.
        Image(S(5194), Make(S(6614), slider, typeof(Button), typeof(ToolTip)));

        Make("Sidebar", templates, typeof(RectTransform), typeof(TextMeshProUGUI));
        GameObject footer = Make("Footer", templates, typeof(GridLayoutGroup));
        Make("Entry", footer);

        GameObject header = Make("Header", templates);
        Make("Entry", Make(S(6776), header));
        Text(S(6740), header, "Header");
        Make(S(8986), header, typeof(Toggle));

        GameObject panel = Make("Panel", templates, typeof(VerticalLayoutGroup));
        Text(S(6630), panel, "Panel text");
        Text(S(6740), panel, "Panel");
        Make("Entry", Make(S(6776), panel));

        // The item template sits under a ScrollView object, not directly under Templates.
        GameObject item = Make(S(7004), Make("ScrollView", templates), typeof(Button), typeof(ToolTip));
        Text(S(6590), item);

        GameObject apply = Make("Toggle_Apply", templates, typeof(Toggle), typeof(UiToggleTooltip));
        Text(S(6486), apply, "Toggle");
        Make(S(8354), apply, typeof(RectTransform), typeof(RadioButton));

        Make("Separator", templates);
        Text(S(8294), Make("Button_Close", templates), "Close");

        GameObject selector = Make("Selector", templates);
        Text(S(6486), selector, "Selector");
        Make(S(6926), selector, typeof(ToolTip));
        Make(S(7086), selector, typeof(Button));
        Make(S(7148), selector, typeof(Button));
        Text(S(7212), selector);
        Make(S(7312), selector, typeof(ToolTip));
    }

    /// <summary>
    /// Only QuickMenu_NewElements goes under the quick menu. The social block, label, grid and
    /// settings list hang directly off the root.
    /// </summary>
    private static void BuildRestyledMenus(GameObject ui, GameObject qm)
    {
        GameObject elements = Make("QuickMenu_NewElements", qm);
        GameObject background = Make("_Background", elements, typeof(Image));
        Make("NotificationBar", background, typeof(Image));
        GameObject actions = Make("QuickActions", background);
        Make("Button_DirectAccessLeft", actions);
        Make("Button_DirectAccessRight", actions);
        Make("_Background_TopDecoration", elements);

        GameObject social = Make(S(678024), ui);
        Image(S(678166), social);
        GameObject light = Make("_Avatar & Light", social);
        GameObject open = Make("OpenMenu (1)", Make("QuickMenuOpenButton", light));
        Make("NameText", open, typeof(TextMeshProUGUIEx));
        Make("ButtonText", open, typeof(TextMeshProUGUIEx));
        Image("ButtonIcon", open);
        GameObject title = Make("Title", light);
        Make("TitleText", title, typeof(TextMeshProUGUIEx));
        Image("TitleBorder", title);
        Image(S(678186), ui);

        Text(S(662468), ui, "Label");
        Make(S(662902), ui, typeof(GridLayoutGroup));
        GameObject layout = Make("Vertical Layout Group", Make("Viewport", Make("Scroll View", Make("Content", Make(S(663598), ui)))));
        // Each of the six settings rows gets a single child with the same Strings-named part.
        foreach (string name in new[] { "Set Action On Avatar", "Mute Self", "Play Emotes", "OSC", "Prevent Visual Scaling", "Prevent Custom Shaders" })
            Make(S(8640), Make(name, layout));
    }

    private static VRCUiPageLoading BuildLoadingPage(GameObject ui)
    {
        GameObject page = Make("LoadingPopup", Make("Popups", Make("MenuContent", ui)), typeof(VRCUiPageLoading));
        // The loop yields Element01 to Element08. The fixed "0" prefix gives two digits only
        // because i stays at 9 or below.
        for (int i = 1; i <= 8; i++)
            Make($"Element0{i}", page);
        GameObject icon = Make("LoadIcon", page);
        foreach (string name in new[] { "particleSystem", "heatParticle" })
            Make(name, icon, typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        // The page is hidden only after it is built, so its children exist but stay inactive until
        // the page is shown.
        page.SetActive(false);
        return page.GetComponent<VRCUiPageLoading>();
    }

    /// <summary>The world's objects: the player manager, the local player with the main camera, two remote players and a few Udon behaviours.</summary>
    public void BuildWorld()
    {
        // The world record goes on the static RoomManager field before any player is made.
        RoomManager.field_Internal_Static_ApiWorld_0 = new ApiWorld { name = "Stand-in World" };
        Players = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        LocalPlayer = Player("Local", "usr_local", "Known User", true);
        // The local player is made first so that CurrentUser can point at its user record.
        APIUser.CurrentUser = LocalPlayer.prop_APIUser_0;
        // Tagged MainCamera, which is the tag Camera.main searches for, as used by MainCamera.Get.
        Make("Camera", LocalPlayer.gameObject, typeof(Camera)).tag = "MainCamera";
        RemotePlayers = new[] { Player("Remote One", "usr_one", "New User", false), Player("Remote Two", "usr_two", "User", true) };
        GameObject udon = new GameObject("Udon");
        foreach (string name in new[] { "Door", "Mirror", "Pickup" })
        {
            var behaviour = Make(name, udon, typeof(VRC.Udon.UdonBehaviour)).GetComponent<VRC.Udon.UdonBehaviour>();
            // Each key is the symbol followed by the behaviour's name. For example, Door gets
            // "_startDoor", "_interactDoor" and the Strings-prefixed "internalDoor", each with an
            // empty list.
            foreach (string symbol in new[] { "_start", "_interact", S(5220) + "internal" })
                behaviour.field_Private_Dictionary_2_String_List_1_UInt32_0.Add(symbol + name, new Il2CppSystem.Collections.Generic.List<uint>());
        }
    }

    /// <summary>A player object with its user record, nameplate, avatar manager and IK parts.</summary>
    public static VRC.Player Player(string displayName, string id, string rank, bool friend)
    {
        // Builds one player object. VRC.Player, VRCPlayer and PlayerNet go on the root, with the
        // user and player-API records filled in. The nameplate, avatar manager and two IK objects
        // are added as children.
        GameObject root = new GameObject("VRCPlayer " + displayName);
        var player = root.AddComponent<VRC.Player>();
        root.AddComponent<VRCPlayer>();
        root.AddComponent<PlayerNet>().ping = 42;
        player.prop_APIUser_0 = new APIUser { id = id, displayName = displayName, rank = rank, isFriend = friend, rankColor = new Color(0.5f, 1f, 0.25f) };
        // Only the id "usr_local" is master, so of the three players BuildWorld makes, only the
        // local one is.
        player.prop_VRCPlayerApi_0 = new VRC.SDKBase.VRCPlayerApi { isMaster = id == "usr_local" };
        GameObject nameplate = Make("Nameplate", root, typeof(PlayerNameplate));
        GameObject stats = Make(S(676536), nameplate);
        Make("Line", stats);
        // The contents object starts with three children. Program prints childCount - 3 to count
        // the lines added beyond them.
        GameObject contents = Make(S(676580), nameplate);
        foreach (int id2 in new[] { 676628, 676666, 676722 })
            Make(S(id2), contents);
        Text(S(684558), nameplate);
        // The inner Image call's result is the parent of the outer one, so the two images nest.
        Image(S(684702), Image(S(684624), nameplate));
        Make("AvatarManager", root, typeof(VRCAvatarManager));
        Make(S(665218), root, typeof(VRCVrIkController));
        // Rotated 30 degrees about local y.
        Make(S(665288), root).transform.localRotation = Quaternion.Euler(0f, 30f, 0f);
        return player;
    }

    /// <summary>A humanoid avatar with the given number of audio sources and one renderer of the given triangle count.</summary>
    public static GameObject Avatar(string name, int audioSources, int triangles, params string[] childNames)
    {
        GameObject avatar = new GameObject(name);
        avatar.AddComponent<Animator>();
        GameObject hips = Make("Hips", avatar);
        Make("Head", hips).transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        for (int i = 0; i < audioSources; i++)
            Make("Audio" + i, avatar, typeof(AudioSource));
        GameObject body = Make("Body", avatar, typeof(SkinnedMeshRenderer));
        // The index array holds three entries per triangle, all zero. For 250000 triangles that is
        // 750000 entries.
        body.GetComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { triangles = new int[triangles * 3] };
        body.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        // Extra named children are added last, directly under the root.
        foreach (string child in childNames)
            Make(child, avatar);
        return avatar;
    }
}
