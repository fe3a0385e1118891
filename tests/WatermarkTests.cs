using System.Linq;
using System.Reflection;
using App.Ui;
using StandIn;
using UnityEngine;
using Xunit;

public class WatermarkTests
{
    /// <summary>
    /// Reads a private static field by name. If the name is wrong, GetField returns null and the
    /// read throws.
    /// </summary>
    private static T Private<T>(string name) => (T)typeof(OverlayController).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

    [Fact]
    public void OverlayDrawsTheBoxWithPlayerCountFpsAndStatus()
    {
        StandInGame game = TestWorld.Fresh();
        game.Players.AddPlayer(game.LocalPlayer);
        game.Players.AddPlayer(game.RemotePlayers[0]);
        OverlayController.StatusText = "Known User";
        // Never on an object: frames must not run its Start, which starts the checks.
        var overlay = new OverlayController();
        // A 0.03 s frame followed by one Update moves the FPS field a tenth of the way toward
        // 0.03. Starting from a value f, the new value is f + (0.03 − f) × 0.1.
        Engine.Frame(0.03f);
        float before = Private<float>("FPS");
        overlay.Update();
        Assert.Equal(before + (0.03f - before) * 0.1f, Private<float>("FPS"), 6);

        Engine.Frame(0.02f);
        // Three hundred updates at 0.02 s bring the smoothed value to about 0.02. The label shows
        // 1 / 0.02 = 50.
        for (int i = 0; i < 300; i++)
            overlay.Update();
        Engine.Drawn.Clear();
        // OnGUI runs with a Repaint event as the current event. The event is cleared afterwards so
        // no later test sees it.
        Event.current = new Event { type = EventType.Repaint };
        overlay.OnGUI();
        Event.current = null;

        Assert.Equal(new[] { "Box", "Label", "Label", "Label" }, Engine.Drawn.Select(d => d.Kind));
        Assert.Equal(new Rect(5, 5, 320, 80), Engine.Drawn[0].Rect);
        Assert.Equal(new Color(0f, 0f, 0f, 0.6f), Engine.Drawn[0].Color);
        Assert.Equal(Color.white, Engine.Drawn[1].Color);
        // The two players added above give the count of 2.
        Assert.Equal($"{Strings.Get(663840)}2{Strings.Get(663876)}50{Strings.Get(663888)}", Engine.Drawn[1].Text);
        Assert.Equal(Strings.Get(663902) + "Known User" + Strings.Get(663924), Engine.Drawn[2].Text);
        // Labels start 12 below the box's top edge at y 5 and are spaced 20 apart: 17, 37 and 57.
        Assert.Equal(new[] { 17f, 37f, 57f }, Engine.Drawn.Skip(1).Select(d => d.Rect.y));
    }

    [Fact]
    public void ToggleBlinkBuildsTheStripeTextureOnceAndFlipsTheFlag()
    {
        // BlinkState is static and may already have been changed by another test. So the test
        // compares against its starting value rather than a fixed one.
        bool state = OverlayController.BlinkState;
        OverlayController.ToggleBlink();
        var texture = Private<Texture2D>("redLaserTexture");
        Assert.Equal(!state, OverlayController.BlinkState);
        OverlayController.ToggleBlink();

        // The second toggle reuses the texture built by the first.
        Assert.Same(texture, Private<Texture2D>("redLaserTexture"));
        Assert.Equal(state, OverlayController.BlinkState);
        // In the 12×12 texture, a pixel is white at 0.7 alpha only in these columns and where row
        // ≥ col; every other pixel is clear. This forms pairs of stripe columns separated by the
        // empty columns 0, 3, 6 and 9.
        int[] columns = { 11, 10, 8, 7, 5, 4, 2, 1 };
        for (int col = 0; col < 12; col++)
            for (int row = 0; row < 12; row++)
                Assert.Equal(columns.Contains(col) && row >= col ? new Color(1f, 1f, 1f, 0.7f) : Color.clear, texture.GetPixel(col, row));
    }
}
