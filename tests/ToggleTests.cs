/*
 * Tests the toggle types built from the captured menu. ToggleRow2's starting value does not fire
 * its handler, but later changes reach both the handler and MenuBinder.ToggleEvents.ItemToggled.
 * Other tests cover the LabelGrid builder's tooltips, a row's handler binding, sprite and layout
 * calls, and ToggleOption, which moves a knob and raises PageToggled. The event hooks are static,
 * so each test that sets one clears it in finally; otherwise a stale handler would leak into later
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Ui;
using UnityEngine;
using Xunit;
using static StandInGame;

public class ToggleTests
{
    /// <summary>
    /// Every call runs TestWorld.Fresh, so a second call inside one test rebuilds the whole menu.
    /// </summary>
    private static Transform Parent() => Make("Parent", TestWorld.Fresh().QuickMenu).transform;

    [Fact]
    public void ToggleRow2StartsQuietlyAndPassesEachChangeToItsHandlerAndItemToggled()
    {
        Transform parent = Parent();
        var calls = new List<(bool, ToggleRow2)>();
        var events = new List<(ToggleRow2, bool)>();
        MenuBinder.ToggleEvents.ItemToggled = (r, v) => events.Add((r, v));
        try
        {
            var row = new ToggleRow2(parent, "A", (v, r) => calls.Add((v, r)), true);

            Assert.Same(parent, row.Anchor().parent);
            Assert.Equal("A", row.Caption().text);
            Assert.True(row.Toggle.isOn);
            Assert.Empty(calls);
            // The alphas swap with the state: on gives background 1 and highlight 0.17, and off
            // gives the reverse.
            Assert.Equal((1f, 0.17f), (row.BackgroundImage.color.a, row.HighlightImage.color.a));
            row.Toggle.isOn = false;
            Assert.Equal((false, row), calls.Single());
            Assert.Equal((row, false), events.Single());
            Assert.Equal((0.17f, 1f), (row.BackgroundImage.color.a, row.HighlightImage.color.a));
            // SetChecked returns the row for chaining and, unlike construction, fires the handler.
            Assert.Same(row, row.SetChecked(true));
            Assert.Equal((true, row), calls[1]);
        }
        finally
        {
            MenuBinder.ToggleEvents.ItemToggled = null;
        }
    }

    [Fact]
    public void ToggleRow2BuildsItsTemplateOnceAndAgainAfterTheMenuIsRebuilt()
    {
        Transform parent = Parent();
        // Row a starts off and b starts on, and they get different tooltip prefixes. For a, the
        // suffix appended to the caption does not appear in the tooltip.
        var a = new ToggleRow2(parent, "A" + S(8674), (Action<bool>)null);
        var b = new ToggleRow2(parent, "B", (Action<bool>)null, true);
        Transform footer = MenuBinder.FooterPanel.transform;

        // Two rows still leave only two children under the footer panel, the second of them
        // inactive. So the template is built once, not once per row.
        Assert.Equal(2, footer.childCount);
        Assert.False(footer.GetChild(1).gameObject.activeSelf);
        Assert.Equal(S(8654) + "A", a.Target().GetComponent<ToolTip>().localizableString.ToString());
        Assert.Equal(S(8680) + "B", b.Target().GetComponent<ToolTip>().localizableString.ToString());
        Assert.True(b.Target().activeSelf);
        // A new Parent() rebuilds the menu. The template is built again in the new footer, which
        // again holds two children, and the new parent holds just the one row.
        parent = Parent();
        new ToggleRow2(parent, "C", (Action<bool>)null);
        Assert.Equal(2, MenuBinder.FooterPanel.transform.childCount);
        Assert.Equal(1, parent.childCount);
    }

    [Fact]
    public void BuilderTogglesShowTheTooltipOfTheStateTheyStartIn()
    {
        var grid = new LabelGrid(Parent(), "G", true);
        // The builder picks the on or off tooltip according to the toggle's starting value.
        ToggleRow2 on = grid.AddToggle("On", _ => { }, true, "is on", "is off");
        ToggleRow2 off = grid.AddToggle("Off", _ => { }, false, "is on", "is off");

        Assert.Equal("is on", on.Target().GetComponent<ToolTip>().localizableString.ToString());
        Assert.Equal("is off", off.Target().GetComponent<ToolTip>().localizableString.ToString());
    }

    [Fact]
    public void ToggleViewBindsHandlersSetsSpritesAndBuildsItsLayoutOnce()
    {
        var row = new ToggleRow2(Parent(), "A", (Action<bool>)null);
        bool? plain = null;
        ToggleRow2 seen = null;
        row.BindValueChanged(v => plain = v);
        row.HasToggleState = true;
        // Setting HasToggleState to true switches the toggle on, and that change reaches the plain
        // value handler.
        Assert.True(plain);
        Assert.True(row.HasToggleState);
        // Binding an item handler replaces the plain one: the next change reaches seen, while
        // plain keeps its earlier true.
        row.BindItemChanged((_, r) => seen = r);
        row.Toggle.isOn = false;
        Assert.Same(row, seen);
        Assert.True(plain);

        Sprite sprite = MenuBinder.DefaultSprite;
        // SetSprites returns the background and highlight sprites now in place; here the highlight
        // is null.
        Assert.Equal((sprite, (Sprite)null), row.SetSprites(sprite));
        // SetDefaultSprites(false) returns nulls and leaves both images as they were. Passing true
        // installs the menu's icon and highlight sprites.
        Assert.Equal(((Sprite)null, (Sprite)null), row.SetDefaultSprites(false));
        Assert.Same(sprite, row.BackgroundImage.sprite);
        Assert.Null(row.HighlightImage.sprite);
        Assert.Equal((MenuBinder.IconSprite, MenuBinder.HighlightSprite), row.SetDefaultSprites(true));
        Assert.Same(MenuBinder.HighlightSprite, row.HighlightImage.sprite);

        // PlaceTooltip moves the anchor, sets the caption's font size and builds the layout. From
        // then on the background shows only while the toggle is on.
        row.PlaceTooltip(new Vector3(1f, 2f, 0f), 30f);
        Assert.Equal(new Vector3(1f, 2f, 0f), row.Anchor().localPosition);
        Assert.Equal(30f, row.Caption().fontSize);
        Assert.False(row.BackgroundImage.gameObject.activeSelf);
        row.Toggle.isOn = true;
        Assert.True(row.BackgroundImage.gameObject.activeSelf);
        Assert.False(row.HighlightImage.gameObject.activeSelf);
        // The layout was already built by PlaceTooltip, so building it again throws.
        Assert.Throws<Exception>(() => row.BuildLayout());
    }

    [Fact]
    public void ToggleOptionStartsSilentlyThenMovesTheKnobAndRaisesPageToggled()
    {
        Transform parent = Parent();
        var calls = new List<bool>();
        var events = new List<(ToggleOption, bool)>();
        MenuBinder.ToggleEvents.PageToggled = (o, v) => events.Add((o, v));
        try
        {
            // Constructed with the value on, without calling the callback or raising PageToggled.
            // The option becomes the parent's second child.
            var option = new ToggleOption(parent, "O", calls.Add, "tip", true, true);
            Transform knob = option.GetContainer();

            Assert.Equal("tip", option.GetTooltip().localizableString.ToString());
            Assert.Equal(S(7064), parent.GetChild(1).name);
            Assert.True(option.ToggleComponent.isOn);
            // The knob sits at x 93 when on and at x 30 when off.
            Assert.Equal(new Vector3(93f, 0f, 0f), knob.localPosition);
            Assert.Empty(calls);
            option.ToggleComponent.isOn = false;
            Assert.Equal(new[] { false }, calls);
            Assert.Equal((option, false), events.Single());
            Assert.Equal(new Vector3(30f, 0f, 0f), knob.localPosition);
            Assert.False(knob.GetComponent<RadioButton>().selected);
            // ApplyValue moves the knob and raises PageToggled but skips the value callback, so
            // calls still holds a single entry.
            option.ApplyValue(true);
            Assert.Single(calls);
            Assert.Equal((option, true), events[1]);
            Assert.Equal(new Vector3(93f, 0f, 0f), knob.localPosition);
        }
        finally
        {
            MenuBinder.ToggleEvents.PageToggled = null;
        }
    }
}
