/*
 * Builds a choice dialog under a given tab object with one TileCard per supplied action, all
 * inside the constructor. A new root object gets a LayoutElement, and a second object becomes the
 * parent of every card. The top card is always built. The middle and bottom cards exist only when
 * their actions are non-null. Each card is moved to a fixed vertical offset right after it is
 * created. The accessors only return the stored references, so nothing else has to be called
 * before the dialog is usable.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

namespace App.Ui
{
    internal class ChoiceDialog : TooltipController
    {
        /// <summary>
        /// The DebuggerBrowsable attribute hides these backing fields from the debugger's variable
        /// view, so inspect them through the accessor methods instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Transform _panel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TileCard _title;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TileCard _confirm;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TileCard _cancel;

        public Transform RootTransform()
        {
            return _panel;
        }

        internal void SetRootTransform(Transform value)
        {
            _panel = value;
        }

        public TileCard Title()
        {
            return _title;
        }

        internal void SetTitle(TileCard value)
        {
            _title = value;
        }

        public TileCard Confirm()
        {
            return _confirm;
        }

        internal void SetConfirm(TileCard value)
        {
            _confirm = value;
        }

        public TileCard Cancel()
        {
            return _cancel;
        }

        internal void SetCancel(TileCard value)
        {
            _cancel = value;
        }

        /// <summary>
        /// Only the action parameters decide which cards exist. A middle title or text passed with
        /// a null middleAction is ignored, and the same holds for the bottom title, text and
        /// action.
        /// </summary>
        public ChoiceDialog(GameObject tab, string topTitle, string topText, Action topAction, string middleTitle = null, string middleText = null, Action middleAction = null, string bottomTitle = null, string bottomText = null, Action bottomAction = null)
        {
            // Both Bootstrap calls run before any object is created, and every constructor in
            // these widgets starts with the same pair.
            Bootstrap.Invoke(Bootstrap.Instance01);
            Bootstrap.Invoke(Bootstrap.Instance02);
            Transform transform;
            GameObject root;
            StateHolder022.Invoke(this, root = new GameObject(Strings.Invoke(8882, Strings.Instance01)), StateHolder022.Item01);
            Holder0122.Invoke(this, transform = TransformFactory.Invoke(root, TransformFactory.Primary), Holder0122.Instance05);
            Holder0122.Invoke(transform, TransformFactory.Invoke(tab, TransformFactory.Primary), Holder0122.Instance02);
            StateHolder082.Invoke(TransformFactory.Invoke(this, TransformFactory.Zeta), StateHolder082.Current);
            ObjectFinder.Invoke(this, ObjectFinder.Default).AddComponent<LayoutElement>();
            Holder0122.Invoke(this, transform = TransformFactory.Invoke(new GameObject(Strings.Invoke(8866, Strings.Instance01)), TransformFactory.Shared), Holder0122.Instance09);
            Holder0122.Invoke(transform, TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary), Holder0122.Instance02);
            StateHolder082.Invoke(Holder026.Invoke(this, Holder026.Instance), StateHolder082.Current);
            // The object that is passed as parent to every TileCard is shifted 3 units down on y
            // before any card is added to it.
            TransformSetter.Invoke(Holder026.Invoke(this, Holder026.Instance), new Vector3(0.0f, -3f, 0.0f), TransformSetter.Item02);
            // The top card uses HalfType.Top and is always created. The transform reached through
            // Holder066 is then set to y = 10.7.
            StateHolder013.Invoke(this, new TileCard(Holder026.Invoke(this, Holder026.Instance), topTitle, topText, topAction, true, false, null, MenuItemView.HalfType.Top, true), StateHolder013.Third);
            TransformSetter.Invoke(TransformFactory.Invoke(Holder066.Invoke(this, Holder066.Instance), TransformFactory.Sigma), new Vector3(0.0f, 10.7f, 0.0f), TransformSetter.Item02);
            TileCard card;
            if (middleAction != null)
            {
                StateHolder013.Invoke(this, card = new TileCard(Holder026.Invoke(this, Holder026.Instance), middleTitle, middleText, middleAction, true, false, null, MenuItemView.HalfType.Normal, true), StateHolder013.Fourth);
                // The middle card is placed at y = -1.36, between the top offset of 10.7 and the
                // bottom offset of -13.88.
                TransformSetter.Invoke(TransformFactory.Invoke(card, TransformFactory.Sigma), new Vector3(0.0f, -1.36f, 0.0f), TransformSetter.Item02);
            }
            // Returning here leaves the dialog with one or two cards, and no later step depends on
            // the bottom card existing.
            if (bottomAction == null)
                return;
            StateHolder013.Invoke(this, card = new TileCard(Holder026.Invoke(this, Holder026.Instance), bottomTitle, bottomText, bottomAction, true, false, null, MenuItemView.HalfType.Bottom, true), StateHolder013.Fifth);
            TransformSetter.Invoke(TransformFactory.Invoke(card, TransformFactory.Sigma), new Vector3(0.0f, -13.88f, 0.0f), TransformSetter.Item02);
        }
    }
}
