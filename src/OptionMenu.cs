/*
 * Builds a selector that cycles through entries and runs each entry's action. The constructor
 * clones a toggle-button prefab under the given parent and binds OnPreviousClick and OnNextClick
 * to two child buttons. It also adds a cancel-button clone when asked. AddItem appends to a shared
 * list, and selectedIndex tracks the current position, which wraps at both ends of the list.
 * Select reads the entry at an index, refreshes a text and a ToolTip from it, then invokes its
 * callback.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable CS8604
#pragma warning disable CS8632
#pragma warning disable CS8602
#pragma warning disable CS8597

namespace App.Ui
{
    /// <summary>
    /// The items list starts empty, so stepping does nothing until AddItem has been called at least
    /// once.
    /// </summary>
    internal class OptionMenu : MenuItemView
    {
        /// <summary>
        /// Holds one option; Callback may be null, and then choosing the option only refreshes the
        /// text and tooltip.
        /// </summary>
        internal class MenuItem
        {
            public string Title { get; set; }

            public string Description { get; set; }

            public Action Callback { get; set; }

            public MenuItem()
            {
                Holder0712.Invoke(Holder0712.Instance01);
                Holder0712.Invoke(Holder0712.Instance02);
            }
        }

        private List<MenuItem> items;

        /// <summary>
        /// Starts at 0, which is a valid index only once an item exists; the modulo steps below
        /// keep it within 0 to items.Count - 1, and items never shrink.
        /// </summary>
        private int selectedIndex;

        public ToolTip PrimaryTip { get; set; }

        public ToolTip SecondaryTip { get; set; }

        public TextMeshProUGUI Caption { get; set; }

        /// <summary>
        /// addCancelButton defaults to false, so a cancel button is created only when the caller
        /// passes true.
        /// </summary>
        public OptionMenu(Transform parent, string text, string tooltip, bool addCancelButton = false)
        {
            Holder0712.Invoke(Holder0712.Instance01);
            Holder0712.Invoke(Holder0712.Instance02);
            items = new List<MenuItem>();
            selectedIndex = 0;

            // Construction stops with a NullReferenceException when this check fails, before any
            // GameObject has been instantiated under parent.
            if (!StateHolder065.Invoke(StateHolder065.Ready))
            {
                throw new NullReferenceException(Holder0562.Invoke(6432, Holder0562.Instance01));
            }

            // The clone is made before the child lookups below, which all start from this
            // instance.
            StateHolder022.Invoke(this, UnityEngine.Object.Instantiate<GameObject>(MenuBinder.ToggleButton, parent), StateHolder022.Item01);
            Holder0122.Invoke(this, Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0122.Instance05);
            Holder0142.Invoke(Holder089.Invoke(this, Holder089.Default), text, Holder0142.Instance01);
            Holder0382.Invoke(this, Holder0092.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder0562.Invoke(6486, Holder0562.Instance01), Holder0092.Instance01).GetComponent<TextMeshProUGUI>(), Holder0382.Instance03);
            Holder0142.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), text, Holder0142.Instance05);
            Holder086.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), true, Holder086.Tertiary);
            Holder0142.Invoke(this, text, Holder0142.Instance07);

            if (addCancelButton)
            {
                // The cancel clone sits under the same parent and is not kept in a field.
                GameObject cancelButton = UnityEngine.Object.Instantiate<GameObject>(MenuBinder.CancelButton, parent);
                Holder0142.Invoke(cancelButton, Holder0562.Invoke(7064, Holder0562.Instance01), Holder0142.Instance01);
            }

            ToolTip tip;
            AssignTip.Invoke(this, tip = Holder0092.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder0562.Invoke(6926, Holder0562.Instance01), Holder0092.Instance01).GetComponent<ToolTip>(), AssignTip.Primary);
            Holder087.Invoke(tip, LocalizationHelper.Invoke(tooltip, null, null, null, LocalizationHelper.Localize), Holder087.Instance);

            // The previous and next buttons are found by the same lookup chain with different
            // names; each onClick gets a delegate bound to this instance.
            Button previousButton = Holder110.Invoke(Holder0092.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder0562.Invoke(7086, Holder0562.Instance01), Holder0092.Instance01), Holder110.Secondary).GetComponent<Button>();
            Holder0252.Invoke(previousButton.onClick, Holder118.Invoke(new Action(OnPreviousClick), Holder118.Instance01), Holder0252.Instance01);

            Button nextButton = Holder110.Invoke(Holder0092.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder0562.Invoke(7148, Holder0562.Instance01), Holder0092.Instance01), Holder110.Secondary).GetComponent<Button>();
            Holder0252.Invoke(nextButton.onClick, Holder118.Invoke(new Action(OnNextClick), Holder118.Instance01), Holder0252.Instance01);
        }

        public void AddItem(string title, string description, Action callback)
        {
            MenuItem item = new MenuItem();
            Holder0142.Invoke(item, title, Holder0142.ItemTitle);
            Holder0142.Invoke(item, description, Holder0142.ItemDescription);
            StateHolder132.Invoke(item, callback, StateHolder132.MenuItem);
            items.Add(item);

            // Only the first added item triggers this call with index 0, so adding later items
            // leaves the current choice and its callback untouched.
            if (items.Count == 1)
            {
                SelectOption.Invoke(this, 0, SelectOption.Index);
            }
        }

        internal void SelectPrevious()
        {
            if (items.Count == 0)
            {
                return;
            }

            // Adding items.Count before the modulo keeps the result non-negative: with 3 items and
            // index 0, (0 - 1 + 3) % 3 = 2, the last entry.
            selectedIndex = (selectedIndex - 1 + items.Count) % items.Count;
            SelectOption.Invoke(this, selectedIndex, SelectOption.Index);
        }

        internal void SelectNext()
        {
            if (items.Count == 0)
            {
                return;
            }

            // With 3 items and index 2, (2 + 1) % 3 = 0, wrapping back to the first entry.
            selectedIndex = (selectedIndex + 1) % items.Count;
            SelectOption.Invoke(this, selectedIndex, SelectOption.Index);
        }

        /// <summary>
        /// Leaves selectedIndex unchanged; an index outside the list makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal void Select(int index)
        {
            MenuItem item = items[index];

            Holder0382.Invoke(this, Holder0092.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder0562.Invoke(7212, Holder0562.Instance01), Holder0092.Instance01).GetComponent<TextMeshProUGUI>(), Holder0382.OptionCaption);
            Holder0142.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.OptionCaption), ValueExtractor.Invoke(item, ValueExtractor.ItemTitle), Holder0142.Instance05);

            ToolTip tip;
            AssignTip.Invoke(this, tip = Holder0092.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder0562.Invoke(7312, Holder0562.Instance01), Holder0092.Instance01).GetComponent<ToolTip>(), AssignTip.Secondary);
            Holder087.Invoke(tip, LocalizationHelper.Invoke(ValueExtractor.Invoke(item, ValueExtractor.ItemDescription), null, null, null, LocalizationHelper.Localize), Holder087.Instance);

            Action callback = ClickActionOf.Invoke(item, ClickActionOf.MenuItem);
            // The null check lets entries be added without an action.
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// Passes only this instance on; the click handlers carry no index.
        /// </summary>
        private void OnPreviousClick()
        {
            ObjectMethods.Invoke(this, ObjectMethods.SelectPrevious);
        }

        private void OnNextClick()
        {
            ObjectMethods.Invoke(this, ObjectMethods.SelectNext);
        }
    }
}
