/*
 * Builds a tile button from a TileCard, hides its icon, and enlarges and wraps its main text. It
 * then clones that text into a second label beneath the tile, which shows the toolTip string. The
 * click action passes unchanged to the card.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace App.Ui;

internal class ButtonItem : TooltipController {
    private Button _button;
    public readonly TileCard Element;
    public readonly TextMeshProUGUI Label;

    public Button GetButton() {
        return _button;
    }

    internal void SetButton(Button value) {
        _button = value;
    }

    public ButtonItem(
        Transform parent, string text, string toolTip, Action onAction = null, bool halfSize = true
    ) {
        if (!MenuBinder.IsReady) {
            throw new NullReferenceException(Strings.Get(6432));
        }

        Element = new TileCard(parent, text, (string)null, onAction, false, false, (Sprite)null, MenuItemView.HalfType.Normal, false);
        GameObject = Element.GameObject;

        SetButton(Element.button);
        Element.Icon.SetActive(false);

        TextComponent = Element.Text;
        TextComponent.enabled = true;

        // The text is raised 2 units from the card's centre, which leaves room for the cloned
        // label at y -54.75.
        TextComponent.transform.localPosition = new Vector3(0f, 2f, 0f);
        TextComponent.fontSize = 38f;
        TextComponent.enableWordWrapping = true;

        // The clone copies the text's settings, including the 38 size and wrapping set above.
        // Instantiate treats this position as world space, so the local position and rotation are
        // assigned again right after.
        GameObject textObject = Object.Instantiate(
            Element.Text.gameObject,
            new Vector3(0f, -54.75f, 0f),
            Quaternion.Euler(0f, 0f, 0f),
            Element.rectTransform2
        );

        textObject.transform.localPosition = new Vector3(0f, -54.75f, 0f);
        textObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        Label = textObject.GetComponent<TextMeshProUGUI>();

        // The label shows the toolTip argument, and the tile's main text keeps the text argument.
        Label.text = toolTip;

        Name = text;
    }
}
