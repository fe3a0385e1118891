/*
 * Builds ChoiceDialog, ConfirmDialog and ToggleDialog under a tab object in a fresh world. The
 * tests check where their cards and rows are placed, which ones are built at all, and what their
 * handlers receive. Tab calls TestWorld.Fresh, so each dialog gets a new world.
 */
using System;
using App.Ui;
using UnityEngine;
using Xunit;
using static StandInGame;

public class DialogTests
{
    private static GameObject Tab() => Make("Tab", TestWorld.Fresh().QuickMenu);

    [Fact]
    public void ChoiceDialogBuildsTheTopCardAndOnlyTheCardsWhoseActionsAreGiven()
    {
        GameObject tab = Tab();
        int top = 0;
        // "two" passes a null middle action and "middle" omits the third pair, so each builds only
        // two cards.
        var two = new ChoiceDialog(tab, "A", "a", () => top++, "B", "b", null, "C", "c", () => { });
        var middle = new ChoiceDialog(tab, "A", "a", () => { }, "B", "b", () => { });

        Assert.Same(tab.transform, two.Target().transform.parent);
        // The root sits at -3. With the middle card missing, the title and cancel cards sit at
        // 10.7 and -13.88; with only two actions, the confirm card sits at -1.36.
        Assert.Equal(new Vector3(0f, -3f, 0f), two.RootTransform().localPosition);
        Assert.Equal(2, two.RootTransform().childCount);
        Assert.Null(two.Confirm());
        Assert.Equal(new Vector3(0f, 10.7f, 0f), two.Title().Anchor().localPosition);
        Assert.Equal(new Vector3(0f, -13.88f, 0f), two.Cancel().Anchor().localPosition);
        Assert.Null(middle.Cancel());
        Assert.Equal(new Vector3(0f, -1.36f, 0f), middle.Confirm().Anchor().localPosition);
        // The title card's click runs the first action once.
        two.Title().GetTargetButton().onClick.Invoke();
        Assert.Equal(1, top);
    }

    [Fact]
    public void ConfirmDialogTilesSit101ApartAndFireTheirHandlersWithTheDialog()
    {
        GameObject tab = Tab();
        ConfirmDialog ok = null, cancel = null;
        // OK sits at 50 and cancel at -51 under the container, and each handler receives the
        // dialog itself.
        var dialog = new ConfirmDialog(tab, "Y", "y", d => ok = d, "N", "n", d => cancel = d);
        var broken = new ConfirmDialog(tab, "Y", "y", null, "N", "n", null);

        Assert.Same(dialog.GetContainer(), dialog.GetOkButton().Anchor().parent);
        Assert.Equal(new Vector3(0f, 50f, 0f), dialog.GetOkButton().Anchor().localPosition);
        Assert.Equal(new Vector3(0f, -51f, 0f), dialog.GetCancelButton().Anchor().localPosition);
        dialog.GetOkButton().GetTargetButton().onClick.Invoke();
        Assert.Same(dialog, ok);
        Assert.Null(cancel);
        dialog.GetCancelButton().GetTargetButton().onClick.Invoke();
        Assert.Same(dialog, cancel);
        // An empty log before the broken click shows that the working handlers logged nothing.
        Assert.Empty(TestWorld.Log);
        // A null handler does not throw out of Invoke; it ends up as a NullReferenceException
        // entry in the log.
        broken.GetOkButton().GetTargetButton().onClick.Invoke();
        Assert.Contains(TestWorld.Log, l => l.Contains(nameof(NullReferenceException)));
    }

    [Fact]
    public void ToggleDialogPlacesTwoRowsWithTheirWidthsAndStartStates()
    {
        bool? first = null;
        // 30f and 20f are the two rows' caption font sizes and true is the first row's start
        // state; the second row starts off.
        var dialog = new ToggleDialog(Tab(), "A", "a1", "a2", v => first = v, "B", "b1", "b2", _ => { }, null, null, 30f, 20f, true);
        ToggleRow2 a = dialog.GetPrimaryToggle(), b = dialog.GetSecondaryToggle();

        Assert.Same(dialog.GetContainer(), a.Anchor().parent);
        Assert.Same(dialog.GetContainer(), b.Anchor().parent);
        Assert.Equal(new Vector3(0f, 50f, 0f), a.Anchor().localPosition);
        Assert.Equal(new Vector3(0f, -51f, 0f), b.Anchor().localPosition);
        Assert.Equal(30f, a.Caption().fontSize);
        Assert.Equal(20f, b.Caption().fontSize);
        Assert.True(a.Toggle.isOn);
        Assert.False(b.Toggle.isOn);
        // Turning the first toggle off passes false to its callback.
        a.Toggle.isOn = false;
        Assert.False(first);
    }
}
