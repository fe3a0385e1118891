/*
 * Builds a quick-menu toolbar button by cloning a template object under a parent transform and
 * then wiring the clone's components: a Button, an Image that receives the sprite, a StyleElement
 * and a ToolTip. The constructor runs all setup in a fixed order: a check that can throw, choosing
 * the parent, cloning, looking up components on the clone, replacing the click event, setting the
 * tooltip text and a final call with true. Clicks reach the class only through OnClick, which acts
 * on a stored page when one is set and then runs an optional callback.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using VRC.UI.Core.Styles;

namespace App.Ui
{
    internal class ToolbarButton : MenuItemView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Button button;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Image icon;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MenuButtonPage target;
        private StyleElement styleElement;

        /// <summary>
        /// The setter is private, so outside code can read the Button but only this class assigns
        /// it.
        /// </summary>
        public Button Button
        {
            get => button;
            internal set => button = value;
        }

        public Image Icon
        {
            get => icon;
            internal set => icon = value;
        }

        public MenuButtonPage GetTarget()
        {
            return target;
        }

        internal void SetTarget(MenuButtonPage value)
        {
            target = value;
        }

        /// <summary>
        /// Leaving parent at its default of null makes the constructor find a fallback transform;
        /// sprite and tooltip are applied only after the clone exists.
        /// </summary>
        public ToolbarButton(MenuButtonPage onClicked, string tooltip, Sprite sprite, bool active = true,
            Transform parent = null)
        {
            Bootstrap.Invoke(Bootstrap.Instance01);
            Bootstrap.Invoke(Bootstrap.Instance02);

            // When this check fails the constructor throws before anything is instantiated, so a
            // failed construction leaves no cloned object behind.
            if (!StateHolder065.Invoke(StateHolder065.Ready))
                throw new Exception(Strings.Invoke(9046, Strings.Instance01));

            AssignTargetPage.Invoke(this, onClicked, AssignTargetPage.Toolbar);

            // Parent is compared against null, its default, and only in that case is it replaced
            // by a transform looked up from a fixed string.
            if (ObjectValidator.Invoke(parent, null, ObjectValidator.Equality))
                parent = TransformFactory.Invoke(
                    VectorFactory.Invoke(Strings.Invoke(9084, Strings.Instance01), VectorFactory.Instance01),
                    TransformFactory.Primary);

            var template = Holder0092.Invoke(parent, Strings.Invoke(9304, Strings.Instance01),
                Holder0092.Instance01);

            // Instantiate makes a new GameObject under parent; every later component lookup reads
            // from this stored clone through ObjectFinder, never from the template.
            StateHolder022.Invoke(this,
                UnityEngine.Object.Instantiate<GameObject>(ObjectFinder.Invoke(template, ObjectFinder.Shared), parent),
                StateHolder022.Item01);

            Holder0142.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), Holder0032.Invoke(
                    ValueExtractor.Invoke(onClicked, ValueExtractor.PageTitle), Strings.Invoke(9340, Strings.Instance01), Holder0032.Instance02),
                Holder0142.Instance01);

            // The StyleElement is kept in a field because the next step passes it to another call
            // with false.
            styleElement = ObjectFinder.Invoke(this, ObjectFinder.Default).GetComponent<StyleElement>();

            SerializerToggle.Invoke(styleElement, false, SerializerToggle.Beta);

            // The Image comes from a child of the clone found by name, not from the clone's root
            // object.
            Holder094.Invoke(this,
                Holder0092.Invoke(
                    TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary),
                    Strings.Invoke(5194, Strings.Instance01), Holder0092.Instance01).GetComponent<Image>(),
                Holder094.Secondary);

            Holder0652.Invoke(Holder048.Invoke(this, Holder048.ToolbarIcon), sprite, Holder0652.Instance01);

            _ = Holder0092.Invoke(
                TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary),
                Strings.Invoke(5888, Strings.Instance01), Holder0092.Instance01);

            Holder1142.Invoke(this,
                ObjectFinder.Invoke(this, ObjectFinder.Default).GetComponent<Button>(),
                Holder1142.Instance04);

            StateHolder018.Invoke(
                ObjectFinder.Invoke(this, ObjectFinder.Default).GetComponent<MonoBehaviour1PublicVoVo5>(),
                StateHolder018.Third);

            // A cloned Button keeps the template's onClick listeners, so assigning a fresh
            // ButtonClickedEvent drops them; without this, a click would also run the template's
            // original action.
            StateHolder111.Invoke(this, StateHolder111.Toolbar).onClick = new Button.ButtonClickedEvent();
            // After the reset, OnClick is the only listener added here.
            Holder0252.Invoke(StateHolder111.Invoke(this, StateHolder111.Toolbar).onClick,
                Holder118.Invoke(new Action(OnClick), Holder118.Instance01), Holder0252.Instance01);

            {
                // The tooltip text is passed through a localization call before being set on the
                // clone's ToolTip component.
                ToolTip toolTip = ObjectFinder.Invoke(this, ObjectFinder.Default).GetComponent<ToolTip>();
                Holder087.Invoke(toolTip,
                    LocalizationHelper.Invoke(tooltip, null, null, null, LocalizationHelper.Localize),
                    Holder087.Instance);
            }

            // This call with true runs last, after every component has been set up.
            SerializerToggle.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), true,
                SerializerToggle.Alpha);
        }

        /// <summary>
        /// Both steps are null-guarded, so a button with no stored page or no callback still
        /// handles clicks without error.
        /// </summary>
        private void OnClick()
        {
            var page = TargetPageOf.Invoke(this, TargetPageOf.Toolbar);
            if (page != null)
                DisposableHelper.Invoke(page, DisposableHelper.RefreshPages);

            Action callback = ClickActionOf.Invoke(this, ClickActionOf.View);
            if (callback != null)
                callback();
        }
    }
}
