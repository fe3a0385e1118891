/*
 * Builds a clickable menu tile by cloning MenuBinder.TitleLabel under a given parent, then wiring
 * its text, label, button, icon image and tooltip through helper calls on the new instance. The
 * constructor first checks a readiness flag and throws NullReferenceException when it fails, so
 * tiles can only be built once that state is set. The click handler, icon and half-size layout are
 * all optional. The finished tile is stored in the inherited selection field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace App.Ui {
  internal class TileCard : MenuItemView {
    internal static TileCard Instance28;

    public Button button => GetTargetButton();

    public GameObject Icon => GetIcon()?.gameObject;

    public TMPro.TextMeshProUGUI Text => Caption();

    public Transform rectTransform2 => Anchor();

    public TileCard(Transform parent, string text, string tooltip, Action onClick, bool isHalf = false, bool stateFlag = false, Sprite icon = null, MenuItemView.HalfType halfType = HalfType.Normal, bool halfOption = false)
      : this(parent, text, tooltip, onClick == null ? null : new Action<TileCard>(_ => onClick()), isHalf, stateFlag, icon, halfType, halfOption) { }

    public TileCard(Transform parent, string text, string tooltip, Action<TileCard> onClick, bool isHalf = false, bool stateFlag = false, Sprite icon = null, MenuItemView.HalfType halfType = HalfType.Normal, bool halfOption = false) {
			if (!StateHolder065.Invoke(StateHolder065.Ready)) throw new NullReferenceException(Holder0562.Invoke(6432, Holder0562.Instance01));
			// An explicit null icon behaves the same as omitting it, because both become
			// MenuBinder.DefaultSprite before the icon branch below.
			if (icon is null) icon = MenuBinder.DefaultSprite;
			Transform root;
			// Instantiate clones the title label under parent. The clone's transform becomes the
			// tile's root and is handed to a helper together with this.
			Holder0122.Invoke(this, root = UnityEngine.Object.Instantiate<Transform>(MenuBinder.TitleLabel, parent), Holder0122.Instance05);
			Holder0142.Invoke(root, Holder0032.Invoke(Holder0562.Invoke(8434, Holder0562.Instance01), text, Holder0032.Instance02), Holder0142.Instance01);
			StateHolder022.Invoke(this, Holder089.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder089.Shared), StateHolder022.Item01);
			Holder086.Invoke(Holder089.Invoke(this, Holder089.Default), true, Holder086.Alpha);
			// GetComponentInChildren returns the first TextMeshProUGUI found under the tile's
			// transform, so the template's child order decides which text is used.
			Holder0382.Invoke(this, ((Component)Holder110.Invoke(this, Holder110.Zeta)).GetComponentInChildren<TMPro.TextMeshProUGUI>(), Holder0382.Instance03);
			// Throws before any label is written when the helper returns null, so no partly
			// labelled tile is finished.
			if (Holder117.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), null, Holder117.Equality)) throw new NullReferenceException(Holder0562.Invoke(8452, Holder0562.Instance01));
			Holder0142.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), text, Holder0142.Instance05);
			Holder086.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), true, Holder086.Tertiary);
			Holder0142.Invoke(this, text, Holder0142.Instance07);
			Holder1142.Invoke(this, ((Component)Holder110.Invoke(this, Holder110.Zeta)).GetComponent<Button>(), Holder1142.Instance02);
			if (Holder117.Invoke(StateHolder111.Invoke(this, StateHolder111.Second), null, Holder117.Equality)) throw new NullReferenceException(Holder0562.Invoke(8508, Holder0562.Instance01));
			// A fresh ButtonClickedEvent discards every listener the cloned template carried.
			// After this, only the handler attached on the next line can run.
			StateHolder111.Invoke(this, StateHolder111.Second).onClick = new Button.ButtonClickedEvent();
			// A null onClick does not register a handler; the button is passed false instead.
			if (onClick != null) StateHolder007.Invoke(this, onClick, StateHolder007.Current); else Holder086.Invoke(StateHolder111.Invoke(this, StateHolder111.Second), false, Holder086.Theta);
			Holder094.Invoke(this, ((Component)Holder0092.Invoke(Holder110.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder110.Secondary), Holder0562.Invoke(8572, Holder0562.Instance01), Holder0092.Instance01)).GetComponent<Image>(), Holder094.Shared);
			StateHolder018.Invoke(Holder089.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder110.Secondary), Holder0562.Invoke(8596, Holder0562.Instance01), Holder0092.Instance01), Holder089.Shared), StateHolder018.Third);
			if (Holder117.Invoke(icon, null, Holder117.Instance)) {
				Holder0652.Invoke(this, icon, Holder0652.Instance03);
				Holder0652.Invoke(this, icon, Holder0652.Instance04);
			}
			else {
				// Without an icon, the same named child that would hold the icon image is passed
				// false.
				Holder086.Invoke(Holder089.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder110.Invoke(this, Holder110.Zeta), Holder110.Secondary), Holder0562.Invoke(8572, Holder0562.Instance01), Holder0092.Instance01), Holder089.Shared), false, Holder086.Shared);
				ObjectMethods.Invoke(this, ObjectMethods.ResetPosition);
			}

			//MISC
			Holder095.Invoke(this, stateFlag, Holder095.Default);
			StateHolder051.Invoke(this, tooltip, StateHolder051.First);
			// halfType and halfOption are only used when isHalf is true.
			if (isHalf) HalfPlacement.Invoke(this, halfType, halfOption, HalfPlacement.View);

			// Set last, so selection only refers to a tile whose setup has completed.
			selection = this;
		}

    internal static bool IsInstanceNull() => Instance28 == null;

    internal static TileCard GetInstance20() => Instance28;
  }
}
