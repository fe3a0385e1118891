/*
 * Tests the section builders LabelGrid, ScrollablePanel and ToggleRow, each made under a Tab
 * object in a fresh quick menu. The Add and Show methods must parent their controls under the
 * section's content and wire their callbacks. The visible queries must skip destroyed entries, and
 * Refresh must empty both the content and the lists. It also checks how titles, grid alignment and
 * the row toggle are set up. The tests run a frame after building or destroying because
 * Object.Destroy only completes at the end of a frame.
 */
using System;
using System.Linq;
using App.Ui;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StandInGame;
using Object = UnityEngine.Object;

public class SectionTests
{
    /// <summary>
    /// Each call starts a fresh world, so each test gets its own Tab.
    /// </summary>
    private static Transform Tab() => Make("Tab", TestWorld.Fresh().QuickMenu).transform;

    [Fact]
    public void BuilderAddMethodsPutEachEntryUnderItsContent()
    {
        // Passing true leaves out the sidebar title, as the alignment test shows with a null
        // Container.
        var grid = new LabelGrid(Tab(), "G", true);
        Transform content = grid.Content.transform;
        TestWorld.Frames(1);
        int plain = 0;
        TileCard seen = null;
        ConfirmDialog confirmed = null;

        TileCard a = grid.AddButton("A", "t", () => plain++);
        TileCard b = grid.AddButtonWithArgument("B", "t", c => seen = c);
        // The Fluent variants return the grid itself so the calls chain, adding three more
        // entries.
        Assert.Same(grid, grid.AddButtonFluent("C", "t", () => { }).AddButtonWithArgumentFluent("D", "t", _ => { }).AddToggleFluent("E", _ => { }));
        ToggleRow2 row = grid.AddToggle("F", _ => { });
        ButtonItem label = grid.AddLabel("G", "t");
        ChoiceDialog choice = grid.AddInputField("H", "t", () => { });
        ToggleDialog toggles = grid.AddDropdown("I", "t", "t", _ => { }, "J", "t", "t", _ => { });
        ConfirmDialog confirm = grid.AddSlider("K", "t", () => plain++, "L", "t", null);
        ConfirmDialog withArg = grid.AddSliderWithArgument("M", "t", d => confirmed = d, "N", "t", _ => { });

        // Eleven children: the eight entries returned above plus the three chained ones.
        Assert.Equal(11, content.childCount);
        Assert.All(new[] { a.Target(), b.Target(), row.Target(), label.GameObject, choice.Target(), toggles.Target(), confirm.Target(), withArg.Target() },
            o => Assert.Same(content, o.transform.parent));
        // a's click increments plain, and b's passes the TileCard itself to the callback.
        a.GetTargetButton().onClick.Invoke();
        b.GetTargetButton().onClick.Invoke();
        // confirm's OK adds a second increment, so plain ends at 2, and withArg's OK passes the
        // dialog.
        confirm.GetOkButton().GetTargetButton().onClick.Invoke();
        withArg.GetOkButton().GetTargetButton().onClick.Invoke();
        Assert.Equal(2, plain);
        Assert.Same(b, seen);
        Assert.Same(withArg, confirmed);
        // A null action fails only when its tile fires; the click logs the exception.
        Assert.Empty(TestWorld.Log);
        confirm.GetCancelButton().GetTargetButton().onClick.Invoke();
        Assert.Contains(TestWorld.Log, l => l.Contains(nameof(NullReferenceException)));
    }

    [Fact]
    public void AddMethodsFillTheVisibleQueriesWhichSkipDestroyedEntriesAndRefreshEmptiesContentAndLists()
    {
        var grid = new LabelGrid(Tab(), "G", true);
        TileCard a = grid.AddButton("A", "t", null), b = grid.AddButtonWithArgument("B", "t", null);
        grid.AddButtonFluent("C", "t", null).AddButtonWithArgumentFluent("D", "t", null).AddToggleFluent("E", _ => { });
        ToggleRow2 row = grid.AddToggle("T", _ => { });
        // Destroying a's object removes it from the visible buttons once the frame below has run.
        Object.Destroy(a.Target());
        TestWorld.Frames(1);

        // The visible buttons are B, C and D in the order added, each named with the prefix from
        // S(8434).
        Assert.Equal(new[] { "B", "C", "D" }.Select(n => S(8434) + n), grid.GetVisibleButtons().Select(x => x.Target().name));
        Assert.Same(b, grid.GetVisibleButtons()[0]);
        // The chained toggle E comes first and row second.
        Assert.Equal(2, grid.GetVisibleToggles().Count);
        Assert.Same(row, grid.GetVisibleToggles()[1]);
        // Refresh destroys the content's children and clears Buttons and the toggle list; the
        // frame lets the destruction complete.
        grid.Refresh();
        TestWorld.Frames(1);
        Assert.Equal(0, grid.Content.transform.childCount);
        Assert.Empty(grid.Buttons);
        Assert.Empty(grid.GetVisibleToggles());
    }

