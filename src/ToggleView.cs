/*
 * Drives a menu toggle's on/off display through two images, Default and Primary. ApplyState sets
 * the value quietly and re-attaches OnToggleValueChanged. That handler then forwards each change
 * to the bound handler and to MenuBinder.ToggleEvents.ItemToggled, both with itemData, and
 * re-applies the image alphas. BuildLayout must run at most once: it lays out the images and
 * tooltip and adds UpdateStateImages to the handler. Both bind methods store their handler through
 * Holder010.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace App.Ui
{
	internal class ToggleView : TooltipController
	{
		public bool IsOn { get; internal set; }

		public Image BackgroundImage { get; internal set; }

		public Image HighlightImage { get; internal set; }

		public Toggle Toggle { get; internal set; }

		internal Toggle ToggleComponent { get => Toggle; set => Toggle = value; }

		public UiToggleTooltip Tooltip { get; internal set; }

		internal Action<bool, ToggleRow2> ValueChangedHandler { get; set; }

		/// <summary>
		/// Reads and writes through the same object whose onValueChanged ApplyState replaces.
		/// </summary>
		public bool HasToggleState
		{
			get
			{
				return Holder038.Invoke(Holder0862.Invoke(this, Holder0862.Instance01), Holder038.Default);
			}
			set
			{
				Holder086.Invoke(Holder0862.Invoke(this, Holder0862.Instance01), value, Holder086.Gamma);
			}
		}

		/// <summary>
		/// Wraps the one-argument callback in a ToggleCallbackBinder so it fits the two-argument
		/// handler slot; the row argument is dropped.
		/// </summary>
		public void BindValueChanged(Action<bool> a)
		{
			Holder010.Invoke(this, new Action<bool, ToggleRow2>(new ToggleCallbackBinder
			{
				Callback = a
			}.Forward), Holder010.Instance);
		}

		public void BindItemChanged(Action<bool, ToggleRow2> a)
		{
			Holder010.Invoke(this, a, Holder010.Instance);
		}

		/// <summary>
		/// The fresh ToggleEvent discards every earlier listener, so whatever the Holder086 call
		/// raises reaches no listener. OnToggleValueChanged is then attached exactly once, however
		/// often this runs.
		/// </summary>
		public void ApplyState(bool a)
		{
			Holder0862.Invoke(this, Holder0862.Instance01).onValueChanged = new Toggle.ToggleEvent();
			Holder086.Invoke(this, a, Holder086.Eta);
			Holder0862.Invoke(this, Holder0862.Instance01).onValueChanged.AddListener(new Action<bool>(OnToggleValueChanged));
			// Only alpha changes: on gives Default 1 and Primary 0.17, off gives Default 0.17 and
			// Primary 1. Both colours take their r, g and b from the Default image.
			Holder004.Invoke(Holder048.Invoke(this, Holder048.Default), new Color(Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).r, Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).g, Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).b, a ? 1f : 0.17f), Holder004.Instance);
			Holder004.Invoke(Holder048.Invoke(this, Holder048.Primary), new Color(Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).r, Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).g, Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).b, a ? 0.17f : 1f), Holder004.Instance);
		}

		/// <summary>
		/// a goes to the Default image and b to the Primary one. Both are returned as passed, nulls
		/// included.
		/// </summary>
		public ValueTuple<Sprite, Sprite> SetSprites(Sprite a = null, Sprite b = null)
		{
			Holder0652.Invoke(Holder048.Invoke(this, Holder048.Primary), b, Holder0652.Instance01);
			Holder0652.Invoke(Holder048.Invoke(this, Holder048.Default), a, Holder0652.Instance01);
			return new ValueTuple<Sprite, Sprite>(a, b);
		}

		public void SetVisualState(bool a)
		{
			Holder086.Invoke(Holder0862.Invoke(this, Holder0862.Instance01), a, Holder086.Theta);
		}

		/// <summary>
		/// Only when a is true are null arguments replaced by MenuBinder.IconSprite and
		/// MenuBinder.HighlightSprite. With a false, nulls stay null and are returned as such.
		/// </summary>
		public ValueTuple<Sprite, Sprite> SetDefaultSprites(bool a, Sprite b = null, Sprite d = null)
		{
			if (a)
			{
				if (b is null)
				{
					b = MenuBinder.IconSprite;
				}
				if (d is null)
				{
					d = MenuBinder.HighlightSprite;
				}
			}
			// Each sprite is assigned only when its Holder117 comparison with null passes, so an
			// unassigned image keeps its current sprite.
			if (Holder117.Invoke(d, null, Holder117.Instance))
			{
				Holder0652.Invoke(Holder048.Invoke(this, Holder048.Primary), d, Holder0652.Instance01);
			}
			if (Holder117.Invoke(b, null, Holder117.Instance))
			{
				Holder0652.Invoke(Holder048.Invoke(this, Holder048.Default), b, Holder0652.Instance01);
			}
			return new ValueTuple<Sprite, Sprite>(b, d);
		}

		/// <summary>
		/// The first Holder110 result is moved to a. Then b, 24 by default, is passed to
		/// StateHolder017 on this view.
		/// </summary>
		public void PlaceTooltip(Vector3 a, float b = 24f)
		{
			StateHolder107.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), a, StateHolder107.Item02);
			StateHolder017.Invoke(this, b, StateHolder017.Item02);
		}

		public void BuildLayout(float a = 24f)
		{
			// Throws before touching anything, so a failed call leaves the layout unchanged.
			if (Holder038.Invoke(this, Holder038.Primary))
			{
				throw new Exception(Holder0562.Invoke(5956, Holder0562.Instance01));
			}
			Holder086.Invoke(this, true, Holder086.Iota);
			// Both images get the same scale of 0.85 and offset of (-52, -5, 0), so they overlap
			// exactly.
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(this, Holder048.Default), Holder110.Secondary), new Vector3(0.85f, 0.85f, 0.85f), StateHolder107.Item01);
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(this, Holder048.Default), Holder110.Secondary), new Vector3(-52f, -5f, 0f), StateHolder107.Item02);
			// Default takes the Holder038 Secondary flag and Primary takes its negation, so
			// exactly one of the two is shown.
			Holder086.Invoke(Holder089.Invoke(Holder048.Invoke(this, Holder048.Default), Holder089.Shared), Holder038.Invoke(this, Holder038.Secondary), Holder086.Alpha);
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(this, Holder048.Primary), Holder110.Secondary), new Vector3(0.85f, 0.85f, 0.85f), StateHolder107.Item01);
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(this, Holder048.Primary), Holder110.Secondary), new Vector3(-52f, -5f, 0f), StateHolder107.Item02);
			Holder086.Invoke(Holder089.Invoke(Holder048.Invoke(this, Holder048.Primary), Holder089.Shared), !Holder038.Invoke(this, Holder038.Secondary), Holder086.Alpha);
			StateHolder017.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), a, StateHolder017.Item01);
			StateHolder107.Invoke(Holder110.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), Holder110.Alpha), new Vector3(34.5f, 43f, 0f), StateHolder107.Item02);
			Holder086.Invoke(((Component)Holder110.Invoke(Holder110.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), Holder110.Alpha), Holder110.Default)).GetComponent<LayoutElement>(), false, Holder086.Beta);
			// The InstanceHolder05 object is sized to 100 by 50.
			Holder009.Invoke(((Component)InstanceHolder05.Invoke(this, InstanceHolder05.First)).GetComponent<RectTransform>(), new Vector2(100f, 50f), Holder009.Instance);
			Holder009.Invoke(((Component)Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Default), Holder110.Primary), Holder0562.Invoke(5888, Holder0562.Instance01), Holder0092.Instance01)).GetComponent<RectTransform>(), new Vector2(0f, -80f), Holder009.Instance);
			// Combines the current handler with UpdateStateImages and casts the result back to the
			// two-argument handler type.
			Holder010.Invoke(this, (Action<bool, ToggleRow2>)Delegates.Invoke(HandlerOf.Invoke(this, HandlerOf.View), new Action<bool, ToggleRow2>(UpdateStateImages), Delegates.Combine), Holder010.Instance);
		}

		/// <summary>
		/// Runs the two Holder0712 calls before the view is used.
		/// </summary>
		public ToggleView()
		{
			Holder0712.Invoke(Holder0712.Instance01);
			Holder0712.Invoke(Holder0712.Instance02);
		}

		private void OnToggleValueChanged(bool a)
		{
			System.Action<ToggleRow2, bool> action;
			// InvokeValueChanged is not called directly; it is passed with a to SafeCall
			// together with the ValueExtractor value.
			SafeCall.Invoke(a, new Action<bool>(InvokeValueChanged), ValueExtractor.Invoke(this, ValueExtractor.Item08), SafeCall.WithValue);
			// Copying the event to a local before the null check lets the toggle work with no
			// ItemToggled subscriber.
			action = MenuBinder.ToggleEvents.ItemToggled;
			if (action != null)
			{
				action(itemData, a);
			}
			Holder004.Invoke(Holder048.Invoke(this, Holder048.Default), new Color(Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).r, Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).g, Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).b, a ? 1f : 0.17f), Holder004.Instance);
			Holder004.Invoke(Holder048.Invoke(this, Holder048.Primary), new Color(Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).r, Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).g, Holder098.Invoke(Holder048.Invoke(this, Holder048.Default), Holder098.Instance).b, a ? 0.17f : 1f), Holder004.Instance);
			// Only under the Holder038 Primary check is visibility also switched: Primary shows
			// when off and Default when on.
			if (Holder038.Invoke(this, Holder038.Primary))
			{
				Holder086.Invoke(Holder089.Invoke(Holder048.Invoke(this, Holder048.Primary), Holder089.Shared), !a, Holder086.Shared);
				Holder086.Invoke(Holder089.Invoke(Holder048.Invoke(this, Holder048.Default), Holder089.Shared), a, Holder086.Shared);
			}
		}

		/// <summary>
		/// itemData is passed as the row, so every bound handler sees this view's item.
		/// </summary>
		private void InvokeValueChanged(bool a)
		{
			HandlerOf.Invoke(this, HandlerOf.View).Invoke(a, itemData);
		}

		/// <summary>
		/// The row argument is ignored; only the on/off value picks which image is shown.
		/// </summary>
		private void UpdateStateImages(bool a, ToggleRow2 b)
		{
			Holder086.Invoke(Holder089.Invoke(Holder048.Invoke(this, Holder048.Primary), Holder089.Shared), !a, Holder086.Shared);
			Holder086.Invoke(Holder089.Invoke(Holder048.Invoke(this, Holder048.Default), Holder089.Shared), a, Holder086.Shared);
		}

		/// <summary>
		/// Passed both to the bound handler and to ItemToggled; it is never assigned within this
		/// class.
		/// </summary>
		internal ToggleRow2 itemData;

		/// <summary>
		/// Adapts an Action&lt;bool&gt; to the handler's two-argument form.
		/// </summary>
		private sealed class ToggleCallbackBinder
		{
			public ToggleCallbackBinder()
			{
				Holder0712.Invoke(Holder0712.Instance01);
				Holder0712.Invoke(Holder0712.Instance02);
			}

			internal void Forward(bool val, ToggleRow2 a)
			{
				Callback(val);
			}

			public Action<bool> Callback;
		}
	}
}
