/*
 * Tests PlayerExtensions.Nameplate. A joining player gets one container under its nameplate
 * contents, and repeated PruneInstances calls first build and then refresh a text line in it.
 * Destroyed players drop out of the registry, and a nameplate that already holds the mark is
 * skipped. The private static Instances list is read by reflection and cleared in Reset so that
 * counts start from zero in each test. The helpers walk each player's transform tree by path to
 * find the contents, containers and cloned labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Ui;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StandInGame;
using Nameplate = App.Ui.PlayerExtensions.Nameplate;

public class NameplateTests
{
    const BindingFlags Statics = BindingFlags.NonPublic | BindingFlags.Static;
    /// <summary>
    /// Reads the private static Instances registry by reflection: OnPlayerJoin adds to it and
    /// PruneInstances removes gone players from it.
    /// </summary>
    static List<Nameplate> Instances => (List<Nameplate>)typeof(Nameplate).GetField("Instances", Statics).GetValue(null);

    static StandInGame Reset()
    {
        StandInGame game = TestWorld.Fresh();
        Instances.Clear();
        return game;
    }

    /// <summary>
    /// Lists the direct children of t in index order.
    /// </summary>
    static IEnumerable<Transform> Kids(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild);
    static Transform Contents(VRC.Player p) => p.transform.Find("Nameplate/" + S(676580));
    /// <summary>
    /// Containers are the children of the contents whose names start with the string from
    /// S(676600).
    /// </summary>
    static Transform[] Containers(VRC.Player p) => Kids(Contents(p)).Where(t => t.name.StartsWith(S(676600))).ToArray();
    /// <summary>
    /// Returns null until a label has been cloned into the box.
    /// </summary>
    static TextMeshProUGUI Label(Transform box) => box.Find(S(684558) + "(Clone)")?.GetComponent<TextMeshProUGUI>();

    /// <summary>
    /// Calls PruneInstances repeatedly; the refresh test uses these call counts as ticks.
    /// </summary>
    static void Prune(int calls)
    {
        for (int i = 0; i < calls; i++)
            Nameplate.PruneInstances();
    }

    [Fact]
    public void EachJoiningPlayerGetsOneContainerAtTheSameHeight()
    {
        StandInGame game = Reset();
        VRC.Player[] players = { game.LocalPlayer, game.RemotePlayers[0], game.RemotePlayers[1] };
        // The handler is attached only around the three AddPlayer calls and removed in finally so
        // no later test sees it.
        PlayerManager.OnPlayerJoined += Nameplate.OnPlayerJoin;
        try { foreach (VRC.Player p in players) game.Players.AddPlayer(p); }
        finally { PlayerManager.OnPlayerJoined -= Nameplate.OnPlayerJoin; }
        TestWorld.Frames(1);

        // Each player must have exactly one container, at local height 57.
        Assert.Equal(new[] { 57f, 57f, 57f }, players.Select(p => Containers(p).Single().localPosition.y));
        Assert.All(players, p => Assert.True(Containers(p)[0].gameObject.activeSelf && Containers(p)[0].childCount == 0));
        Assert.All(players.SelectMany(p => Kids(Contents(p)).Take(3)), t => Assert.Equal(Vector3.zero, t.localScale));
        Assert.Equal(3, Instances.Count);
    }

    [Fact]
    public void RefreshBuildsTheLineAfterTheTicksThenUpdatesItAndPruneDropsGonePlayers()
    {
        StandInGame game = Reset();
        VRC.Player a = game.RemotePlayers[0], b = game.RemotePlayers[1];
        Nameplate.OnPlayerJoin(a);
        Nameplate.OnPlayerJoin(b);
        TestWorld.Frames(1);
        Transform box = Containers(a)[0];
        // Builds the expected text from platform, marker, rank and ping pieces, with the rank
        // color taken from the player's APIUser as an RGB hex string.
        string Line(string platform, string marker, string rank, string ping) => S(9366) + platform + S(676942) + ping + S(676942) + S(5912)
            + ColorUtility.ToHtmlStringRGB(a.prop_APIUser_0.rankColor) + S(5930) + marker + rank + S(5936) + S(676924);

        // 31 calls are not enough to build the label; 59 more, 90 in all, are.
        Prune(31);
        Assert.Null(Label(box));
        Prune(59);
        Assert.Equal(Line(S(676746), "", S(676876), "42"), Label(box).text);

        // Changes the mobile, friend, master and VR flags and the ping, so another 90 calls must
        // show a new platform, marker, rank and ping 7.
        a.prop_APIUser_0.IsOnMobile = a.prop_APIUser_0.isFriend = a.prop_VRCPlayerApi_0.isMaster = a.prop_VRCPlayerApi_0.inVR = true;
        a.prop_PlayerNet_0.ping = 7;
        Prune(90);
        Assert.Equal(Line(S(676810), S(676930), S(676886) + S(676904), "7"), Label(box).text);
        // The update rewrites the existing label instead of adding a second child.
        Assert.Equal(1, box.childCount);

        // Once b's object is destroyed, a single prune call drops its entry and leaves only a.
        UnityEngine.Object.DestroyImmediate(b.gameObject);
        Prune(1);
        Assert.Same(a, Instances.Single().GetPlayer());
    }

    [Fact]
    public void ANameplateAlreadyHoldingTheMarkIsSkipped()
    {
        VRC.Player marked = Reset().RemotePlayers[1];
        // An object with the mark's name is placed under the nameplate before the join.
        Make(S(676504), marked.transform.Find("Nameplate"));

        Nameplate.OnPlayerJoin(marked);

        Assert.Empty(Containers(marked));
        Assert.Empty(Instances);
    }

    [Fact]
    public void ToNameplateIsNotRegisteredAndLabelsAndBadgesCloneTheTemplates()
    {
        VRC.Player p = Reset().RemotePlayers[0];
        var template = p.transform.Find("Nameplate/" + S(684558)).GetComponent<TextMeshProUGUI>();
        template.color = Color.red;
        template.enabled = false;
        // ToNameplate wraps the player without registering it, and a non-player argument throws
        // InvalidCastException.
        Nameplate plate = p.ToNameplate();
        Assert.Empty(Instances);
        Assert.Throws<InvalidCastException>(() => "x".ToNameplate());

        // The template was made red and disabled, yet the label comes out white and enabled, so
        // CreateLabel sets both itself.
        TextMeshProUGUI text = plate.CreateLabel("hi").GetText();
        Assert.Same(plate.GetTarget(), text.transform.parent);
        Assert.True(text.text == "hi" && text.enabled && text.color == Color.white);

        Sprite one = new(), two = new();
        // With one sprite the badge's second image child stays inactive; with two it is active and
        // shows the second sprite.
        Transform plain = plate.CreateBadge(one).GetRoot(), pair = plate.CreateBadge(one, two).GetRoot();
        Assert.Same(one, plain.GetComponent<Image>().sprite);
        Assert.False(plain.Find(S(684702)).gameObject.activeSelf);
        Assert.Same(two, pair.Find(S(684702)).GetComponent<Image>().sprite);
        Assert.True(pair.Find(S(684702)).gameObject.activeSelf);
    }
}
