/*
 * Every Add method creates a menu entry whose parent comes from this builder through
 * Holder089.Call with Default. Buttons, toggles and labels take one more step through
 * Holder110.Call with Primary, while the three dialog kinds use that object directly. The plain
 * Add methods return the new entry, and the Fluent ones discard it and return the builder so calls
 * can be chained. Buttons and Toggles are the shared state: the visibility queries filter them and
 * Refresh empties them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace App.Ui
{
    internal class DialogBuilder : TooltipController
    {
        /// <summary>
        /// Filled by the button Add methods, read by GetVisibleButtons and cleared by Refresh.
        /// </summary>
        internal List<TileCard> Buttons;

        internal List<ToggleRow2> Toggles;

        public UnityEngine.GameObject Container { get; internal set; }

        public UnityEngine.GameObject Content { get; internal set; }

        public UnityEngine.UI.RectMask2D ContentMask { get; internal set; }

        public bool IsOpen { get; internal set; }

        /// <summary>
        /// Returns a new list in Buttons order, so changing the result leaves Buttons untouched. An
        /// entry is kept only when Holder117.Call returns true for the object reached through its
        /// Delta lookup.
        /// </summary>
        public List<TileCard> GetVisibleButtons()
        {
            return Buttons.Where(x => Holder117.Call(Holder089.Call(x, Holder089.Delta), null, Holder117.Instance)).ToList();
        }

        public List<ToggleRow2> GetVisibleToggles()
        {
            return Toggles.Where(x => Holder117.Call(Holder089.Call(x, Holder089.Delta), null, Holder117.Instance)).ToList();
        }

        /// <summary>
        /// Acts on the object reached through Secondary and Primary before emptying both lists.
        /// Afterwards both visibility queries return empty lists until entries are added to the
        /// lists again.
        /// </summary>
        public void Refresh()
        {
            ChildCleaner.Call(Holder110.Call(Holder089.Call(this, Holder089.Secondary), Holder110.Primary), null, ChildCleaner.DestroyChildren);
            Buttons.Clear();
            Toggles.Clear();
        }

        public TileCard AddButton(string text, string tooltip, System.Action onClick, bool optionA = false, bool optionB = false, Sprite icon = null)
        {
            TileCard button = new TileCard(Holder110.Call(Holder089.Call(this, Holder089.Default), Holder110.Primary), text, tooltip, onClick, optionA, optionB, icon, MenuItemView.HalfType.Normal, false);
            Buttons.Add(button);
            return button;
        }

        /// <summary>
        /// Builds the same entry as AddButton, but the callback receives the TileCard, so one
        /// handler can serve several buttons.
        /// </summary>
        public TileCard AddButtonWithArgument(string text, string tooltip, System.Action<TileCard> onClick, bool optionA = false, bool optionB = false, Sprite icon = null)
        {
            TileCard button = new TileCard(Holder110.Call(Holder089.Call(this, Holder089.Default), Holder110.Primary), text, tooltip, onClick, optionA, optionB, icon, MenuItemView.HalfType.Normal, false);
            Buttons.Add(button);
            return button;
        }

        /// <summary>
        /// Builds the same TileCard as AddButton but discards the reference, which allows chains
        /// such as AddButtonFluent(...).AddToggleFluent(...) when the entry never needs changing
        /// later.
        /// </summary>
        public DialogBuilder AddButtonFluent(string text, string tooltip, System.Action onClick, bool optionA = false, bool optionB = false, Sprite icon = null)
        {
            Buttons.Add(new TileCard(Holder110.Call(Holder089.Call(this, Holder089.Default), Holder110.Primary), text, tooltip, onClick, optionA, optionB, icon, MenuItemView.HalfType.Normal, false));
            return this;
        }

        public DialogBuilder AddButtonWithArgumentFluent(string text, string tooltip, System.Action<TileCard> onClick, bool optionA = false, bool optionB = false, Sprite icon = null)
        {
            Buttons.Add(new TileCard(Holder110.Call(Holder089.Call(this, Holder089.Default), Holder110.Primary), text, tooltip, onClick, optionA, optionB, icon, MenuItemView.HalfType.Normal, false));
            return this;
        }

        public ToggleRow2 AddToggle(string text, System.Action<bool> onChanged, bool initialState = false, string onTooltip = null, string offTooltip = null, Sprite onIcon = null, Sprite offIcon = null, bool optionA = false)
        {
            ToggleRow2 toggle = new ToggleRow2(Holder110.Call(Holder089.Call(this, Holder089.Default), Holder110.Primary), text, onChanged, initialState, onTooltip, offTooltip, onIcon, offIcon, optionA);
            Toggles.Add(toggle);
            return toggle;
        }

        public DialogBuilder AddToggleFluent(string text, System.Action<bool> onChanged, bool initialState = false, string onTooltip = null, string offTooltip = null, Sprite onIcon = null, Sprite offIcon = null, bool optionA = false)
        {
            Toggles.Add(new ToggleRow2(Holder110.Call(Holder089.Call(this, Holder089.Default), Holder110.Primary), text, onChanged, initialState, onTooltip, offTooltip, onIcon, offIcon, optionA));
            return this;
        }

        public ButtonItem AddLabel(string text, string tooltip, System.Action onClick = null, bool optionA = true)
        {
            return new ButtonItem(Holder110.Call(Holder089.Call(this, Holder089.Default), Holder110.Primary), text, tooltip, onClick, optionA);
        }

        /// <summary>
        /// Builds a ChoiceDialog from up to three text, tooltip and action sets, and only the first
        /// set is required.
        /// </summary>
        public ChoiceDialog AddInputField(string firstText, string firstTooltip, System.Action firstAction, string secondText = null, string secondTooltip = null, System.Action secondAction = null, string thirdText = null, string thirdTooltip = null, System.Action thirdAction = null)
        {
            return new ChoiceDialog(Holder089.Call(this, Holder089.Default), firstText, firstTooltip, firstAction, secondText, secondTooltip, secondAction, thirdText, thirdTooltip, thirdAction);
        }

        /// <summary>
        /// The width and height default to 24 and go to the ToggleDialog unchanged, along with both
        /// icons and both bool callbacks.
        /// </summary>
        public ToggleDialog AddDropdown(
            string title,
            string text,
            string tooltip,
            System.Action<bool> onChanged,
            string secondTitle,
            string secondText,
            string secondTooltip,
            System.Action<bool> secondOnChanged,
            Sprite icon = null,
            Sprite secondIcon = null,
            float width = 24f,
            float height = 24f,
            bool optionA = false,
            bool optionB = false)
        {
            return new ToggleDialog(Holder089.Call(this, Holder089.Default), title, text, tooltip, onChanged, secondTitle, secondText, secondTooltip, secondOnChanged, icon, secondIcon, width, height, optionA, optionB);
        }

        /// <summary>
        /// Wraps each parameterless action in a lambda that ignores its ConfirmDialog argument. A
        /// null action is accepted here and throws NullReferenceException only when its wrapper
        /// runs.
        /// </summary>
        public ConfirmDialog AddSlider(string firstText, string firstTooltip, System.Action firstAction, string secondText, string secondTooltip, System.Action secondAction)
        {
            return new ConfirmDialog(Holder089.Call(this, Holder089.Default), firstText, firstTooltip, (ConfirmDialog _) => firstAction(), secondText, secondTooltip, (ConfirmDialog _) => secondAction());
        }

        /// <summary>
        /// Passes both callbacks unchanged, so each one receives the ConfirmDialog it belongs to.
        /// </summary>
        public ConfirmDialog AddSliderWithArgument(
            string firstText,
            string firstTooltip,
            System.Action<ConfirmDialog> firstAction,
            string secondText,
            string secondTooltip,
            System.Action<ConfirmDialog> secondAction)
        {
            return new ConfirmDialog(Holder089.Call(this, Holder089.Default), firstText, firstTooltip, firstAction, secondText, secondTooltip, secondAction);
        }

        /// <summary>
        /// Both lists must exist before GetVisibleButtons, GetVisibleToggles or Refresh runs,
        /// because all three use them without a null check.
        /// </summary>
        public DialogBuilder()
        {
            Buttons = new List<TileCard>();
            Toggles = new List<ToggleRow2>();
        }
    }
}
