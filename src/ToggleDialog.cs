/*
 * Builds a dialog with two on/off toggle rows under a given parent GameObject, in the same
 * construction order as the confirm dialog: a guard check, a holder GameObject, then a nested
 * GameObject with a LayoutElement on the dialog's object, then two ToggleRow2 rows. Each row gets
 * its own label, pair of tooltips, change callback and starting state, while both share the
 * optional on and off sprites. The rows sit at y offsets of +50 and -51 with their own widths. The
 * rows and container are read back through public getters.
 */
using System;

namespace App.Ui
{
    internal class ToggleDialog : TooltipController
    {
        /// <summary>
        /// Backing field for GetContainer, written through the private SetContainer.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private UnityEngine.Transform container;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ToggleRow2 primaryToggle;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ToggleRow2 secondaryToggle;

        /// <summary>
        /// Private static slot read by IsInstanceNull and GetInstance10; the constructor does not
        /// assign it.
        /// </summary>
        private static ToggleDialog Instance10;

        [System.Runtime.CompilerServices.SpecialName]
        public UnityEngine.Transform GetContainer()
        {
            return container;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void SetContainer(UnityEngine.Transform value)
        {
            container = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public ToggleRow2 GetPrimaryToggle()
        {
            return primaryToggle;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void SetPrimaryToggle(ToggleRow2 value)
        {
            primaryToggle = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public ToggleRow2 GetSecondaryToggle()
        {
            return secondaryToggle;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void SetSecondaryToggle(ToggleRow2 value)
        {
            secondaryToggle = value;
        }

        /// <summary>
        /// Defaults are no sprites, a width of 24 for each row, and both rows starting off. For
        /// example, passing firstState true and leaving secondState unset gives a first row that
        /// starts on and a second that starts off.
        /// </summary>
        public ToggleDialog(UnityEngine.GameObject parent, string firstText, string firstOnTooltip, string firstOffTooltip, System.Action<bool> onFirstChanged, string secondText, string secondOnTooltip, string secondOffTooltip, System.Action<bool> onSecondChanged,
            UnityEngine.Sprite onSprite = null, UnityEngine.Sprite offSprite = null, float firstWidth = 24f, float secondWidth = 24f, bool firstState = false, bool secondState = false)
        {
            // A false guard result throws NullReferenceException before any GameObject is created.
            if (!StateHolder065.Invoke(StateHolder065.Instance01))
            {
                throw new NullReferenceException(Holder0562.Invoke(6432, Holder0562.Instance01));
            }

            UnityEngine.Transform row;
            UnityEngine.GameObject holder;
            StateHolder022.Invoke(this, holder = new UnityEngine.GameObject(Holder0562.Invoke(8828, Holder0562.Instance01)),
                StateHolder022.Item01);
            Holder0122.Invoke(this, row = Holder110.Invoke(holder, Holder110.Primary), Holder0122.Instance05);
            Holder0122.Invoke(row, Holder110.Invoke(parent, Holder110.Primary), Holder0122.Instance02);
            StateHolder082.Invoke(Holder110.Invoke(this, Holder110.Zeta), StateHolder082.Current);
            Holder089.Invoke(this, Holder089.Default).AddComponent<UnityEngine.UI.LayoutElement>();
            // This step uses Instance13 where the confirm dialog uses Instance12, and the later
            // lookups use Omicron instead of Omega; the rest of the setup matches.
            Holder0122.Invoke(this, row = Holder110.Invoke(new UnityEngine.GameObject(Holder0562.Invoke(8866, Holder0562.Instance01)), Holder110.Shared), Holder0122.Instance13);
            Holder0122.Invoke(row, Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0122.Instance02);
            StateHolder082.Invoke(Holder110.Invoke(this, Holder110.Omicron), StateHolder082.Current);
            StateHolder107.Invoke(Holder110.Invoke(this, Holder110.Omicron), new UnityEngine.Vector3(0f, -3f, 0f),
                StateHolder107.Item02);
            ToggleRow2 toggleRow;
            // The change callback goes straight to the row without wrapping, so it receives only
            // the bool state, not the dialog. onSprite and offSprite go to both rows, so the two
            // rows cannot show different icons.
            Holder0242.Invoke(this, toggleRow = new ToggleRow2(Holder110.Invoke(this, Holder110.Omicron), firstText, onFirstChanged, firstState, firstOnTooltip, firstOffTooltip,
                onSprite, offSprite, false), Holder0242.Instance01);
            // First row: y offset +50 with firstWidth, which is 24 unless given.
            StateHolder068.Invoke(toggleRow,
                new UnityEngine.Vector3(0f, 50f, 0f),
                firstWidth,
                StateHolder068.First);
            Holder0242.Invoke(this, toggleRow = new ToggleRow2(Holder110.Invoke(this, Holder110.Omicron), secondText, onSecondChanged, secondState, secondOnTooltip, secondOffTooltip, onSprite, offSprite, false), Holder0242.Instance02);
            // Second row: y offset -51 with secondWidth, reusing StateHolder068.First, so the rows
            // differ here only in offset and width.
            StateHolder068.Invoke(
                toggleRow,
                new UnityEngine.Vector3(0f, -51f, 0f),
                secondWidth,
                StateHolder068.First);
        }

        internal static bool IsInstanceNull()
        {
            return Instance10 == null;
        }

        internal static ToggleDialog GetInstance10()
        {
            return Instance10;
        }
    }
}
