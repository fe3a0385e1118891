/*
 * Tests OptionMenu, which holds items that each have a caption, a secondary tip and an optional
 * callback, and shows one item at a time. The first added item is selected and its callback runs
 * at once. The previous and next buttons wrap around the list, and an item with a null callback
 * only updates the caption and tip.
 */
using System.Collections.Generic;
using App.Ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StandInGame;

public class OptionMenuTests
{
    [Fact]
    public void OnlyTheFirstAddedItemIsSelectedAndRun()
    {
        Transform parent = Make("Parent", TestWorld.Fresh().QuickMenu).transform;
        var ran = new List<string>();
        var menu = new OptionMenu(parent, "M", "tip", true);
        menu.AddItem("A", "a", () => ran.Add("A"));
        menu.AddItem("B", "b", () => ran.Add("B"));

        // The menu's object goes in as the parent's second child.
        Assert.Equal(S(7064), parent.GetChild(1).name);
        Assert.Equal("tip", menu.PrimaryTip.localizableString.ToString());
        Assert.Equal(new[] { "A" }, ran);
        Assert.Equal("A", menu.Caption.text);
        Assert.Equal("a", menu.SecondaryTip.localizableString.ToString());
    }

    [Fact]
    public void PreviousAndNextWrapAndAnItemWithoutCallbackOnlyRefreshes()
    {
        var menu = new OptionMenu(Make("Parent", TestWorld.Fresh().QuickMenu).transform, "M", "tip");
        Button previous = menu.Anchor().Find(S(7086)).GetComponent<Button>(), next = menu.Anchor().Find(S(7148)).GetComponent<Button>();
        var ran = new List<string>();
        // With no items both buttons do nothing and Caption stays null.
        previous.onClick.Invoke();
        next.onClick.Invoke();
        Assert.Null(menu.Caption);

        menu.AddItem("A", "a", () => ran.Add("A"));
        menu.AddItem("B", "b", () => ran.Add("B"));
        menu.AddItem("C", "c", null);
        // Previous from the first item wraps to the last one, C.
        previous.onClick.Invoke();
        Assert.Equal("C", menu.Caption.text);
        Assert.Equal("c", menu.SecondaryTip.localizableString.ToString());
        next.onClick.Invoke();
        next.onClick.Invoke();
        // A ran once when added and again on wrapping forward from C; B ran on the second next.
        Assert.Equal(new[] { "A", "A", "B" }, ran);
        Assert.Equal("B", menu.Caption.text);
    }
}
