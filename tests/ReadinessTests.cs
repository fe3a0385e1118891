/*
 * Checks that every builder listed below throws NullReferenceException after Engine.Reset and
 * MenuBinder.Capture. It also checks that none of them leaves a child under the parent or any
 * other object in the scene.
 */
using System;
using App.Ui;
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ReadinessTests
{
    [Fact]
    public void EveryReadinessCheckThrowsBeforeAnythingIsCloned()
    {
        TestWorld.Fresh();
        Engine.Reset();
        MenuBinder.Capture();
        var go = new GameObject("Parent");
        Transform p = go.transform;

        foreach (Action build in new Action[]
        {
            () => new LabelGrid(p, "x"), () => new ScrollablePanel(p, "x"), () => new ToggleRow(p, "x"),
            () => new ConfirmDialog(go, "a", "t", _ => { }, "b", "t", _ => { }),
            () => new ToggleDialog(go, "a", "t", "t", _ => { }, "b", "t", "t", _ => { }),
            () => new ToggleRow2(p, "x", (Action<bool>)(_ => { })), () => new ToggleOption(p, "x", _ => { }),
            () => new OptionControl(p, "x", "t", (_, _) => { }), () => new SliderWidget(p, "x", "t", (_, _) => { }),
            () => new OptionMenu(p, "x", "t", true),
        })
            Assert.Throws<NullReferenceException>(build);
        // No builder attached anything to the parent before throwing.
        Assert.Equal(0, p.childCount);
        // Only the Parent object's own transform is left in the scene.
        Assert.Single(Object.FindObjectsOfType<Transform>());
    }
}
