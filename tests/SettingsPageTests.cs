/*
 * Tests the toggles that OverlayMenu.BuildMenu puts on the main panel. Each toggle is restored
 * from its saved value when the menu is built. Changing a toggle saves it, sets its flag and logs
 * a notice, and the first toggle also highlights remote players. Restart starts a fresh world but
 * puts Obsatia.Main.folderPath back, so saved values carry into the next BuildMenu.
 */
using App.Ui;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsPageTests
{
    static string S(int id) => StandInGame.S(id);

    /// <summary>
    /// Finds a toggle on OverlayMenu.MainPanel by the child name that S(id) gives.
    /// </summary>
    static Toggle Toggle(int id) => ((Transform)OverlayMenu.MainPanel).Find(S(id)).GetComponent<Toggle>();

    /// <summary>A fresh world (as after a restart) that keeps the plug-in's folder.</summary>
    static StandInGame Restart(string folder)
    {
        StandInGame game = TestWorld.Fresh();
        // Restoring the folder after Fresh is what lets the next BuildMenu read what the earlier
        // toggles wrote.
        Obsatia.Main.folderPath = folder;
        return game;
    }

    [Fact]
    public void BuildMenuRestoresAToggledValueAfterARestart()
    {
        TestWorld.Fresh();
        string folder = Obsatia.Main.folderPath;
        OverlayMenu.BuildMenu();
        Assert.False(Toggle(672342).isOn);
        Assert.False(PlayerHighlighter.highlightsEnabled);

        // Turning it on saves the value that the rebuilt menu below restores.
        Toggle(672342).isOn = true;

        Restart(folder);
        OverlayMenu.BuildMenu();
        Assert.True(PlayerHighlighter.highlightsEnabled);
        Assert.True(Toggle(672342).isOn);
    }

    [Fact]
    public void TogglesSaveTheirKeysSetFlagsPostNoticesAndHighlightRemotePlayers()
    {
        StandInGame game = TestWorld.Fresh();
        string folder = Obsatia.Main.folderPath;
        // Values written before BuildMenu are the ones it reads while building.
        LogChannel file = LogChannel.Load();
        file.Write(S(672274), "yes");
        file.Write(S(672298), "True");
        OverlayMenu.BuildMenu();
        // Unreadable and missing values give false; a saved True is restored.
        Assert.False(PlayerHighlighter.highlightsEnabled);
        // The second toggle's restored True shows up as OverlayHidden.
        Assert.True(PlayerNameOverlay.OverlayHidden);
        Assert.False(PlayerNameOverlay.ShowPlayerNames);
        Assert.Equal(new[] { false, true, false }, new[] { Toggle(672342).isOn, Toggle(672428).isOn, Toggle(672512).isOn });

        var renderers = new Renderer[3];
        VRC.Player[] players = { game.LocalPlayer, game.RemotePlayers[0], game.RemotePlayers[1] };
        for (int i = 0; i < 3; i++)
        {
            // Each player gets an avatar loaded before joining so that its renderer can be checked
            // for a highlight.
            GameObject avatar = StandInGame.Avatar("Avatar" + i, 0, 10);
            players[i].prop_VRCPlayer_0.prop_VRCAvatarManager_0.LoadAvatar(avatar, null);
            game.Players.AddPlayer(players[i]);
            renderers[i] = avatar.GetComponentInChildren<Renderer>();
        }

        Toggle(672342).isOn = true;
        Assert.True(PlayerHighlighter.highlightsEnabled);
        // Only the two remote players' renderers are highlighted, not the local player's.
        Assert.Equal(new[] { false, true, true }, System.Array.ConvertAll(renderers, HighlightsFX.IsHighlighted));
        // The notice names the toggle along with the string from S(665122), which every toggle
        // turned on in this test logs; turning off logs S(665096).
        Assert.Contains(TestWorld.Log, l => l.Contains(S(672342)) && l.Contains(S(665122)));

        Toggle(672342).isOn = false;
        Assert.False(PlayerHighlighter.highlightsEnabled);
        // Turning the toggle off removes every highlight.
        Assert.DoesNotContain(renderers, HighlightsFX.IsHighlighted);
        Assert.Contains(TestWorld.Log, l => l.Contains(S(672342)) && l.Contains(S(665096)));

        Toggle(672428).isOn = false;
        Toggle(672512).isOn = true;
        Assert.False(PlayerNameOverlay.OverlayHidden);
        Assert.True(PlayerNameOverlay.ShowPlayerNames);
        Assert.Contains(TestWorld.Log, l => l.Contains(S(672428)) && l.Contains(S(665096)));
        Assert.Contains(TestWorld.Log, l => l.Contains(S(672512)) && l.Contains(S(665122)));

        Restart(folder);
        OverlayMenu.BuildMenu();
        // After the restart each toggle and flag matches its last change: highlight off, overlay
        // off, names on.
        Assert.Equal(new[] { false, false, true }, new[] { Toggle(672342).isOn, Toggle(672428).isOn, Toggle(672512).isOn });
        Assert.Equal(new[] { false, false, true }, new[] { PlayerHighlighter.highlightsEnabled, PlayerNameOverlay.OverlayHidden, PlayerNameOverlay.ShowPlayerNames });
    }
}
