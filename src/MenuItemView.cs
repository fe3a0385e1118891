/*
 * Represents one clickable menu entry: it keeps its button, icon, click action and label in
 * fields, and routes sprite, colour, visibility and layout changes through Holder and StateHolder
 * calls on parts reached from the view. BindOnClick first clears the button's Unity click event,
 * then registers the caller's handler and a refresh callback. The handler is given whichever
 * TileCard is in the selection field when the click fires. PlaceHalf then positions the icon,
 * label and child transforms for one of three layouts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace App.Ui
{
    internal class MenuItemView : TooltipController
    {
        /// <summary>
        /// Picks the layout branch in PlaceHalf. Top and Bottom also move the 5888 child, to +53
        /// and -53; Normal leaves it where the shifted step placed it.
        /// </summary>
        public enum HalfType
        {
            Top,
            Normal,
            Bottom
        }

        private Button targetButton;

        private Image icon;

        private Action clicked;

        private string label;

        /// <summary>
        /// ClickCapture.InvokeHandler reads this at click time, not at bind time, so a value set
        /// after BindOnClick still reaches the handler. If it is never set, the handler receives
        /// null.
        /// </summary>
        internal TileCard selection;

        public Action Callback { get => GetClicked(); set => SetClicked(value); }

        public Button GetTargetButton()
        {
            return targetButton;
        }

        internal void SetTargetButton(Button button)
        {
            targetButton = button;
        }

        public Image GetIcon()
        {
            return icon;
        }

        internal void SetIcon(Image image)
        {
            icon = image;
        }

        public Action GetClicked()
        {
            return clicked;
        }

        public void SetClicked(Action action)
        {
            clicked = action;
        }

        public string GetLabel()
        {
            return label;
        }

        internal void SetLabel(string text)
        {
            label = text;
        }

        public void ApplySprite(Sprite sprite)
        {
            // Passes the sprite to Holder0652 together with the object Holder048 returns for this
            // view. GetSprite and SetColor start from that same Holder048 object.
            Holder0652.Invoke(Holder048.Invoke(this, Holder048.Shared), sprite, Holder0652.Instance01);
        }

        public void ShowSprite(Sprite sprite)
        {
            Holder0652.Invoke(Holder048.Invoke(this, Holder048.Shared), sprite, Holder0652.Instance01);
        }

        public Sprite GetSprite()
        {
            return SpriteOf.Invoke(Holder048.Invoke(this, Holder048.Shared), SpriteOf.Image);
        }

        public void SetVisible(bool visible)
        {
            // Walks down to the child looked up with 5860, the same child PlaceHalf moves down by
            // 34, and passes the flag on through Holder086.
            Holder086.Invoke(Holder089.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(5860, Holder0562.Instance01), Holder0092.Instance01), Holder089.Shared), visible, Holder086.Alpha);
        }

        public void SetColor(Color color)
        {
            Holder004.Invoke(Holder048.Invoke(this, Holder048.Shared), color, Holder004.Instance);
        }

        public override string BuildTooltipText(string text)
        {
            // Holder0142 runs with the same text before the return value is computed, so its
            // effect is already in place when StateHolder051 is called.
            Holder0142.Invoke(this, text, Holder0142.Instance06);
            return StateHolder051.Invoke(this, text, StateHolder051.Second);
        }

        public void SetCompleteHandler(Action onComplete)
        {
            // ActionHolder adapts a plain Action to the Action<TileCard> that StateHolder007
            // expects, and the card is ignored. A null onComplete is accepted here and fails only
            // when invoked.
            var holder = new ActionHolder();
            holder.Callback = onComplete;
            StateHolder007.Invoke(this, new Action<TileCard>(holder.Invoke), StateHolder007.Current);
        }

        public void BindOnClick(Action<TileCard> onClick)
        {
            // The capture keeps a reference to this view, so the handler sees the current
            // selection rather than a copy.
            var capture = new ClickCapture();
            capture.handler = onClick;
            capture.owner = this;
            // Swapping in a fresh ButtonClickedEvent drops every listener added earlier. Because
            // of this, repeated calls do not stack RefreshView listeners.
            StateHolder111.Invoke(this, StateHolder111.Second).onClick = new Button.ButtonClickedEvent();
            // The caller's handler goes to StateHolder132. Only RefreshView is added to the Unity
            // onClick event.
            StateHolder132.Invoke(this, (Action)capture.InvokeHandler, StateHolder132.First);
            Holder0252.Invoke(StateHolder111.Invoke(this, StateHolder111.Second).onClick, Holder118.Invoke((Action)capture.RefreshView, Holder118.Instance01), Holder0252.Instance01);
        }

        public void SetImageSprite(Sprite sprite)
        {
            // Looks up the 5888 child, the same one PlaceHalf repositions, and sets the sprite on
            // its Image component.
            Holder0652.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(5888, Holder0562.Instance01), Holder0092.Instance01).GetComponent<Image>(), sprite, Holder0652.Instance01);
            Holder0652.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(5888, Holder0562.Instance01), Holder0092.Instance01).GetComponent<Image>(), sprite, Holder0652.Instance01);
        }

        internal void ResetPosition()
        {
            // Writes a zero vector through the same call that PlaceHalf uses for its 90, 43 or -5
            // offset, which returns that transform to its origin.
            StateHolder107.Invoke(Holder110.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), Holder110.Alpha), new Vector3(0f, 0f, 0f), StateHolder107.Item02);
        }

        public void PlaceHalf(HalfType half, bool shifted)
        {
            // Uses the same Holder086 call as SetVisible, fixed to false, on the object reached
            // through Holder048.
            Holder086.Invoke(Holder089.Invoke(Holder048.Invoke(this, Holder048.Shared), Holder089.Shared), false, Holder086.Shared);
            StateHolder017.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), 22f, StateHolder017.Item01);

            Transform child = Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(5860, Holder0562.Instance01), Holder0092.Instance01);
            // The new position is relative to the current one, so each call lowers y by another
            // 34. For example, y moves from 10 to -24, and a second call takes it to -58.
            StateHolder107.Invoke(child, new Vector3(PositionQuery.Invoke(child, PositionQuery.LocalPosition).x, PositionQuery.Invoke(child, PositionQuery.LocalPosition).y - 34f, PositionQuery.Invoke(child, PositionQuery.LocalPosition).z), StateHolder107.Item02);

            // When shifted is true, the 5888 child's RectTransform gets -115 instead of -80, which
            // places it 35 units lower.
            if (!shifted)
            {
                Holder009.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(5888, Holder0562.Instance01), Holder0092.Instance01).GetComponent<RectTransform>(), new Vector2(0f, -80f), Holder009.Instance);
            }
            else
            {
                Holder009.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(5888, Holder0562.Instance01), Holder0092.Instance01).GetComponent<RectTransform>(), new Vector2(0f, -115f), Holder009.Instance);
            }

            // Every case first zeroes the Holder048 transform, then sets the InstanceHolder05
            // offset: 90 for Top, 43 for Normal and -5 for Bottom.
            switch (half)
            {
                case HalfType.Top:
                    StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(this, Holder048.Shared), Holder110.Secondary), new Vector3(0f, 0f, 0f), StateHolder107.Item02);
                    StateHolder107.Invoke(Holder110.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), Holder110.Alpha), new Vector3(0f, 90f, 0f), StateHolder107.Item02);
                    StateHolder107.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(5888, Holder0562.Instance01), Holder0092.Instance01), new Vector3(0f, 53f, 0f), StateHolder107.Item02);
                    break;
                case HalfType.Normal:
                    StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(this, Holder048.Shared), Holder110.Secondary), new Vector3(0f, 0f, 0f), StateHolder107.Item02);
                    StateHolder107.Invoke(Holder110.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), Holder110.Alpha), new Vector3(0f, 43f, 0f), StateHolder107.Item02);
                    break;
                case HalfType.Bottom:
                    StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(this, Holder048.Shared), Holder110.Secondary), new Vector3(0f, 0f, 0f), StateHolder107.Item02);
                    StateHolder107.Invoke(Holder110.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), Holder110.Alpha), new Vector3(0f, -5f, 0f), StateHolder107.Item02);
                    StateHolder107.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(5888, Holder0562.Instance01), Holder0092.Instance01), new Vector3(0f, -53f, 0f), StateHolder107.Item02);
                    break;
            }
        }

        public MenuItemView()
        {
            Holder0712.Invoke(Holder0712.Instance01);
            Holder0712.Invoke(Holder0712.Instance02);
        }

        private sealed class ActionHolder
        {
            public Action Callback;

            public ActionHolder()
            {
                Holder0712.Invoke(Holder0712.Instance01);
                Holder0712.Invoke(Holder0712.Instance02);
            }

            internal void Invoke(TileCard card)
            {
                // Callback is not checked, so a null Callback throws here at click time.
                Callback();
            }
        }

        private sealed class ClickCapture
        {
            public Action<TileCard> handler;

            public MenuItemView owner;

            public ClickCapture()
            {
                Holder0712.Invoke(Holder0712.Instance01);
                Holder0712.Invoke(Holder0712.Instance02);
            }

            internal void InvokeHandler()
            {
                // Calls the stored handler with the owner's selection as it stands at this moment.
                handler(owner.selection);
            }

            internal void RefreshView()
            {
                // This is the only listener on the Unity onClick event after BindOnClick, and it
                // runs on every press.
                SafeCall.Invoke(ClickActionOf.Invoke(owner, ClickActionOf.View), ValueExtractor.Invoke(owner, ValueExtractor.Item08), SafeCall.Plain);
            }
        }
    }
}
