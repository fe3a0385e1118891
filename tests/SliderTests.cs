/*
 * Tests OptionControl and SliderWidget rows built under a Parent object in a fresh quick menu.
 * OptionControl passes each slider move to its callback along with the row and rewrites its
 * readout. It can take a plain switch or a radio switch but not both, and while switched off it
 * greys its frame, fill and sub-panel and blocks the reset button. SliderWidget passes each move
 * along with the widget and shows a formatted readout only after WithValueFormat. It can also add
 * a button and a confirm toggle. AssertGreyed checks the whole off or on look at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Ui;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VRC.UI.Core.Styles;
using Xunit;
using static StandInGame;

public class SliderTests
{
    private static Transform Parent() => Make("Parent", TestWorld.Fresh().QuickMenu).transform;

    /// <summary>
    /// Off means alpha 0.25 on the frame, fill and sub-panel, a non-interactable frame and
    /// disabledLook set; on means alpha 1 and the reverse.
    /// </summary>
    private static void AssertGreyed(OptionControl row, bool off)
    {
        float alpha = off ? 0.25f : 1f;
        Assert.Equal(!off, row.GetFrame().GetComponent<Selectable>().interactable);
        Assert.Equal(alpha, row.GetFrame().GetComponent<CanvasGroup>().alpha);
        Assert.Equal(alpha, row.GetFill().GetComponent<CanvasGroup>().alpha);
        Assert.Equal(alpha, row.GetSubPanel().GetComponent<CanvasGroup>().alpha);
        Assert.Equal(off, row.GetSubPanel().GetComponent<StyleElement>().disabledLook);
    }

    [Fact]
    public void OptionControlStartsWithoutACallbackAndEachMovePassesTheRowAndUpdatesTheReadout()
    {
        Transform parent = Parent();
        var calls = new List<(float, OptionControl)>();
        // row starts at 25 in the range 0 to 50 with suffix u; whole passes true as its eighth
        // argument, which formats its readout as a rounded percent.
        var row = new OptionControl(parent, "S", "tip", (v, r) => calls.Add((v, r)), 25f, 0f, 50f, false, " u", true);
        var whole = new OptionControl(parent, "W", "tip", (_, _) => { }, 0f, 0f, 100f, true);
        SnapSliderExtendedCallbacks slider = row.GetSlider();
        TextMeshProUGUI readout = row.GetFill().GetComponent<TextMeshProUGUI>();

        Assert.Equal((0f, 50f, 25f), (slider.minValue, slider.maxValue, slider.value));
        Assert.Empty(calls);
        // Setting the starting value calls back nothing, and the first readout is the raw value
        // followed by the suffix.
        Assert.Equal(25f + " u", readout.text);
        Assert.Equal("Separator", parent.GetChild(1).name);
        slider.value = 12.5f;
        Assert.Equal((12.5f, row), calls.Single());
        // After a move the readout uses the n format, so 12.5 shows as 12.5.ToString("n") followed
        // by u.
        Assert.Equal(12.5f.ToString("n") + " u", readout.text);
        whole.GetSlider().value = 42.6f;
        // 42.6 shows as 43%, rounded to no decimals.
        Assert.Equal("43%", whole.GetFill().GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void OptionControlSwitchGreysAndBlocksTheSliderAndResetWhileOff()
    {
        var calls = new List<bool>();
        var events = new List<(OptionControl, bool)>();
        // StateToggled is a static hook, so it is cleared in finally to keep other tests away from
        // it.
        MenuBinder.ToggleEvents.StateToggled = (r, v) => events.Add((r, v));
        try
        {
            // Reveal(10f) shows the reset button, which sets the slider back to 10.
            var row = new OptionControl(Parent(), "S", "tip", (_, _) => { }, 25f).Reveal(10f);
            Button reset = row.GetSubPanel().GetComponent<Button>();
            Assert.True(reset.gameObject.activeSelf);
            row.GetSlider().value = 70f;
            reset.onClick.Invoke();
            Assert.Equal(10f, row.GetSlider().value);

            // Adding a switch that starts off calls neither the callback nor StateToggled, but it
            // greys the row.
            row.AddToggle(calls.Add, false);
            Assert.Empty(calls);
            Assert.Empty(events);
            AssertGreyed(row, true);
            // A row that already has a plain switch rejects a radio switch.
            Assert.Throws<Exception>(() => row.AddRadioToggle(_ => { }));
            row.GetSlider().value = 70f;
            // While the switch is off, reset leaves the value at 70.
            reset.onClick.Invoke();
            Assert.Equal(70f, row.GetSlider().value);

            // SetValueSilently turns the switch on without calling the callback, but StateToggled
            // still fires.
            row.SetValueSilently(true);
            Assert.Empty(calls);
            Assert.Equal((row, true), events.Single());
            AssertGreyed(row, false);
            // A direct change to the toggle calls both the callback and StateToggled.
            row.GetToggleControl().isOn = false;
            Assert.Equal(new[] { false }, calls);
            Assert.Equal((row, false), events[1]);
        }
        finally
        {
            MenuBinder.ToggleEvents.StateToggled = null;
        }
    }

    [Fact]
    public void OptionControlRadioSwitchMovesTheLabelAndRulesOutThePlainSwitch()
    {
        var calls = new List<bool>();
        // Reveal without an argument makes 25, the starting value, the reset target, as the final
        // reset shows.
        var row = new OptionControl(Parent(), "S", "tip", (_, _) => { }, 25f).Reveal().AddRadioToggle(calls.Add);
        RadioButton radio = row.GetToggleControl().transform.Find("RadioButton").GetComponent<RadioButton>();

        Assert.True(radio.selected);
        // When on, the radio handle sits at x = 13; when off, at zero.
        Assert.Equal(new Vector3(13f, 0f, 0f), radio.field_Public_RectTransform_0.localPosition);
        AssertGreyed(row, false);
        // A radio row rejects a plain switch.
        Assert.Throws<Exception>(() => row.AddToggle(_ => { }));
        row.GetSlider().value = 70f;
        row.GetToggleControl().isOn = false;
        Assert.Equal(new[] { false }, calls);
        Assert.False(radio.selected);
        Assert.Equal(Vector3.zero, radio.field_Public_RectTransform_0.localPosition);
        AssertGreyed(row, true);
        row.GetToggleControl().isOn = true;
        // Reset works again once the switch is back on.
        row.GetSubPanel().GetComponent<Button>().onClick.Invoke();
        Assert.Equal(25f, row.GetSlider().value);
    }

    [Fact]
    public void SliderWidgetPassesChangesWithTheWidgetAndAddsReadoutButtonAndToggle()
    {
        Transform parent = Parent();
        var calls = new List<(float, SliderWidget)>();
        // Starts at 20 in the range 10 to 40; the starting value calls back nothing.
        var widget = new SliderWidget(parent, "W", "tip", (v, w) => calls.Add((v, w)), 20f, 10f, 40f);
        SnapSliderExtendedCallbacks slider = widget.SliderCallbacks();
        Transform root = widget.RectTransform(), readout = root.Find(S(6590)), button = root.Find(S(6614));

        Assert.Same(parent, root.parent);
        Assert.Equal("W", widget.Label().text);
        Assert.Equal((10f, 40f, 20f), (slider.minValue, slider.maxValue, slider.value));
        Assert.Empty(calls);
        slider.value = 30f;
        Assert.Equal((30f, widget), calls.Single());
        // The readout stays hidden until WithValueFormat, which shows it and returns the widget.
        Assert.False(readout.gameObject.activeSelf);
        Assert.Same(widget, widget.WithValueFormat(" dB"));
        Assert.True(readout.gameObject.activeSelf);
        slider.value = 40f;
        // The readout text is the value formatted with S(677006) followed by the suffix.
        Assert.Equal(40f.ToString(S(677006)) + " dB", readout.GetComponent<TMPro.TextMeshProUGUI>().text);

        int plain = 0;
        SliderWidget owner = null;
        Assert.Same(widget, widget.Button(() => plain++, "b", MenuBinder.IconSprite));
        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, plain);
        Assert.Same(MenuBinder.IconSprite, button.Find(S(5194)).GetComponent<Image>().sprite);
        // The second Button call replaces the first handler: plain stays at 1 and owner becomes
        // the widget.
        widget.Button(w => owner = w);
        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, plain);
        Assert.Same(widget, owner);

        // The confirm toggle sits under the widget's root, starts on as requested, and has its
        // caption at y = -35.
        ToggleRow2 toggle = widget.AddConfirmDialog("C", _ => { }, true);
        Assert.Same(root, toggle.Anchor().parent);
        Assert.True(toggle.Toggle.isOn);
        Assert.Equal(new Vector3(0f, -35f, 0f), toggle.Caption().transform.localPosition);
    }
}
