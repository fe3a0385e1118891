/*
 * Checks that a TileCard clones the captured menu's title label under the given parent and passes
 * clicks to its handler. Without a captured menu, construction throws before anything is added.
 */
using System;
using App.Ui;
using StandIn;
using UnityEngine;
using Xunit;

public class TileCardTests
{
    [Fact]
    public void TileCardClonesTheTitleLabelAndClicksReachTheHandler()
    {
        StandInGame game = TestWorld.Fresh();
        Transform parent = StandInGame.Make("Parent", game.QuickMenu).transform;
        TileCard clicked = null;

        // The handler receives the card itself, so the test stores it and compares by reference.
        var card = new TileCard(parent, "A", "tip", c => clicked = c);

        Assert.Equal(1, parent.childCount);
        Assert.Same(card.Target(), parent.GetChild(0).gameObject);
        Assert.Equal("A", card.Caption().text);
        card.GetTargetButton().onClick.Invoke();
        Assert.Same(card, clicked);
    }

    [Fact]
    public void TileCardThrowsAndClonesNothingBeforeTheMenuIsCaptured()
    {
        TestWorld.Fresh();
        // Resetting the engine after Fresh and capturing again leaves MenuBinder with nothing to
        // clone from.
        Engine.Reset();
        MenuBinder.Capture();
        var parent = new GameObject("Parent").transform;

        Assert.Throws<NullReferenceException>(() => new TileCard(parent, "A", "tip", (Action<TileCard>)(_ => { })));
        // The throw happens before any clone, so the parent stays empty.
        Assert.Equal(0, parent.childCount);
    }
}