    [Fact]
    public void LabelGridAddsTheSidebarTitleUnlessClearedAndSetsTheGridAlignment()
    {
        Transform tab = Tab();
        // titled passes false and an explicit anchor; plain passes true and gets the default
        // UpperCenter.
        var titled = new LabelGrid(tab, "T", false, TextAnchor.LowerRight);
        var plain = new LabelGrid(tab, "P", true);
        TestWorld.Frames(1);

        // titled's title object is one of the tab's three children, and plain adds no title.
        Assert.Equal(3, tab.childCount);
        Assert.Same(tab, titled.Container.transform.parent);
        Assert.Equal("T", titled.Container.GetComponent<TextMeshProUGUI>().text);
        Assert.Null(plain.Container);
        Assert.Equal("P", plain.Target().name);
        Assert.Equal(0, plain.Target().transform.childCount);
        Assert.Equal(TextAnchor.LowerRight, titled.Target().GetComponent<GridLayoutGroup>().childAlignment);
        GridLayoutGroup layout = plain.Target().GetComponent<GridLayoutGroup>();
        Assert.Equal(TextAnchor.UpperCenter, layout.childAlignment);
        // SetAnchor changes the same GridLayoutGroup in place.
        plain.SetAnchor(TextAnchor.MiddleLeft);
        Assert.Equal(TextAnchor.MiddleLeft, layout.childAlignment);
    }

    [Fact]
    public void ScrollablePanelTitlesItsCloneAndShowMethodsAddControlsToItsContent()
    {
        Transform origin = Tab();
        var panel = new ScrollablePanel(origin, "Title", TextAnchor.MiddleCenter);
        TestWorld.Frames(1);
        // The panel converts implicitly to its content Transform.
        Transform content = panel;
        GameObject clone = panel.Target();

        Assert.Same(origin, clone.transform.parent);
        Assert.Equal("Title", clone.transform.Find(S(6740)).GetComponent<TextMeshProUGUI>().text);
        // The content starts with one text child that reads Panel text.
        Assert.Equal(S(6854), content.GetChild(0).name);
        Assert.Equal("Panel text", content.GetChild(0).GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(TextAnchor.MiddleCenter, clone.GetComponent<VerticalLayoutGroup>().childAlignment);
        // SetAnchor without an argument resets the alignment to UpperLeft.
        panel.SetAnchor();
        Assert.Equal(TextAnchor.UpperLeft, clone.GetComponent<VerticalLayoutGroup>().childAlignment);

        panel.ShowDialog("D", _ => { });
        panel.ShowSlider("S", "t", (_, _) => { });
        panel.ShowNotice("N", "t");
        // Four children: the starting text plus the dialog, slider and notice, each found by the
        // name it was given.
        Assert.Equal(4, content.childCount);
        Assert.NotNull(content.Find("D").GetComponent<UiToggleTooltip>());
        Assert.NotNull(content.Find("S/InputSlider"));
        Assert.NotNull(content.Find("N/" + S(7086)));

        panel.Refresh();
        TestWorld.Frames(1);
        Assert.Equal(0, content.childCount);
    }

    [Fact]
    public void ToggleRowCopiesTheHeaderAndSendsToggleChangesToTheCurrentHandler()
    {
        Transform tab = Tab();
        // ToggleRow builds a header row and an untitled LabelGrid under the same tab.
        var row = new ToggleRow(tab, "R");
        TestWorld.Frames(1);
        LabelGrid grid = row.LabelGrid();
        Toggle toggle = row.RowObject().transform.Find(S(8986)).GetComponent<Toggle>();

        Assert.Equal("R" + S(8936), row.RowObject().name);
        Assert.Equal("R", row.Caption().text);
        Assert.Equal(0, row.Container().childCount);
        Assert.Null(grid.Container);
        Assert.Same(tab, grid.Target().transform.parent);
        Assert.Same(grid.Target(), row.Target());
        // The toggle starts on.
        Assert.True(toggle.isOn);

        // The constructor's own handler folds the grid away.
        toggle.isOn = false;
        Assert.False(grid.Target().activeSelf);
        Assert.False(row.IsChecked());
        bool? got = null;
        // SetOnChanged replaces the folding handler: turning the toggle back on reports true but
        // leaves the grid hidden.
        row.SetOnChanged(v => got = v);
        toggle.isOn = true;
        Assert.True(got);
        Assert.False(grid.Target().activeSelf);
        // With a null handler, the change below must not throw.
        row.SetOnChanged(null);
        toggle.isOn = false;
    }
}
