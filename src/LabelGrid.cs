/*
 * Builds a labelled grid section under a tab. Unless the clear flag is set, a copy of the sidebar
 * panel carries the text as a title label. A copy of the footer panel is always instantiated with
 * the same text, and it supplies the GridLayoutGroup whose child alignment the caller chooses.
 * That grid is cached so SetAnchor can change the alignment later without searching again.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace App.Ui
{
    internal class LabelGrid : DialogBuilder
    {
        /// <summary>
        /// Assigned once in the constructor from GetComponent, so it is null when the footer panel
        /// copy has no GridLayoutGroup.
        /// </summary>
        private readonly GridLayoutGroup _grid;

        public LabelGrid(Transform tab, string text, bool clear9sliceAndNormalText = false, TextAnchor childAlignment = TextAnchor.UpperCenter)
        {
            Bootstrap.Invoke(Bootstrap.Instance01);
            Bootstrap.Invoke(Bootstrap.Instance02);
            // Construction fails with a NullReferenceException when this readiness check is false,
            // before any panel is instantiated.
            if (!StateHolder065.Invoke(StateHolder065.Ready))
                throw new NullReferenceException(Strings.Invoke(6432, Strings.Instance01));
            bool cleared;
            Holder095.Invoke(this, cleared = clear9sliceAndNormalText, Holder095.Tertiary);
            // With clear9sliceAndNormalText set to true, no sidebar panel is created and the text
            // only reaches the footer copy. ToggleRow relies on this by passing true with an empty
            // string.
            if (!cleared)
            {
                StateHolder022.Invoke(this, UnityEngine.Object.Instantiate(MenuBinder.SidebarPanel, tab), StateHolder022.Item04);
                // Passing true lets GetComponentInChildren find the TextMeshProUGUI even when it
                // sits on an inactive child.
                Holder0382.Invoke(this, ObjectFinder.Invoke(this, ObjectFinder.Beta).GetComponentInChildren<TextMeshProUGUI>(true), Holder0382.Instance03);
                SerializerToggle.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), false, SerializerToggle.Kappa);
                SetOverflow.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), TextOverflowModes.Overflow, SetOverflow.Text);
                Holder0142.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Beta).GetComponentInChildren<TextMeshProUGUI>(), text, Holder0142.Instance05);
                Holder0142.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), text, Holder0142.Instance05);
                SerializerToggle.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), true, SerializerToggle.Tertiary);
                Holder0142.Invoke(this, text, Holder0142.Instance07);
            }
            StateHolder022.Invoke(this, UnityEngine.Object.Instantiate(MenuBinder.FooterPanel, tab), StateHolder022.Item01);
            Holder0142.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), text, Holder0142.Instance01);
            ChildCleaner.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary), null, ChildCleaner.DestroyChildren);
            StateHolder022.Invoke(this, ObjectFinder.Invoke(this, ObjectFinder.Default), StateHolder022.Item05);
            Holder0122.Invoke(this, TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary), Holder0122.Instance05);
            _grid = ObjectFinder.Invoke(this, ObjectFinder.Default).GetComponent<GridLayoutGroup>();
            StateHolder102.Invoke(_grid, childAlignment, StateHolder102.First);
            // The RectMask2D is read from the tab-side transform returned by
            // TransformFactory.Default. If there is none, GetComponent yields null rather than
            // throwing.
            StateHolder085.Invoke(this, TransformFactory.Invoke(tab, TransformFactory.Default).GetComponent<RectMask2D>(), StateHolder085.Current);
        }

        /// <summary>
        /// Reapplies the alignment to the cached grid. The default of UpperCenter matches the
        /// constructor's default.
        /// </summary>
        public void SetAnchor(TextAnchor alignment = TextAnchor.UpperCenter)
        {
            StateHolder102.Invoke(_grid, alignment, StateHolder102.First);
        }
    }
}
