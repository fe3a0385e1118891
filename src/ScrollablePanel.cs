/*
 * Builds a panel by cloning MenuBinder.PanelTemplate under a given parent, writing the title into
 * its title text, placing one copy of a text object taken from the template into its content area,
 * and setting the alignment of its vertical layout. After construction, the Show methods add
 * controls by passing this panel as the first argument to ToggleOption, OptionControl and
 * OptionMenu. SetAnchor can change the alignment later through the same layout group.
 */
using System;
using UnityEngine;
using VRC.UI.Elements;

#nullable disable
namespace App.Ui
{
  internal class ScrollablePanel : DialogBuilder
  {
    /// <summary>
    /// Written only by SetRoot, which the constructor calls with the panel's content transform.
    /// </summary>
    private Transform root;
    /// <summary>
    /// Taken from the cloned panel in the constructor and reused by SetAnchor, so both act on this
    /// panel's own layout.
    /// </summary>
    private readonly UnityEngine.UI.VerticalLayoutGroup layoutGroup;

    public Transform Root() => this.root;

    internal void SetRoot(Transform transform) => this.root = transform;

    public static implicit operator Transform(ScrollablePanel panel) => panel?.Root();

    public ScrollablePanel(Transform origin, string title, TextAnchor anchor = TextAnchor.UpperLeft)
    {
      // The check runs before anything is instantiated, so when it fails the constructor throws
      // without creating a clone.
      if (!StateHolder065.Invoke(StateHolder065.Instance01))
        throw new NullReferenceException(Strings.Invoke(6432, Strings.Instance01));
      StateHolder022.Invoke(this, UnityEngine.Object.Instantiate<GameObject>(MenuBinder.PanelTemplate, origin), StateHolder022.Item01);
      Holder0142.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), title, Holder0142.Instance01);
      // The text template is looked up on the shared PanelTemplate, not on the clone, so every
      // panel copies the same source object.
      GameObject textTemplate = ObjectFinder.Invoke(Holder0092.Invoke(TransformFactory.Invoke(MenuBinder.PanelTemplate, TransformFactory.Primary), Strings.Invoke(6630, Strings.Instance01), Holder0092.Instance01), ObjectFinder.Shared);
      Transform titleText = Holder0092.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary), Strings.Invoke(6740, Strings.Instance01), Holder0092.Instance01);
      Holder0142.Invoke(titleText.GetComponent<TMPro.TextMeshProUGUI>(), title, Holder0142.Instance05);
      Transform content = Holder0092.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary), Strings.Invoke(6776, Strings.Instance01), Holder0092.Instance01);
      ChildCleaner.Invoke(content, null, ChildCleaner.DestroyChildren);
      SetRoot(content);
      StateHolder022.Invoke(this, ObjectFinder.Invoke(content, ObjectFinder.Shared), StateHolder022.Item05);
      // Parenting the copy to the content transform places it inside the panel's layout.
      GameObject text = UnityEngine.Object.Instantiate<GameObject>(textTemplate, content);
      Holder0142.Invoke(text, Strings.Invoke(6854, Strings.Instance01), Holder0142.Instance01);
      this.layoutGroup = ObjectFinder.Invoke(this, ObjectFinder.Default).GetComponent<UnityEngine.UI.VerticalLayoutGroup>();
      StateHolder102.Invoke(this.layoutGroup, anchor, StateHolder102.First);
      // Unlike the earlier lookups, this RectMask2D is read from a transform reached from origin,
      // not from the clone.
      StateHolder085.Invoke(this, TransformFactory.Invoke(origin, TransformFactory.Default).GetComponent<UnityEngine.UI.RectMask2D>(), StateHolder085.Current);
    }

    public void SetAnchor(TextAnchor anchor = TextAnchor.UpperLeft)
    {
      StateHolder102.Invoke(this.layoutGroup, anchor, StateHolder102.First);
    }

    public void ShowDialog(
      string text,
      Action<bool> callback,
      bool defaultValue = false,
      string tooltip = "",
      bool startHidden = false)
    {
      // The new control is neither stored nor returned, so the caller keeps no handle to it.
      new ToggleOption(this, text, callback, tooltip, defaultValue, startHidden);
    }

    public void ShowSlider(
      string text,
      string tooltip,
      Action<float, OptionControl> callback,
      float defaultValue = 0.0f,
      float minValue = 0.0f,
      float maxValue = 100f,
      bool wholeNumbers = false,
      string suffix = "%",
      bool startHidden = false)
    {
      // With only text, tooltip and callback given, the slider runs from 0 to 100, starts at 0,
      // allows fractions and uses the suffix "%".
      new OptionControl(this, text, tooltip, callback, defaultValue, minValue, maxValue, wholeNumbers, suffix, startHidden);
    }

    public void ShowNotice(string title, string text)
    {
      // The last argument is always false here.
      new OptionMenu(this, title, text, false);
    }
  }
}
