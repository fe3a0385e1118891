/*
 * Drives DebugGui through Engine frames and hand-built Event values. The first test checks where
 * the registered toggles are drawn, what a press flips and which notice is logged; the second
 * checks that a button runs on MouseDown only and which slider changes are reported. Clear empties
 * the static button, toggle and slider lists, so registrations from earlier tests are not drawn
 * again.
 */
using System.Linq;
using App.Ui;
using StandIn;
using UnityEngine;
using Xunit;

public class DebugPanelTests
{
    private static string S(int id) => StandInGame.S(id);

    private static void Clear()
    {
        DebugGui.Buttons.Clear();
        DebugGui.Toggles.Clear();
        DebugGui.Sliders.Clear();
    }

    private static void Press(float x, float y)
    {
        // The queued MouseDown is handled during the next frame's draw, which is why each press
        // runs one frame.
        Engine.QueueEvent(EventType.MouseDown, new Vector2(x, y));
        Engine.Frame();
    }

    [Fact]
    public void RegisteredTogglesAreDrawnAndAPressFlipsTheOverlayFlagsWithANotice()
    {
        TestWorld.Fresh();
        Clear();
        PlayerNameOverlay.OverlayHidden = false;
        PlayerNameOverlay.ShowPlayerNames = false;
        new GameObject("Gui").AddComponent<DebugGui>();
        EventLogger.Instance12(); // JobRunner.RegisterToggles, as the setup sequence calls it

        Engine.Frame();
        // Two toggles are drawn 35 apart from y 80, so the presses at y 90 and 125 land 10 into
        // each.
        Assert.Equal(new[] { 80f, 115f }, Engine.Drawn.Where(d => d.Kind == "Button").Select(d => d.Rect.y));
        Assert.Equal(S(672428) + S(677046), Engine.Drawn.First(d => d.Kind == "Button").Text);

        // Each press flips OverlayHidden and logs a three-second notice, with S(665122) after
        // turning it on and S(665096) after turning it off.
        Press(30, 90);
        Assert.True(PlayerNameOverlay.OverlayHidden);
        Assert.Equal($"[Info] {S(672428)} | {S(665122)} (3s)", TestWorld.Log[^1]);
        Press(30, 90);
        Assert.False(PlayerNameOverlay.OverlayHidden);
        Assert.Equal($"[Info] {S(672428)} | {S(665096)} (3s)", TestWorld.Log[^1]);
        // The second toggle sets ShowPlayerNames and leaves OverlayHidden as it was.
        Press(30, 125);
        Assert.True(PlayerNameOverlay.ShowPlayerNames);
        Assert.False(PlayerNameOverlay.OverlayHidden);
        Assert.Equal($"[Info] {S(684016)} | {S(665122)} (3s)", TestWorld.Log[^1]);
    }

    [Fact]
    public void ButtonRunsItsActionOnAPressAndSliderReportsOnlyChangesAboveAThousandth()
    {
        TestWorld.Fresh();
        Clear();
        int clicks = 0;
        // A Repaint draw does not click, a MouseDown inside the rect does, and a button with a
        // null action still marks the event Used without throwing.
        var button = new DebugGui.DebugButton("B", () => clicks++, 10);
        var silent = new DebugGui.DebugButton("N", null, 40);

        Event.current = new Event { type = EventType.Repaint };
        button.Draw();
        Assert.Equal(0, clicks);
        Event.current = new Event { type = EventType.MouseDown, mousePosition = new Vector2(30, 20) };
        button.Draw();
        Assert.Equal(1, clicks);
        Event.current = new Event { type = EventType.MouseDown, mousePosition = new Vector2(30, 50) };
        silent.Draw();
        Assert.Equal(EventType.Used, Event.current.type);
        Assert.Equal(1, clicks);

        var reported = new System.Collections.Generic.List<float>();
        // Creating the slider registers it in DebugGui.Sliders. The press at x 170 reports 7.5,
        // and the 0.01 drag changes the value by less than a thousandth, so nothing more is
        // reported.
        var slider = new DebugGui.DebugSlider("S", 5f, 0f, 10f, 100, reported.Add);
        Event.current = new Event { type = EventType.MouseDown, mousePosition = new Vector2(170f, 125f) };
        slider.Draw();
        Event.current = new Event { type = EventType.MouseDrag, mousePosition = new Vector2(170.01f, 125f) };
        slider.Draw();
        Assert.Equal(new[] { 7.5f }, reported);
        Assert.Same(slider, DebugGui.Sliders.Single());
        // Clearing Event.current keeps the hand-built event from reaching later code.
        Event.current = null;
    }
}
