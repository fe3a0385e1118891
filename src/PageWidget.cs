/*
 * Builds a menu entry by cloning the game object of MenuBinder.Template under a parent, then pulls
 * the border image, style element, button and tooltip component from the clone into properties.
 * The constructor needs MenuBinder to be initialized and keeps the page, clone and components for
 * later use. On click, the entry calls UpdateStyle, opens PageData if opensPage is set and a page
 * is present, and then invokes Callback. The clone is activated only as the last step, after its
 * label is set through RenameButton.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VRC.UI.Core.Styles;

namespace App.Ui
{
    /// <summary>
    /// A standard button
    /// </summary>
    internal class PageWidget : MenuItemView
    {
        public GameObject PageObject { get; private set; }
        public TextMeshProUGUI TitleText { get; private set; }
        public Image Background { get; private set; }
        public Button Button { get; private set; }
        public MenuButtonPage PageData { get; private set; }
        private StyleElement styleElement;
        public GameObject ContentObject { get; private set; }

        /// <summary>Shows the sprite on the image in place of its own; no sprite leaves it as it is.</summary>
        private static void OverrideImage(Image image, Sprite sprite)
        {
            if (sprite == null) return;
            image.overrideSprite = sprite;
            image.sprite = sprite;
        }

        /// <summary>While the override is on, the style element no longer sets the look, so a colour set by hand stays.</summary>
        private static void SetStyleOverrideEnabled(StyleElement style, bool enabled) => style.enabled = !enabled;

        /// <summary>Gives the style element the look of the button's current state.</summary>
        private static void UpdateStyle(StyleElement style, Button button) => style.Method_Public_Void_Boolean_0(!button.interactable);

        private void RenameButton(string text) => TitleText.text = text;

        public PageWidget(MenuButtonPage page, string text, Sprite icon = null, Transform parent = null, bool opensPage = true, bool highlighted = false)
        {
            // The check runs before any cloning, so a throw leaves no half-built object in the
            // scene.
            if (!MenuBinder.IsInitialized) throw new Exception();
            // With no parent given, the clone becomes a sibling of the template.
            if (parent == null) parent = MenuBinder.Template.parent;
            PageData = page;
            GameObject clone;
            PageObject = clone = UnityEngine.Object.Instantiate(MenuBinder.Template.gameObject, parent);
            // The object name comes from page.Title, while the visible label comes from text.
            clone.name = page?.Title + "<Placeholder>";
            Background = PageObject.transform.Find("ActionButton_Borders").GetComponent<Image>();
            OverrideImage(Background, icon);
            // Highlighting only touches the border image, after OverrideImage has already applied
            // the icon.
            if (highlighted)
            {
                SetStyleOverrideEnabled(Background.transform.GetComponent<StyleElement>(), true);
                Background.color = Color.red;
            }
            StyleElement style = styleElement = PageObject.GetComponent<StyleElement>();
            Button button = Button = PageObject.GetComponent<Button>();
            UpdateStyle(style, button);
            Button1PublicObSt_c_sSt_cBoStStStUnique tooltip = Button.GetComponent<Button1PublicObSt_c_sSt_cBoStStStUnique>();
            tooltip.field_Public_String_0 = page?.Title;
            // A fresh event replaces any listeners copied from the template, so only this handler
            // runs.
            Button.onClick = new Button.ButtonClickedEvent();
            Button.onClick.AddListener((UnityAction)new Action(() =>
            {
                UpdateStyle(PageObject.GetComponent<StyleElement>(), Button);
                if (opensPage)
                {
                    // PageData is read at click time, so a null page skips opening but Callback
                    // still runs.
                    MenuButtonPage target = PageData;
                    if (target != null)
                    {
                        target.Open();
                    }
                }
                Callback?.Invoke();
            }));
            // ContentObject is the clone's first child, and TitleText is assigned before
            // RenameButton is called.
            ContentObject = PageObject.transform.GetChild(0).gameObject;
            TitleText = ContentObject.GetComponentInChildren<TextMeshProUGUI>();
            RenameButton(text);
            PageObject.SetActive(true);
        }
    }
}
