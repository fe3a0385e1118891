/*
 * Turns a clone of the menu's apply-button template into a labelled on/off switch with tooltip
 * text and an optional separator clone. The constructor sets the starting state and knob position,
 * then replaces the toggle's event with one handler. That handler moves the radio knob and raises
 * the shared page-toggled event on every change. The stored listener runs only for changes that do
 * not come from ApplyValue.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VRC.Localization;
using Object = UnityEngine.Object;

namespace App.Ui;

internal class ToggleOption : ToggleView {
    private Action<bool> action;
    private UiToggleTooltip _tooltip;
    private Transform _container;
    private RadioButton _radioButton;
    /// <summary>
    /// Starts true so that user clicks reach the listener. Only ApplyValue clears it, and only
    /// while it sets isOn.
    /// </summary>
    private bool SettingState = true;

    /// <summary>
    /// These are local knob offsets for the two states. On sits at x 93 and off at x 30, and the
    /// constructor and the handler both pick between them.
    /// </summary>
    private static readonly Vector3 onPosition = new(93f, 0.0f, 0.0f);
    private static readonly Vector3 offPosition = new(30f, 0f, 0f);

    public Action<bool> GetOnChanged() {
        return action;
    }

    public void SetOnChanged(Action<bool> value) {
        action = value;
    }

    public UiToggleTooltip GetTooltip() {
        return _tooltip;
    }

    private void SetTooltip(UiToggleTooltip value) {
        _tooltip = value;
    }

    public Transform GetContainer() {
        return _container;
    }

    private void SetContainer(Transform value) {
        _container = value;
    }

    public ToggleOption(
        Transform parent,
        string name,
        Action<bool> listener,
        string toolTip = "",
        bool defaultValue = false,
        bool defaultInternal = false
    ) {
        if (!MenuBinder.IsReady) {
            throw new NullReferenceException(Strings.Get(6432));
        }

        GameObject = Object.Instantiate(MenuBinder.ApplyButton, parent);
        Transform = GameObject.transform;
        GameObject.name = name;

        TextComponent = Transform.Find(Strings.Get(6486)).GetComponent<TextMeshProUGUI>();
        TextComponent.text = name;
        TextComponent.enabled = true;

        Name = name;

        UiToggleTooltip tooltip = GameObject.GetComponent<UiToggleTooltip>();
        SetTooltip(tooltip);
        tooltip.field_Public_LocalizableString_0 = LocalizableStringExtensions.Localize(toolTip, null, null, null);

        if (defaultInternal) {
            GameObject separator = Object.Instantiate(MenuBinder.CancelButton, parent);
            separator.name = Strings.Get(7064);
        }

        _radioButton = Transform.Find(Strings.Get(8354)).GetComponent<RadioButton>();

        _radioButton.selected = defaultValue;

        RectTransform rectTransform = _radioButton.GetComponent<RectTransform>();

        SetContainer(rectTransform);

        rectTransform.localPosition = defaultValue
            ? onPosition
            : offPosition;

        ToggleComponent = GameObject.GetComponent<Toggle>();

        // A fresh ToggleEvent leaves behind any listeners held by the template's event, so only
        // the handler added below runs on change.
        ToggleComponent.onValueChanged = new Toggle.ToggleEvent();

        // This is set while the new event has no listeners, so the starting value triggers no
        // callback.
        ToggleComponent.isOn = defaultValue;

        SetOnChanged(listener);

        ToggleComponent.onValueChanged.AddListener((UnityAction<bool>)new Action<bool>(val => {
            // When SettingState is false, only the listener is skipped. The page-toggled event and
            // the knob move still run.
            if (SettingState) {
                ActionHelper.SafeInvoke(val, GetOnChanged(), name);
            }

            MenuBinder.ToggleEvents.PageToggled?.Invoke(this, val);

            _radioButton.selected = val;

            GetContainer().localPosition
                = !val
                    ? offPosition
                    : onPosition;
        }));
    }

    /// <summary>
    /// Unity's Toggle raises no change when isOn already equals the value. In that case neither the
    /// listener nor the knob update runs.
    /// </summary>
    public void ApplyValue(bool value) {
        SettingState = false;
        ToggleComponent.isOn = value;
        SettingState = true;
    }
}
