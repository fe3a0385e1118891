/*
 * Builds a two-tile dialog under a given parent GameObject. The constructor runs a guard check,
 * creates a holder GameObject and a nested GameObject, and adds a LayoutElement. It then creates a
 * confirm TileCard and a cancel TileCard at opposite vertical offsets. Each tile gets a
 * parameterless action bound to a ButtonHandlers object that holds both callbacks and the dialog
 * itself, so a firing tile calls the caller's handler with this dialog as its argument.
 * ActionHandlers does the reverse, turning plain Action callbacks into Action<ConfirmDialog> ones
 * that ignore the dialog.
 */
using System;

namespace App.Ui
{
    internal class ConfirmDialog : TooltipController
    {
        /// <summary>
        /// Backing field read by GetContainer and written by the private SetContainer.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private UnityEngine.Transform container;

        /// <summary>
        /// Tile for the confirm action, exposed read-only through GetOkButton.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TileCard okButton;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TileCard cancelButton;

        /// <summary>
        /// Static slot read by IsInstanceNull and GetInstance; the constructor does not set it.
        /// </summary>
        internal static ConfirmDialog Instance9;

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
        public TileCard GetOkButton()
        {
            return okButton;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void SetOkButton(TileCard value)
        {
            okButton = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public TileCard GetCancelButton()
        {
            return cancelButton;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void SetCancelButton(TileCard value)
        {
            cancelButton = value;
        }

        /// <summary>
        /// Neither callback is null-checked here: a null onConfirm or onCancel surfaces as a
        /// NullReferenceException when the matching handler method runs, not during construction.
        /// </summary>
        public ConfirmDialog(UnityEngine.GameObject parent, string confirmText, string confirmTooltip, Action<ConfirmDialog> onConfirm, string cancelText, string cancelTooltip, Action<ConfirmDialog> onCancel)
        {
            // The handler object is filled before anything else so both tile actions can bind to
            // it later; it keeps a reference to this dialog, which is what each callback receives.
            var handlers = new ConfirmDialog.ButtonHandlers();
            handlers.OnConfirm = onConfirm;
            handlers.OnCancel = onCancel;
            handlers.Dialog = this;
            // If this guard returns false, the constructor throws before any GameObject is
            // created, so a failed check leaves nothing new in the scene.
            if (!StateHolder065.Invoke(StateHolder065.Instance01))
            {
                throw new NullReferenceException(Holder0562.Invoke(6432, Holder0562.Instance01));
            }

            UnityEngine.Transform row;
            UnityEngine.GameObject holder;
            // Later steps read transforms back from this dialog (the Zeta and Omega lookups), so
            // the objects created in these first steps must exist before those lookups run.
            StateHolder022.Invoke(this, holder = new UnityEngine.GameObject(Holder0562.Invoke(8828, Holder0562.Instance01)), StateHolder022.Item01);
            Holder0122.Invoke(this, row = Holder110.Invoke(holder, Holder110.Primary), Holder0122.Instance05);
            Holder0122.Invoke(row, Holder110.Invoke(parent, Holder110.Primary), Holder0122.Instance02);
            StateHolder082.Invoke(Holder110.Invoke(this, Holder110.Zeta), StateHolder082.Current);
            // A LayoutElement is attached to the dialog's object, the same object whose transform
            // is passed alongside the second new GameObject on the next steps.
            Holder089.Invoke(this, Holder089.Default).AddComponent<UnityEngine.UI.LayoutElement>();
            Holder0122.Invoke(this, row = Holder110.Invoke(new UnityEngine.GameObject(Holder0562.Invoke(8866, Holder0562.Instance01)), Holder110.Shared), Holder0122.Instance12);
            Holder0122.Invoke(row, Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0122.Instance02);
            StateHolder082.Invoke(Holder110.Invoke(this, Holder110.Omega), StateHolder082.Current);
            // The Omega transform receives an offset of (0, -3, 0); the same StateHolder107 call
            // later receives each tile's own offset.
            StateHolder107.Invoke(Holder110.Invoke(this, Holder110.Omega), new UnityEngine.Vector3(0f, -3f, 0f),
                StateHolder107.Item02);
            TileCard tile;
            // The confirm tile's action is a delegate bound to handlers.InvokeConfirm, so it
            // forwards to onConfirm with this dialog; the literal arguments true, false, null,
            // Normal and false are the same for both tiles.
            StateHolder013.Invoke(this, tile = new TileCard(Holder110.Invoke(this, Holder110.Omega), confirmText, confirmTooltip, new System.Action(handlers.InvokeConfirm), true, false, null,
                MenuItemView.HalfType.Normal, false), StateHolder013.First);
            // The confirm tile gets +50 on y and the cancel tile gets -51, so the pair sits 101
            // units apart vertically.
            StateHolder107.Invoke(
                Holder110.Invoke(tile, Holder110.Sigma),
                new UnityEngine.Vector3(0f, 50f, 0f),
                StateHolder107.Item02);
            StateHolder013.Invoke(this, tile = new TileCard(Holder110.Invoke(this, Holder110.Omega), cancelText, cancelTooltip, new System.Action(handlers.InvokeCancel), true, false, null,
                MenuItemView.HalfType.Normal, false), StateHolder013.Second);
            StateHolder107.Invoke(
                Holder110.Invoke(tile, Holder110.Sigma),
                new UnityEngine.Vector3(0f, -51f, 0f),
                StateHolder107.Item02);
        }

        internal static bool IsInstanceNull()
        {
            return Instance9 == null;
        }

        internal static ConfirmDialog GetInstance()
        {
            return Instance9;
        }

        /// <summary>
        /// Works like a closure: its fields are set once by the constructor and read each time a
        /// tile fires.
        /// </summary>
        private sealed class ButtonHandlers
        {
            public Action<ConfirmDialog> OnConfirm;
            public ConfirmDialog Dialog;
            public Action<ConfirmDialog> OnCancel;
            internal static ConfirmDialog.ButtonHandlers Instance;

            public ButtonHandlers()
            {
            }

            internal void InvokeConfirm()
            {
                // Passes the stored dialog rather than any sender, so the handler can reach the
                // dialog's tiles and container.
                OnConfirm(Dialog);
            }

            internal void InvokeCancel()
            {
                OnCancel(Dialog);
            }

            internal static bool IsInstanceNull()
            {
                return Instance == null;
            }

            internal static ConfirmDialog.ButtonHandlers GetInstance()
            {
                return Instance;
            }
        }

        /// <summary>
        /// Adapts parameterless Action callbacks to the Action&lt;ConfirmDialog&gt; shape the
        /// constructor expects; the dialog argument is ignored.
        /// </summary>
        private sealed class ActionHandlers
        {
            public Action OnConfirm;
            public Action OnCancel;
            private static ConfirmDialog.ActionHandlers Instance;

            public ActionHandlers()
            {
            }

            internal void HandleConfirm(ConfirmDialog dialog)
            {
                this.OnConfirm();
            }

            internal void HandleCancel(ConfirmDialog dialog)
            {
                this.OnCancel();
            }

            internal static bool IsInstanceNull()
            {
                return Instance == null;
            }

            internal static ConfirmDialog.ActionHandlers GetInstance()
            {
                return Instance;
            }
        }
    }
}
