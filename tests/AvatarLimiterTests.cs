/*
 * Tests for ComponentStripper, whose static switches decide what ProcessAvatar takes from an
 * avatar: components past a per-type cap, objects with listed names or shaders, and renderers past
 * a triangle total or a renderer count. Start resets every switch before each test, since they
 * persist, and each test turns on only what it checks. Removed components are checked after one
 * frame has run. A trimmed avatar is reported by one warning naming the avatar and its player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Ui;
using UnityEngine;
using VRC.Core;
using Xunit;
using static StandInGame;

public class AvatarLimiterTests
{
    /// <summary>
    /// Each pair is a component type and how many of it are kept when that type's switch is on;
    /// with 20 for AudioSource, an avatar with 21 keeps the first 20 and loses the 21st.
    /// </summary>
    static readonly (Type Kind, int Cap)[] Caps = { (typeof(AudioSource), 20), (typeof(Light), 40), (typeof(ParticleSystem), 150), (typeof(Animator), 80), (typeof(BoxCollider), 50), (typeof(Rigidbody), 30), (typeof(Cloth), 30) };

    static VRCPlayer Start()
    {
        StandInGame game = TestWorld.Fresh();
        ComponentStripper.RemoveAudioSources = ComponentStripper.RemoveLights = ComponentStripper.RemoveParticleSystems = ComponentStripper.RemoveAnimators
            = ComponentStripper.RemoveColliders = ComponentStripper.RemoveRigidbodies = ComponentStripper.RemoveCloths = ComponentStripper.DestroyGameObjects = false;
        // These three start on; the walk test later turns DeactivateOnKill off and sees a listed
        // object deactivated rather than destroyed.
        ComponentStripper.SkipMeshFilterCheck = ComponentStripper.EnableTransformWalk = ComponentStripper.DeactivateOnKill = true;
        return game.RemotePlayers[0].prop_VRCPlayer_0;
    }

    static Renderer Add(GameObject parent, int triangles, bool skinned)
    {
        GameObject go = Make("R", parent);
        // Three indices per triangle, so 150000 triangles give an index array of 450000.
        var mesh = new Mesh { triangles = new int[triangles * 3] };
        if (skinned)
        {
            var s = go.AddComponent<SkinnedMeshRenderer>();
            s.sharedMesh = mesh;
            return s;
        }
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        return go.AddComponent<MeshRenderer>();
    }

    [Fact]
    public void LoadedAvatarIsTrimmedAndLoggedOnce()
    {
        VRCPlayer player = Start();
        ComponentStripper.RemoveAudioSources = ComponentStripper.DestroyGameObjects = true;
        GameObject avatar = Avatar("Av", 25, 250000, S(13854));
        // The handler is attached only around this load, and removed in finally, because
        // OnAvatarLoaded is static and would otherwise run on later tests' avatars.
        VRCAvatarManager.OnAvatarLoaded += ComponentStripper.ProcessAvatar;
        try { player.prop_VRCAvatarManager_0.LoadAvatar(avatar, new ApiAvatar { name = "Cat" }); }
        finally { VRCAvatarManager.OnAvatarLoaded -= ComponentStripper.ProcessAvatar; }
        TestWorld.Frames(1);

        Assert.NotNull(avatar.transform.Find("Audio19").GetComponent<AudioSource>());
        Assert.Null(avatar.transform.Find("Audio20").GetComponent<AudioSource>());
        Assert.Equal(20, avatar.GetComponentsInChildren<AudioSource>(true).Length);
        Assert.Empty(avatar.GetComponentsInChildren<Renderer>(true));
        Assert.Null(avatar.transform.Find(S(13854)));
        // Exactly one warning, with the ApiAvatar's name and the player's name between fixed
        // pieces of text.
        Assert.Equal(new[] { $"[Warning] {S(13768)}Cat{S(13826)}Remote One" }, TestWorld.Log);
    }

    [Fact]
    public void MissingAvatarAndFriendsAreLeftAloneAndMissingNamesFallBack()
    {
        VRCPlayer player = Start();
        ComponentStripper.RemoveAudioSources = true;
        GameObject avatar = Avatar("Av", 25, 0);
        ComponentStripper.ProcessAvatar(null, null, player);
        ComponentStripper.ProcessAvatar(avatar, new ApiAvatar(), Player("Pal", "usr_pal", "User", true).prop_VRCPlayer_0);
        TestWorld.Frames(1);
        // Neither the null avatar nor the second player's avatar was trimmed: all 25 audio sources
        // remain and nothing is logged.
        Assert.Equal(25, avatar.GetComponentsInChildren<AudioSource>(true).Length);
        Assert.Empty(TestWorld.Log);

        // With no ApiAvatar and a player named null, the warning puts fixed fallback texts where
        // the two names go.
        ComponentStripper.ProcessAvatar(avatar, null, Player(null, "usr_x", "User", false).prop_VRCPlayer_0);
        Assert.Equal(new[] { $"[Warning] {S(13768)}{S(13704)}{S(13826)}{S(13736)}" }, TestWorld.Log);
    }

    [Fact]
    public void EachSwitchKeepsTheFirstComponentsUpToItsCap()
    {
        VRCPlayer player = Start();
        GameObject over = new("Over"), at = new("At");
        List<Component>[] Fill(GameObject a, int extra) => Caps.Select(c => Enumerable.Range(0, c.Cap + extra).Select(_ => Make("C", a).AddComponent(c.Kind)).ToList()).ToArray();
        var overs = Fill(over, 1);
        var ats = Fill(at, 0);
        ComponentStripper.ProcessAvatar(over, null, player);
        TestWorld.Frames(1);
        Assert.All(overs, l => Assert.All(l, c => Assert.True(c != null)));

        ComponentStripper.RemoveAudioSources = ComponentStripper.RemoveLights = ComponentStripper.RemoveParticleSystems = ComponentStripper.RemoveAnimators
            = ComponentStripper.RemoveColliders = ComponentStripper.RemoveRigidbodies = ComponentStripper.RemoveCloths = true;
        ComponentStripper.ProcessAvatar(over, null, player);
        ComponentStripper.ProcessAvatar(at, null, player);
        TestWorld.Frames(1);
        for (int i = 0; i < Caps.Length; i++)
        {
            // overs[i][^1] is the one component past the cap and the only one removed; ats[i]
            // holds exactly the cap and keeps all.
            Assert.True(overs[i].Take(Caps[i].Cap).All(c => c != null) && overs[i][^1] == null, Caps[i].Kind.Name);
            Assert.All(ats[i], c => Assert.True(c != null));
        }
    }

    [Fact]
    public void WalkHandsListedNamesAndShadersToKillWhichDeactivatesWhenDeactivateOnKillIsFalse()
    {
        VRCPlayer player = Start();
        GameObject avatar = Avatar("Av", 0, 10, S(13854), "Hat");
        GameObject named = avatar.transform.Find(S(13854)).gameObject, hat = avatar.transform.Find("Hat").gameObject;
        ComponentStripper.ProcessAvatar(avatar, null, player);
        Assert.True(named.activeSelf);

        ComponentStripper.DestroyGameObjects = true;
        ComponentStripper.DeactivateOnKill = false;
        ComponentStripper.ProcessAvatar(avatar, null, player);
        TestWorld.Frames(1);
        // named survives the frame, so with DeactivateOnKill false it was only deactivated; its
        // sibling and the root stay active.
        Assert.True(named != null && !named.activeSelf && avatar.activeSelf && hat.activeSelf);

        // A listed shader matches the renderer's object and every ancestor, the avatar's root included.
        GameObject glow = Add(Make("Glow", avatar), 1, false).gameObject;
        glow.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find(S(14702)));
        named.SetActive(true);
        // With both switches off, neither the listed name nor the shader leads to any
        // deactivation.
        ComponentStripper.SkipMeshFilterCheck = ComponentStripper.EnableTransformWalk = false;
        ComponentStripper.ProcessAvatar(avatar, null, player);
        Assert.True(named.activeSelf && glow.activeSelf && avatar.activeSelf);

        ComponentStripper.EnableTransformWalk = true;
        ComponentStripper.ProcessAvatar(avatar, null, player);
        Assert.True(named.activeSelf && hat.activeSelf);
        // glow is the renderer's object R; its parent Glow and the avatar root are deactivated
        // with it, while the listed name is not this time.
        Assert.False(glow.activeSelf || glow.transform.parent.gameObject.activeSelf || avatar.activeSelf);
    }

    [Fact]
    public void HeavyRendererRuleFollowsTheRunningTotalAndTheRendererCount()
    {
        VRCPlayer player = Start();
        GameObject avatar = new("Av"), many = new("Many");
        // Four of 150000 then one of 100000, skinned at even indices; the total is 600000 before
        // the fifth, the only one removed though smallest.
        Renderer[] five = new[] { 150000, 150000, 150000, 150000, 100000 }.Select((n, i) => Add(avatar, n, i % 2 == 0)).ToArray();
        // 401 mesh renderers with no MeshFilter or mesh; only the 401st is removed, so the count
        // rule keeps the first 400.
        Renderer[] counted = Enumerable.Range(0, 401).Select(_ => (Renderer)Make("R", many).AddComponent<MeshRenderer>()).ToArray();
        ComponentStripper.ProcessAvatar(avatar, null, player);
        ComponentStripper.ProcessAvatar(many, null, player);
        TestWorld.Frames(1);
        Assert.Equal(new[] { true, true, true, true, false }, five.Select(r => r != null));
        Assert.True(counted.Take(400).All(r => r != null) && counted[400] == null);

        var skinned = new GameObject("S").AddComponent<SkinnedMeshRenderer>();
        Assert.Equal(0, ComponentStripper.CountTriangles(skinned));
        skinned.sharedMesh = new Mesh { triangles = new int[37] };
        // 37 indices give 37 / 3 = 12 triangles in integer division; a skinned renderer with no
        // mesh counts 0.
        Assert.Equal(12, ComponentStripper.CountTriangles(skinned));
    }
}
