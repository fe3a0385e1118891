/*
 * Tests for PageSpawner, which copies the avatar loaded on a player; Load puts an avatar on the
 * first remote player at a set position and rotation. Each SpawnPage call adds one root-level
 * clone to SpawnedObjects at the player's pose, with its Animator disabled. The head of an avatar
 * built by Avatar is set back to scale one on the clone only, while a plain Head child under a
 * bare Animator keeps its scale. DeactivateAll destroys the clones and leaves the original.
 */
using System.Linq;
using App.Ui;
using UnityEngine;
using VRC.Core;
using Xunit;
using static StandInGame;

public class AvatarCloneTests
{
    static VRCPlayer Load(StandInGame game, GameObject avatar)
    {
        VRCPlayer player = game.RemotePlayers[0].prop_VRCPlayer_0;
        // SpawnedObjects is a static list, so it is emptied before each test counts its clones.
        PageSpawner.SpawnedObjects.Clear();
        player.transform.position = new Vector3(1f, 2f, 3f);
        player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        player.prop_VRCAvatarManager_0.LoadAvatar(avatar, new ApiAvatar());
        return player;
    }

    [Fact]
    public void SpawnPageClonesTheAvatarWithItsHeadRestoredAtThePlayersPlace()
    {
        StandInGame game = TestWorld.Fresh();
        GameObject avatar = Avatar("Av", 0, 10);
        VRCPlayer player = Load(game, avatar);
        PageSpawner.SpawnPage(player);

        GameObject clone = PageSpawner.SpawnedObjects.Single();
        Assert.True(clone != avatar && clone.transform.parent == null);
        Assert.Equal("New User" + S(664904), clone.name);
        Assert.Equal(player.transform.position, clone.transform.position);
        Assert.Equal(player.transform.rotation, clone.transform.rotation);
        Assert.Equal(Vector3.one, clone.transform.Find("Hips/Head").localScale);
        Assert.NotEqual(Vector3.one, avatar.transform.Find("Hips/Head").localScale);
        Assert.False(clone.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void NonHumanAnimatorKeepsItsHeadAndDeactivateAllDestroysEveryClone()
    {
        StandInGame game = TestWorld.Fresh();
        var avatar = new GameObject("Av");
        avatar.AddComponent<Animator>();
        Make("Head", avatar).transform.localScale = Vector3.zero;
        VRCPlayer player = Load(game, avatar);
        PageSpawner.SpawnPage(player);
        PageSpawner.SpawnPage(player);
        Assert.All(PageSpawner.SpawnedObjects, c => Assert.Equal(Vector3.zero, c.transform.Find("Head").localScale));

        PageSpawner.DeactivateAll();
        // The check follows one frame; the list still holds both entries, and each now compares
        // equal to null as a destroyed object does.
        TestWorld.Frames(1);
        Assert.Equal(2, PageSpawner.SpawnedObjects.Count);
        Assert.All(PageSpawner.SpawnedObjects, c => Assert.True(c == null));
        Assert.True(avatar != null);
    }
}
