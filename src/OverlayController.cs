/*
 * Restyles the game's menus and draws an on-screen status watermark each GUI pass. Static
 * coroutines wait for named scene objects to appear, then hide, move or recolour them and log the
 * outcome. Network helpers download a version string and a JSON name list and compare them with
 * local values. Update keeps a smoothed timing value, DrawOverlay turns it into a frame count, and
 * the drag and resize handlers share the static windowRect and flags across events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using Obsatia.SDK;
using Obsatia.SDK.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace App.Ui;

/// <summary>
/// Most state is static, so every instance and every coroutine reads and writes the same window
/// rectangle, drag flags, status text and timing value.
/// </summary>
internal class OverlayController : PlayerEventListener
{
    /// <summary>
    /// Address that FetchNameList downloads from; it is resolved once, when the class is first
    /// used.
    /// </summary>
    private static string baseUrl = Strings.Instance01(663996);
    public static string StatusText = "";

    private static int frames = 0;
    public static bool BlinkState = false;

    public static VRC.Player LocalPlayer = null;
    private static Texture2D redLaserTexture;
    /// <summary>
    /// Window geometry shared by the drag and resize handlers; it starts at (10,10) with size 500
    /// by 700.
    /// </summary>
    private static Rect windowRect = new Rect(10f, 10f, 500f, 700f);
    private static bool isDragging = false;
    private static Vector2 dragOffset;
    private static bool isResizing = false;
    private static Vector2 initialMousePos;
    private static readonly string[] Sections =
    {
        Strings.Instance01(661938),
        Strings.Instance01(664066),
        Strings.Instance01(664084),
        Strings.Instance01(664098),
        Strings.Instance01(664116)
    };

    /// <summary>
    /// Exponential moving average of the value FrameTime.Unscaled returns each frame; DrawOverlay
    /// shows its reciprocal.
    /// </summary>
    private static float FPS = 0f;

    public void Start()
    {
        Holder0732.Instance01(Holder037.Instance());
    }

    /// <summary>
    /// Any mismatch or any exception (download, parsing or conversion) ends in the same
    /// DisposableHelper call, so a failed check is handled like a wrong version.
    /// </summary>
    internal static void CheckVersion()
    {
        string url = Strings.Instance01(662244);
        string expectedVersion = Strings.Instance01(662316);

        try
        {
            WebClient client = new WebClient();
            try
            {
                // The downloaded text goes through Holder0312.Instance02 before the comparison,
                // and the comparison is ordinal, so case and every character must match exactly.
                string version = Holder0312.Instance02(client.DownloadString(url));
                if (!string.Equals(expectedVersion, version, StringComparison.Ordinal))
                {
                    DisposableHelper.Instance11(Holder0882.Instance01());
                }
            }
            finally
            {
                (client as IDisposable)?.Dispose();
            }
        }
        catch
        {
            DisposableHelper.Instance11(Holder0882.Instance01());
        }
    }
    
    /// <summary>
    /// Downloads raw bytes, converts them to text with Holder1042.Instance01, parses the JSON, and
    /// collects the "name" field of each element in the array stored under one key. Duplicates are
    /// kept, an empty array yields an empty list, and exceptions are not caught here, so they reach
    /// the caller.
    /// </summary>
    public static List<string> FetchNameList()
    {
        WebClient client = new WebClient();
        try
        {
            byte[] response = client.DownloadData(baseUrl);

            string json = Holder1042.Instance01(response);
            
            JSONNode obj = JSONNode.Parse(json);
            JSONArray methods = obj[Strings.Instance01(662330)].AsArray;
            List<string> methodlist = new List<string>();

            for (int i = 0; i < methods.Count; i++)
            { 
                methodlist.Add(methods[i]["name"].Value);
            }
            
            return methodlist;
        }
        finally
        {
            (client as IDisposable)?.Dispose();
        }
    }

    /// <summary>
    /// Returns true when the local value from ValueExtractor.Item18 appears in the downloaded list,
    /// and logs a warning in that case. List.Contains uses default string equality, so the match is
    /// case-sensitive. A failed download throws out of this method.
    /// </summary>
    internal static bool isAllowed()
    {
        var methods = FetchNameList();
        bool isListed = methods.Contains(ValueExtractor.Item18(StateHolder020.Current()));
        if (isListed)
        {
            Logger.Msg("AUTHORIZATION NECESSARY.", LType.Warning);
        }

        return isListed;
    }

    /// <summary>
    /// Logs an error, then takes the same DisposableHelper path that CheckVersion uses on failure.
    /// </summary>
    internal static void ShutDown()
    {
        Logger.Msg(Strings.Instance01(662394), LType.Error);
        DisposableHelper.Instance11(Holder0882.Instance01());
    }

    /// <summary>
    /// Does nothing when either the image or the library sprite is missing, so callers need no null
    /// checks. Otherwise it swaps the sprite, passes 0.7 to PlayerStateSetter.Item11, and applies a
    /// colour.
    /// </summary>
    internal static void ApplyIcon(Image image)
    {
        if (image == null || SpriteLibrary.BackgroundIcon == null)
        {
            return;
        }

        image.sprite = SpriteLibrary.BackgroundIcon;
        PlayerStateSetter.Item11(image, 0.7f);
        image.color = Holder0572.Instance02();
    }

    /// <summary>
    /// A missing object logs a warning and returns. A missing label component returns without
    /// logging. Any exception is caught and logged, so this method never throws.
    /// </summary>
    internal static void ResetLabel()
    {
        try
        {
            GameObject labelObject = GameObject.Find(Strings.Instance01(662468));
            if (labelObject == null)
            {
                Logger.Msg(Strings.Instance01(662708), LType.Warning);
                return;
            }

            TextMeshProUGUI label = labelObject.GetComponent<TextMeshProUGUI>();
            if (label != null)
            {
                SerializerToggle.Tertiary(label, true);
                Holder0142.Instance05(label, Strings.Instance01(0));
                Holder0142.Instance15(label, Strings.Instance01(0));
                Logger.Msg(Strings.Instance01(662764), LType.Info);
            }
        }
        catch (Exception ex)
        {
            Logger.Msg(Strings.Instance01(662822) + Holder0312.Instance03(ex), LType.Error);
        }
    }
    
    /// <summary>
    /// Resizes the grid cells to 241 by 100, then deactivates one named child under each of six
    /// toggle entries found relative to the container.
    /// </summary>
    internal static void MenuLogoPatch()
    {
        GameObject layout = GameObject.Find(Strings.Instance01(662902));
        layout.GetComponent<GridLayoutGroup>().cellSize = new Vector2(241f, 100f);
                
        string[] gameObjectNames = new string[]
        {
            "Content/Scroll View/Viewport/Vertical Layout Group/Set Action On Avatar",
            "Content/Scroll View/Viewport/Vertical Layout Group/Mute Self",
            "Content/Scroll View/Viewport/Vertical Layout Group/Play Emotes",
            "Content/Scroll View/Viewport/Vertical Layout Group/OSC",
            "Content/Scroll View/Viewport/Vertical Layout Group/Prevent Visual Scaling",
            "Content/Scroll View/Viewport/Vertical Layout Group/Prevent Custom Shaders"
        };

        GameObject container = GameObject.Find(Strings.Instance01(663598));

        foreach (var name in gameObjectNames)
        {
            Transform entry = container.transform.Find(name);
            entry.Find(Strings.Instance01(8640)).gameObject.SetActive(false);
        }
    }
    
    public void Update()
    {
        // Each frame moves the average 10% toward the new reading. For example, with a value of
        // 0.02 and a reading of 0.03, the value becomes 0.02 + 0.001 = 0.021.
        FPS += (FrameTime.Unscaled() - FPS) * 0.1f;
    }

    /// <summary>
    /// Unity can call OnGUI more than once per frame, once for each GUI event, so the overlay is
    /// redrawn on each call.
    /// </summary>
    public void OnGUI()
    {
        DrawOverlay();
    }
    
    /// <summary>
    /// Draws a translucent 320 by 80 box at (5,5), then three labels 20 pixels apart inside it. The
    /// styles are created again on every call.
    /// </summary>
    public static void DrawOverlay()
    {
        string status = StatusText;

        GUIStyle watermark = new GUIStyle(GUI.skin.label);
        SetBackground.StyleState(watermark.normal, WhiteTexture.Get());
        // The current colour is saved and restored around the box, so the 60% black tint applies
        // only to the box and not to the labels.
        Color restoreColor = Holder0572.Instance03();
        GUI.color = new Color(0f, 0f, 0f, 0.6f);
        GUI.Box(new Rect(5, 5, 320, 80), GuiControls.NoContent(), watermark);
        GUI.color = restoreColor;

        GUIStyle myStyle = new GUIStyle();
        myStyle.fontSize = 14;
        myStyle.normal.textColor = Holder0572.Instance01();
        Holder095.Iota(myStyle, true);

        // Shows the reciprocal of the smoothed value. For example, an average of 0.02 displays 50.
        int fps = Mathf.RoundToInt(1f / FPS);
        int playerCount = SizeOf.PlayerCount(PlayerArrayOf.List(PlayerListOf.Manager(CurrentPlayerManager.Get())));

        GUI.Label(new Rect(25, 17, 300, 30),
            $"{Strings.Instance01(663840)}{playerCount}{Strings.Instance01(663876)}{fps}{Strings.Instance01(663888)}",
            myStyle);
        GUI.Label(new Rect(25, 37, 300, 30), Strings.Instance01(663902) + status + Strings.Instance01(663924), myStyle);
        GUI.Label(new Rect(25, 57, 300, 30), "Date", myStyle);
    }


    /// <summary>
    /// Builds the stripe texture the first time it is needed, then flips the flag on every call.
    /// </summary>
    public static void ToggleBlink()
    {
        if (redLaserTexture == null)
        {
            drawCross();
        }

        BlinkState = !BlinkState;
    }

    /// <summary>
    /// A press inside the top 30-pixel strip starts a drag. Each later drag event moves the window
    /// by the distance between the pointer and the point first pressed. Any mouse-up clears the
    /// flag. Handled events are consumed, so other controls do not also react to them.
    /// </summary>
    private static void HandleDrag()
    {
        Event e = Event.current;

        Rect dragArea = new Rect(0, 0, windowRect.width, 30);
        if (e.type == EventType.MouseDown && dragArea.Contains(e.mousePosition))
        {
            isDragging = true;
            dragOffset = e.mousePosition;
            e.Use();
        }

        if (isDragging && e.type == EventType.MouseDrag)
        {
            windowRect.position += e.mousePosition - dragOffset;
            e.Use();
        }

        if (e.type == EventType.MouseUp)
        {
            isDragging = false;
        }
    }
    
    /// <summary>
    /// Draws the 15-pixel handle in the bottom-right corner, using the stripe texture when it
    /// exists and WhiteTexture.Get otherwise, then handles resizing.
    /// </summary>
    private static void drawRedBorder()
    {
        Event e = Event.current;

        Rect resizeArea = new Rect(windowRect.width - 15, windowRect.height - 15, 15, 15);
        if (redLaserTexture != null)
        {
            Graphics.DrawTexture(resizeArea, redLaserTexture);
        }
        else
        {
            Graphics.DrawTexture(resizeArea, WhiteTexture.Get());
        }

        if (e.type == EventType.MouseDown && resizeArea.Contains(e.mousePosition))
        {
            isResizing = true;
            initialMousePos = e.mousePosition;
            e.Use();
        }

        if (isResizing && e.type == EventType.MouseDrag)
        {
            Vector2 dragAmount = e.mousePosition - initialMousePos;
            // Sizes never go below 300. For example, a width of 500 dragged by +20 becomes 520,
            // while dragging it by -250 gives max(300, 250) = 300.
            windowRect.width = Mathf.Max(300f, windowRect.width + dragAmount.x);
            windowRect.height = Mathf.Max(300f, windowRect.height + dragAmount.y);
            // The reference point is moved after each drag event, so every event adds only its own
            // movement instead of the total since the press.
            initialMousePos = e.mousePosition;
            e.Use();
        }

        if (e.type == EventType.MouseUp)
        {
            isResizing = false;
        }
    }

    /// <summary>
    /// Builds a 12 by 12 texture that starts fully transparent, then fills paired columns with a
    /// 70%-opaque white.
    /// </summary>
    private static void drawCross()
    {
        int thickness = 12;

        redLaserTexture = new Texture2D(thickness, thickness, TextureFormat.RGBA32, false);
        redLaserTexture.wrapMode = TextureWrapMode.Clamp;

        Color clear = new Color(0f, 0f, 0f, 0f);
        for (int row = 0; row < thickness; row++)
        {
            for (int col = 0; col < thickness; col++)
            {
                redLaserTexture.SetPixel(col, row, clear);
            }
        }

        Color stripe = new Color(1f, 1f, 1f, 0.7f);
        // With offset stepping 0, 3, 6, 9 and width 0 or 1, the columns are 11, 10, 8, 7, 5, 4, 2
        // and 1. Each is filled from the row equal to its index up to row 11, which gives a
        // stepped diagonal pattern with one-column gaps.
        for (int offset = 0; offset < thickness; offset += 3)
        {
            for (int width = 0; width < 2; width++)
            {
                int col = thickness - offset - width - 1;
                if (col < 0 || col >= thickness)
                {
                    continue;
                }

                for (int row = col; row < thickness; row++)
                {
                    if (row >= 0 && row < thickness)
                    {
                        redLaserTexture.SetPixel(col, row, stripe);
                    }
                }
            }
        }
        
        // Apply uploads the SetPixel changes to the GPU. Without it the texture would draw with
        // its old contents.
        redLaserTexture.Apply();
    }

    /// <summary>
    /// Returns immediately, with a warning, when Exists.GameObject rejects the quick-menu
    /// object. Otherwise it hides the background and its top decoration and then calls
    /// EventLogger.Instance08.
    /// </summary>
    internal static IEnumerator HidePanelsRoutine()
    {
        if (!Exists.GameObject(GameObject.Find("UserInterface/QuickMenu")))
        {
            Logger.Msg("UserInterface/QuickMenu isn't active!", LType.Warning);
            yield break;
        }

        try
        {
            Logger.Msg("Attempting to initialize QuickMenu...", LType.Info);
        
            GameObject background = GameObject.Find("UserInterface/QuickMenu/QuickMenu_NewElements/_Background");
            GameObject decoration = GameObject.Find("UserInterface/QuickMenu/QuickMenu_NewElements/_Background_TopDecoration");
            if (background != null) { background.SetActive(false); }
            if (decoration != null) { decoration.SetActive(false); }

            EventLogger.Instance08();
            Logger.Msg("QuickMenu initialized successfully", LType.Info);
        }
        catch (Exception ex)
        {
            Logger.Msg("[Obsatia] QuickMenu Error: " + Holder0312.Instance03(ex), LType.Error);
        }
    }

    /// <summary>
    /// Gives up at once if the parent is absent. If the parent exists, it polls once per frame
    /// until the named child appears, then passes the child's Image and a decoration's Image to
    /// Holder103.Instance.
    /// </summary>
    internal static IEnumerator AvatarRoutine()
    {
        GameObject background = GameObject.Find(Strings.Instance01(678024));
        if (background == null)
        {
            yield break;
        }

        while (background.transform.Find(Strings.Instance01(678166)) == null)
        {
            yield return null;
        }

        try
        {
            Transform panel = background.transform.Find(Strings.Instance01(678166));
            if (panel != null)
            {
                Holder103.Instance(panel.GetComponent<Image>());
            }

            GameObject decoration = GameObject.Find(Strings.Instance01(678186));
            if (decoration != null)
            {
                Holder103.Instance(decoration.GetComponent<Image>());
            }

            Logger.Msg("Social Menu fixed", LType.Info);
        }
        catch (Exception ex)
        {
            Logger.Msg("[Obsatia] Failed to fixup social menu: " + Holder0312.Instance03(ex), LType.Error);
        }
    }

    /// <summary>
    /// Polls once per frame until the background exists. Each child lookup uses null-conditional
    /// access, so a missing child is skipped instead of stopping the other recolours.
    /// </summary>
    internal static IEnumerator LabelColorRoutine()
    {
        while (GameObject.Find(Strings.Instance01(678024)) == null)
        {
            yield return null;
        }

        GameObject background = GameObject.Find(Strings.Instance01(678024));
        try
        {
            TextMeshProUGUIEx nameText = background.transform
                .Find("_Avatar & Light/QuickMenuOpenButton/OpenMenu (1)/NameText")?.GetComponent<TextMeshProUGUIEx>();
            TextMeshProUGUIEx buttonText = background.transform
                .Find("_Avatar & Light/QuickMenuOpenButton/OpenMenu (1)/ButtonText")?.GetComponent<TextMeshProUGUIEx>();
            TextMeshProUGUIEx titleText = background.transform
                .Find("_Avatar & Light/Title/TitleText")?.GetComponent<TextMeshProUGUIEx>();
            Image buttonIcon = background.transform
                .Find("_Avatar & Light/QuickMenuOpenButton/OpenMenu (1)/ButtonIcon")?.GetComponent<Image>();
            Image titleBorder = background.transform
                .Find("_Avatar & Light/Title/TitleBorder")?.GetComponent<Image>();
            Color labelColor = Holder0572.Instance06();

            if (nameText != null) nameText.color = labelColor;
            if (buttonText != null) buttonText.color = labelColor;
            if (titleText != null) titleText.color = labelColor;
            // The button icon gets a different colour (Holder0572.Instance01) from the text and
            // border.
            if (buttonIcon != null) buttonIcon.color = Holder0572.Instance01();
            if (titleBorder != null) titleBorder.color = labelColor;

            Logger.Msg("Main menu button colors changed", LType.Info);
        }
        catch (Exception ex)
        {
            Logger.Msg("[Obsatia] Failed to change QuickMenu open button colors: " + Holder0312.Instance03(ex), LType.Error);
        }
    }

    /// <summary>
    /// Waits for the notification bar, then recolours it, hides the left quick-action button and
    /// moves the right one. Errors are logged as warnings, not errors.
    /// </summary>
    internal static IEnumerator FadeGraphicsRoutine()
    {
        while (GameObject.Find("UserInterface/QuickMenu/QuickMenu_NewElements/_Background/NotificationBar") == null)
        {
            yield return null;
        }

        try
        {
            GameObject notificationBar = GameObject.Find("UserInterface/QuickMenu/QuickMenu_NewElements/_Background/NotificationBar");
            // The object is looked up again after the wait, and the routine stops if this second
            // lookup returns nothing.
            if (notificationBar == null) yield break;

            Image image = notificationBar.GetComponent<Image>();
            if (image != null && SpriteLibrary.SeventhIcon != null)
            {
                image.sprite = SpriteLibrary.SeventhIcon;
                PlayerStateSetter.Item11(image, 0.7f);
                image.color = Holder0572.Instance01();
                Holder004.Secondary(image, Holder0572.Instance01());
            }

            Graphic graphic = notificationBar.GetComponent<Graphic>();
            if (graphic != null)
            {
                graphic.color = Holder0572.Instance01();
            }

            GameObject leftButton = GameObject.Find(
                "UserInterface/QuickMenu/QuickMenu_NewElements/_Background/QuickActions/Button_DirectAccessLeft");
            if (leftButton != null)
            {
                leftButton.SetActive(false);
            }

            GameObject rightButton = GameObject.Find(
                "UserInterface/QuickMenu/QuickMenu_NewElements/_Background/QuickActions/Button_DirectAccessRight");
            if (rightButton != null)
            {
                TransformSetter.Item02(rightButton.transform, new Vector3(0f, 100f, 0f));
            }

            Logger.Msg("Notification bar colors changed", LType.Info);
        }
        catch (Exception ex)
        {
            Logger.Msg("[Obsatia] Failed to change Notification Bar colors: " + Holder0312.Instance03(ex), LType.Warning);
        }
    }

    /// <summary>
    /// Polls once per frame until StateHolder020.Current returns an object, then stores
    /// ValueExtractor.Item19 of it as the status that the overlay shows.
    /// </summary>
    internal static IEnumerator LogStatusRoutine()
    {
        while (StateHolder020.Current() == null)
        {
            yield return null;
        }

        StatusText = ValueExtractor.Item19(StateHolder020.Current());
        Logger.Msg($"Local Rank: {StatusText}", LType.Info);
    }

    /// <summary>
    /// Yields its setup steps one after another, so each step runs only after the one before it has
    /// finished. It stops early after EventLogger.Instance10 when StateHolder065.Second returns
    /// true.
    /// </summary>
    public static IEnumerator RunSetupSequence()
    {
        EventLogger.BeforeSetup();
        yield return Holder037.Primary();

        if (StateHolder065.Second())
        {
            EventLogger.Instance10();
            yield break;
        }

        Holder0732.Instance01(Holder037.Secondary());
        EventLogger.Instance11();
        yield return Holder037.Tertiary();

        yield return Holder037.Alpha();

        Logger.Msg(Strings.Instance01(679702), LType.Info);
        // Both the shared object and the component found from it must exist before
        // StateHolder070.Current is queried.
        while (GameObjectRef.Shared() == null || ComponentTarget.Shared(GameObjectRef.Shared()) == null)
        {
            yield return null;
        }

        bool isAuthed = StateHolder070.Current(GameObjectRef.Shared());
        Logger.Msg("Is Authed in method: " + (isAuthed ? Strings.Instance01(679832) : Strings.Instance01(679814)) +
                   Strings.Instance01(679840), LType.Info);

        // Holder037.Beta runs only when that check returns false. Otherwise a message is logged
        // and the sequence continues with Gamma and Delta.
        if (!isAuthed)
        {
            yield return Holder037.Beta();
        }
        else
        {
            Logger.Msg(Strings.Instance01(679854), LType.Info);
        }

        yield return Holder037.Gamma();

        yield return Holder037.Delta();

        EventLogger.Instance12();
        EventLogger.Instance13();
        EventLogger.AfterSetup();
        Logger.Msg(Strings.Instance01(679982), LType.Info);
    }

    /// <summary>
    /// Polls once per frame until both the MainCamera value and the named object exist, then
    /// logs a message.
    /// </summary>
    internal static IEnumerator CleanupRoutine()
    {
        Logger.Msg("Starting Avatar UI Rainbow Coroutine...", LType.Info);
        while (MainCamera.Get() == null || GameObject.Find(Strings.Instance01(202)) == null)
        {
            yield return null;
        }

        Logger.Msg(Strings.Instance01(680124), LType.Info);
    }
}
