/*
 * Builds a toggle row by cloning a template that is created once and kept in the static template
 * field. The first row builds a throwaway TileCard under MenuBinder.FooterPanel, takes its
 * transform, runs a helper over the button and three named children, adds a Toggle, and duplicates
 * the indicator. Every row then clones that template under its own parent. It looks up the Toggle,
 * the text and two images, offsets the two indicators, registers the change callback, applies the
 * initial state and chooses the matching tooltip. SetChecked changes the state later and returns
 * the row so calls can be chained.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace App.Ui {
  internal class ToggleRow2 : ToggleView {
    /// <summary>
    /// Null until the first row is built; after that, every row is cloned from it.
    /// </summary>
    private static Transform template;
    internal static ToggleRow2 Instance5;

    public ToggleRow2 (Transform parent, string text, Action<bool> onValueChanged, bool isOn = false, string tooltipOn = null, string tooltipOff = null, Sprite icon = null, Sprite altIcon = null, bool adjustSize = false)
      : this(parent, text, onValueChanged == null ? null : new Action<bool, ToggleRow2>((b, _) => onValueChanged(b)), isOn, tooltipOn, tooltipOff, icon, altIcon, adjustSize) { }

    public ToggleRow2 (Transform parent, string text, Action<bool, ToggleRow2> onValueChanged, bool isOn = false, string tooltipOn = null, string tooltipOff = null, Sprite icon = null, Sprite altIcon = null, bool adjustSize = false) {
			if (!StateHolder065.Invoke(StateHolder065.Ready)) throw new NullReferenceException(Holder0562.Invoke(6432, Holder0562.Instance01));

			// Supplied tooltips are used as given. Otherwise a default is made from text, after a
			// helper call with a looked-up string and string.Empty, combined with a prefix that
			// differs for off and on.
			if (tooltipOff == null) tooltipOff = Holder0032.Invoke(Holder0562.Invoke(8654, Holder0562.Instance01), Replace.Invoke(text, Holder0562.Invoke(8674, Holder0562.Instance01), string.Empty, Replace.Text), Holder0032.Instance02);
			if (tooltipOn == null) tooltipOn = Holder0032.Invoke(Holder0562.Invoke(8680, Holder0562.Instance01), Replace.Invoke(text, Holder0562.Invoke(8674, Holder0562.Instance01), string.Empty, Replace.Text), Holder0032.Instance02);

			if (Holder117.Invoke(template, null, Holder117.Equality)) {
				// The base tile gets an empty tooltip and a no-op click handler. Its own
				// constructor also assigns selection.
				TileCard baseCard = new TileCard(Holder110.Invoke(MenuBinder.FooterPanel, Holder110.Primary), text, string.Empty, _ => { }, false, false, null, MenuItemView.HalfType.Normal, false);
				template = Holder110.Invoke(baseCard, Holder110.Sigma);
				StateHolder018.Invoke(((Component)template).GetComponent<Button>(), StateHolder018.Second);
				StateHolder018.Invoke(Holder0092.Invoke(template, Holder0562.Invoke(8596, Holder0562.Instance01), Holder0092.Instance01), StateHolder018.Second);
				StateHolder018.Invoke(Holder0092.Invoke(template, Holder0562.Invoke(8702, Holder0562.Instance01), Holder0092.Instance01), StateHolder018.Second);
				StateHolder018.Invoke(Holder0092.Invoke(template, Holder0562.Invoke(5860, Holder0562.Instance01), Holder0092.Instance01), StateHolder018.Second);
				// Adding the Toggle here means every clone carries one, so GetOrAddComponent below
				// usually finds it rather than adding one.
				Holder089.Invoke(template, Holder089.Shared).AddComponent<Toggle>(); //Toggle
				Transform indicator = Holder110.Invoke(Holder048.Invoke(baseCard, Holder048.Alpha), Holder110.Secondary);
				Holder0142.Invoke(indicator, Holder0562.Invoke(8728, Holder0562.Instance01), Holder0142.Instance01);
				// The copy is taken before the scaling below, so only the original indicator's
				// child ends up at 0.7 scale.
				Transform indicatorCopy = UnityEngine.Object.Instantiate<Transform>(indicator, Holder110.Invoke(indicator, Holder110.Default));
				Holder0142.Invoke(indicatorCopy, Holder0562.Invoke(8748, Holder0562.Instance01), Holder0142.Instance01);
				Holder086.Invoke(Holder089.Invoke(indicator, Holder089.Shared), true, Holder086.Shared);
				Holder086.Invoke(Holder089.Invoke(indicatorCopy, Holder089.Shared), true, Holder086.Shared);
				StateHolder107.Invoke(Holder110.Invoke(indicator, Holder110.Secondary), new Vector3(0.7f, 0.7f, 0.7f), StateHolder107.Item01);
				// The template is passed false where each row is passed true below, so the two
				// differ in that state.
				Holder086.Invoke(Holder089.Invoke(template, Holder089.Shared), false, Holder086.Alpha);
			}
			Transform root;
			Holder0122.Invoke(this, root = UnityEngine.Object.Instantiate<Transform>(template, parent), Holder0122.Instance05);
			StateHolder022.Invoke(this, Holder089.Invoke(root, Holder089.Shared), StateHolder022.Item01);
			Holder086.Invoke(Holder089.Invoke(this, Holder089.Default), true, Holder086.Alpha);
			Holder0142.Invoke(Holder089.Invoke(this, Holder089.Default), text, Holder0142.Instance01);

			// Returns the Toggle cloned from the template, or adds one if the root lacks it.
			AssignToggle.Invoke(this, MenuCache.GetOrAddComponent<Toggle>(Holder110.Invoke(this, Holder110.Zeta)), AssignToggle.View); //Toggle component
			Holder0382.Invoke(this, ((Component)Holder110.Invoke(this, Holder110.Zeta)).GetComponentInChildren<TMPro.TextMeshProUGUI>(), Holder0382.Instance03);
			Holder0142.Invoke(this, text, Holder0142.Instance07); //set Button Text
			Holder0142.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), text, Holder0142.Instance05); //Set label
			Holder086.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), true, Holder086.Tertiary);

			Holder094.Invoke(this, ((Component)Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(8766, Holder0562.Instance01), Holder0092.Instance01)).GetComponent<Image>(), Holder094.Secondary);
			Holder094.Invoke(this, ((Component)Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(8796, Holder0562.Instance01), Holder0092.Instance01)).GetComponent<Image>(), Holder094.Primary);
			// Moves the left-side child to x = -46 and the right-side child to x = 49, placing the
			// two indicators on opposite sides.
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(this, Holder048.Primary), Holder110.Secondary), new Vector3(-46f, 0f, 0f), StateHolder107.Item02); //Left styling
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(this, Holder048.Default), Holder110.Secondary), new Vector3(49f, 0f, 0f), StateHolder107.Item02); //right styling
			// The callback is registered before the initial state is applied on the next step.
			Holder010.Invoke(this, onValueChanged, Holder010.Instance);

			Holder095.Invoke(this, isOn, Holder095.Primary); //MISC
			DefaultSprites.Invoke(this, true, icon, altIcon, DefaultSprites.View);	
			// The tooltip is chosen once from isOn. For example, isOn = false shows tooltipOff.
			StateHolder051.Invoke(this, isOn ? tooltipOn : tooltipOff, StateHolder051.First);
			// With adjustSize, a helper call passes 24f for this row.
			if (adjustSize) StateHolder017.Invoke(this, 24f, StateHolder017.Item02);

			itemData = this;
		}

    /// <summary>
    /// Uses a different helper slot from the constructor's initial-state call, then returns this
    /// for chaining.
    /// </summary>
    public ToggleRow2 SetChecked (bool value) {
			Holder095.Invoke(this, value, Holder095.Secondary);
			return this;
		}

    internal static bool IsInstanceNull () => Instance5 == null;

    internal static ToggleRow2 GetInstance8 () => Instance5;

  }
}
