/*
 * Clones the menu's close-button template under the parent and labels it with the given name. When
 * mirrored is set, it also clones the cancel-button template as a separator placed after it.
 */
using System;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

namespace App.Ui;

internal class ListItemView : TooltipController {
    public ListItemView(Transform parent, string name, bool mirrored = false) {
        // Throws before anything is cloned if the menu templates have not been captured yet.
        if (!MenuBinder.IsReady) {
            throw new NullReferenceException(Strings.Get(6432));
        }

        Transform = Object.Instantiate(MenuBinder.CloseButton, parent).transform;
        GameObject = Transform.gameObject;
        GameObject.name = name;

        TextComponent = Transform.Find(Strings.Get(8294)).GetComponent<TextMeshProUGUI>();
        TextComponent.text = name;
        TextComponent.enabled = true;

        if (mirrored) {
            GameObject separator = Object.Instantiate(MenuBinder.CancelButton, parent);
            separator.name = Strings.Get(7064);
        }
    }
}
