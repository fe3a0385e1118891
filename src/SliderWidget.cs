/*
 * Builds one slider row by cloning MenuBinder.SliderTemplate under a parent, filling in its title
 * and tooltip, and routing every slider change to a caller callback. The constructor has to run
 * first: it creates the clone, and every later method finds its child objects under the transform
 * returned for Holder110.Gamma. WithValueFormat and both Button overloads return the same widget
 * so calls can be chained. AddConfirmDialog returns the ToggleRow2 it builds, which ends a chain.
 * Callbacks are held by small private relay objects, and their methods are what get registered as
 * Unity listeners.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace App.Ui
{
	internal class SliderWidget
	{
		private GameObject rootObject;

		private TextMeshProUGUI label;

		private Transform rectTransform;

		private Transform contentTransform;

		private SnapSliderExtendedCallbacks sliderCallbacks;

		/// <summary>
		/// The accessors are public and the setters private, so only code inside SliderWidget can
		/// replace these references.
		/// </summary>
		public GameObject RootObject()
		{
			return rootObject;
		}

		internal void SetRootObject(GameObject value)
		{
			rootObject = value;
		}

		public TextMeshProUGUI Label()
		{
			return label;
		}

		internal void SetLabel(TextMeshProUGUI value)
		{
			label = value;
		}

		public Transform RectTransform()
		{
			return rectTransform;
		}

		internal void SetRectTransform(Transform value)
		{
			rectTransform = value;
		}

		public Transform ContentTransform()
		{
			return contentTransform;
		}

		internal void SetContentTransform(Transform value)
		{
			contentTransform = value;
		}

		public SnapSliderExtendedCallbacks SliderCallbacks()
		{
			return sliderCallbacks;
		}

		internal void SetSliderCallbacks(SnapSliderExtendedCallbacks value)
		{
			sliderCallbacks = value;
		}

		/// <summary>
		/// With the defaults, the range is 0 to 100 and the start value is 0. For example, new
		/// SliderWidget(parent, "Volume", "Tip", cb) yields a 0–100 slider starting at 0.
		/// </summary>
		public SliderWidget(Transform parent, string title, string toolTip, Action<float, SliderWidget> onValueChanged, float defaultValue = 0f, float minValue = 0f, float maxValue = 100f)
		{
			Holder0712.Invoke(Holder0712.Instance01);
			Holder0712.Invoke(Holder0712.Instance02);
			SliderHandler handler = new SliderHandler();
			handler.callback = onValueChanged;
			handler.owner = this;
			// When this check fails, construction stops with a NullReferenceException before the
			// template is instantiated, so no partial row is left under parent.
			if (!StateHolder065.Invoke(StateHolder065.Instance))
			{
				throw new NullReferenceException(Holder0562.Invoke(6432, Holder0562.Instance01));
			}
			// Instantiate places the copy of the template as a child of parent.
			Holder0122.Invoke(this, UnityEngine.Object.Instantiate<Transform>(MenuBinder.SliderTemplate, parent), Holder0122.Instance03);
			StateHolder022.Invoke(this, Holder089.Invoke(Holder110.Invoke(this, Holder110.Beta), Holder089.Shared), StateHolder022.Item03);
			Holder0142.Invoke(Holder089.Invoke(this, Holder089.Tertiary), title, Holder0142.Instance01);
			TextMeshProUGUI titleText;
			// The title text component is found by a named lookup; the same reference is kept in
			// titleText so the next line can write the title into it.
			Holder0382.Invoke(this, titleText = ((Component)Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Tertiary), Holder110.Primary), Holder0562.Invoke(6486, Holder0562.Instance01), Holder0092.Instance01)).GetComponent<TextMeshProUGUI>(), Holder0382.Instance);
			Holder0142.Invoke(titleText, title, Holder0142.Instance05);
			Holder086.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.Second), true, Holder086.Tertiary);
			Transform toolTipTransform;
			// The tooltip child is located the same way, and its ToolTip component receives a
			// value built from toolTip.
			Holder0122.Invoke(this, toolTipTransform = Holder0092.Invoke(Holder110.Invoke(Holder089.Invoke(this, Holder089.Tertiary), Holder110.Primary), Holder0562.Invoke(6536, Holder0562.Instance01), Holder0092.Instance01), Holder0122.Instance04);
			Holder087.Invoke(toolTipTransform.GetComponent<ToolTip>(), LocalizationHelper.Invoke(toolTip, null, null, null, LocalizationHelper.Localize), Holder087.Instance);
			AssignSliderCallbacks.Invoke(this, Holder110.Invoke(this, Holder110.Gamma).GetComponent<SnapSliderExtendedCallbacks>(), AssignSliderCallbacks.Widget);
			// Replacing onValueChanged with a new SliderEvent discards any listeners the cloned
			// template carried, so only listeners added by this class fire.
			SetSliderEvent.Invoke(StateHolder014.Invoke(this, StateHolder014.First), null, SetSliderEvent.Callbacks);
			((Slider)StateHolder014.Invoke(this, StateHolder014.First)).onValueChanged = new Slider.SliderEvent();
			// minValue, maxValue and defaultValue are passed in that order before any listener is
			// added, so whatever they raise on the fresh event never reaches onValueChanged.
			StateHolder017.Invoke(StateHolder014.Invoke(this, StateHolder014.First), minValue, StateHolder017.Item03);
			StateHolder017.Invoke(StateHolder014.Invoke(this, StateHolder014.First), maxValue, StateHolder017.Item04);
			StateHolder017.Invoke(StateHolder014.Invoke(this, StateHolder014.First), defaultValue, StateHolder017.Item05);
			((UnityEvent<float>)((Slider)StateHolder014.Invoke(this, StateHolder014.First)).onValueChanged).AddListener((UnityAction<float>)new Action<float>(handler.OnSliderChanged));
			// This is the same child that WithValueFormat looks up; it gets false here and true
			// there, so it shows only after WithValueFormat is called.
			Holder086.Invoke(Holder089.Invoke(Holder0092.Invoke(Holder110.Invoke(Holder110.Invoke(this, Holder110.Gamma), Holder110.Default), Holder0562.Invoke(6590, Holder0562.Instance01), Holder0092.Instance01), Holder089.Shared), false, Holder086.Shared);
		}

		/// <summary>
		/// The updater is added after the SliderHandler listener, and Unity calls listeners in the
		/// order they were added, so the caller's callback runs before the label changes.
		/// UpdateLabel is not called here, so the text only changes on the next value change.
		/// Calling this twice adds two updaters writing to the same label.
		/// </summary>
		public SliderWidget WithValueFormat(string format = "%")
		{
			ValueLabelUpdater updater = new ValueLabelUpdater();
			updater.format = format;
			updater.valueText = ((Component)Holder0092.Invoke(Holder110.Invoke(Holder110.Invoke(this, Holder110.Gamma), Holder110.Default), Holder0562.Invoke(6590, Holder0562.Instance01), Holder0092.Instance01)).GetComponent<TextMeshProUGUI>();
			Holder086.Invoke(Holder089.Invoke(updater.valueText, Holder089.Shared), true, Holder086.Shared);
			((UnityEvent<float>)((Slider)StateHolder014.Invoke(this, StateHolder014.First)).onValueChanged).AddListener((UnityAction<float>)new Action<float>(updater.UpdateLabel));
			return this;
		}

		/// <summary>
		/// ClickRelay adapts a parameterless action to the Action&lt;SliderWidget&gt; form and
		/// ignores the widget argument. A null onClick is tolerated because InvokeClick uses ?.
		/// </summary>
		public SliderWidget Button(Action onClick, string toolTip = "", Sprite Icon = null)
		{
			ClickRelay relay = new ClickRelay();
			relay.onClick = onClick;
			return AddSliderButton.Invoke(this, new Action<SliderWidget>(relay.InvokeClick), toolTip, Icon, AddSliderButton.Widget);
		}

		public SliderWidget Button(Action<SliderWidget> onClick, string toolTip = "", Sprite Icon = null)
		{
			OwnerButtonRelay obj = new OwnerButtonRelay();
			obj.ownerCallback = onClick;
			obj.ownerWidget = this;
			// The button child is found under the same container that the value label and the
			// confirm toggle use.
			Transform transform = Holder0092.Invoke(Holder110.Invoke(Holder110.Invoke(this, Holder110.Gamma), Holder110.Default), Holder0562.Invoke(6614, Holder0562.Instance01), Holder0092.Instance01);
			Holder087.Invoke(transform.GetComponent<ToolTip>(), LocalizationHelper.Invoke(toolTip, null, null, null, LocalizationHelper.Localize), Holder087.Instance);
			// onClick is reset before the new listener is added, so calling Button again replaces
			// the earlier callback instead of stacking another one.
			Holder0252.Invoke(((Component)transform).GetComponent<UnityEngine.UI.Button>().onClick = new UnityEngine.UI.Button.ButtonClickedEvent(), Holder118.Invoke(new Action(obj.InvokeWithOwner), Holder118.Instance01), Holder0252.Instance01);
			Holder086.Invoke(Holder089.Invoke(transform, Holder089.Shared), true, Holder086.Shared);
			// The icon step runs only when Holder117 accepts Icon against null; otherwise the
			// template's image stays as it is.
			if (Holder117.Invoke(Icon, null, Holder117.Instance))
			{
				Holder0652.Invoke(((Component)Holder0092.Invoke(transform, Holder0562.Invoke(5194, Holder0562.Instance01), Holder0092.Instance01)).GetComponent<Image>(), Icon, Holder0652.Instance02);
			}
			return this;
		}

		/// <summary>
		/// The toggle is built inside the same container as the button, and the final false is
		/// passed straight to ToggleRow2. The calls below then set values on its parts: Item01 gets
		/// the uniform vectors and Item02 gets the two-component ones, where new Vector3(x, y)
		/// leaves z at 0.
		/// </summary>
		public ToggleRow2 AddConfirmDialog(string text, Action<bool> onToggle, bool state = false, string onToolTip = null, string offToolTip = null, Sprite onIcon = null, Sprite offIcon = null)
		{
			ToggleRow2 toggle = new ToggleRow2(Holder110.Invoke(Holder110.Invoke(this, Holder110.Gamma), Holder110.Default), text, onToggle, state, onToolTip, offToolTip, onIcon, offIcon, false);
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(toggle, Holder048.Secondary), Holder110.Secondary), new Vector3(0.5f, 0.5f, 0.5f), StateHolder107.Item01);
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(toggle, Holder048.Secondary), Holder110.Secondary), new Vector3(21.5f, 35f), StateHolder107.Item02);
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(toggle, Holder048.Tertiary), Holder110.Secondary), new Vector3(0.3f, 0.3f, 0.3f), StateHolder107.Item01);
			StateHolder107.Invoke(Holder110.Invoke(Holder048.Invoke(toggle, Holder048.Tertiary), Holder110.Secondary), new Vector3(-22.5f, 24.5f), StateHolder107.Item02);
			StateHolder107.Invoke(Holder110.Invoke(InstanceHolder05.Invoke(toggle, InstanceHolder05.Third), Holder110.Alpha), new Vector3(0.5f, 0.5f, 0.5f), StateHolder107.Item01);
			StateHolder107.Invoke(Holder110.Invoke(InstanceHolder05.Invoke(toggle, InstanceHolder05.Third), Holder110.Alpha), new Vector3(0f, -35f), StateHolder107.Item02);
			StateHolder107.Invoke(Holder0092.Invoke(Holder110.Invoke(toggle, Holder110.Delta), Holder0562.Invoke(5888, Holder0562.Instance01), Holder0092.Instance01), new Vector3(1f, 0.5f, 1f), StateHolder107.Item01);
			return toggle;
		}

		/// <summary>
		/// Binds the caller's callback to its owning widget, so each slider value arrives together
		/// with the SliderWidget that produced it.
		/// </summary>
		private sealed class SliderHandler
		{
			public Action<float, SliderWidget> callback;

			public SliderWidget owner;

			public SliderHandler()
			{
				Holder0712.Invoke(Holder0712.Instance01);
				Holder0712.Invoke(Holder0712.Instance02);
			}

			internal void OnSliderChanged(float value)
			{
				callback(value, owner);
			}
		}

		private sealed class ValueLabelUpdater
		{
			public TextMeshProUGUI valueText;

			public string format;

			public ValueLabelUpdater()
			{
				Holder0712.Invoke(Holder0712.Instance01);
				Holder0712.Invoke(Holder0712.Instance02);
			}

			internal void UpdateLabel(float value)
			{
				// value here is this method's own float copy, so passing it by ref to the
				// formatting call cannot change the slider. The formatted text is combined with
				// format and written into valueText.
				Holder0142.Invoke(valueText, Holder0032.Invoke(FloatText.Invoke(ref value, Holder0562.Invoke(677006, Holder0562.Instance01), FloatText.Format), format, Holder0032.Instance02), Holder0142.Instance05);
			}
		}

		private sealed class ClickRelay
		{
			public Action onClick;

			public ClickRelay()
			{
				Holder0712.Invoke(Holder0712.Instance01);
				Holder0712.Invoke(Holder0712.Instance02);
			}

			internal void InvokeClick(SliderWidget widget)
			{
				onClick?.Invoke();
			}
		}

		/// <summary>
		/// Lets the Button overload hand its own widget to the caller on every click; a null
		/// ownerCallback is skipped.
		/// </summary>
		private sealed class OwnerButtonRelay
		{
			public Action<SliderWidget> ownerCallback;

			public SliderWidget ownerWidget;

			public OwnerButtonRelay()
			{
				Holder0712.Invoke(Holder0712.Instance01);
				Holder0712.Invoke(Holder0712.Instance02);
			}

			internal void InvokeWithOwner()
			{
				ownerCallback?.Invoke(ownerWidget);
			}
		}

		/// <summary>
		/// Adapts an Action&lt;float&gt; to the constructor's Action&lt;float, SliderWidget&gt;
		/// shape by dropping the widget. valueCallback must be set, because it is invoked without a
		/// null check.
		/// </summary>
		private sealed class SliderValueRelay
		{
			public Action<float> valueCallback;

			public SliderValueRelay()
			{
				Holder0712.Invoke(Holder0712.Instance01);
				Holder0712.Invoke(Holder0712.Instance02);
			}

			internal void RelaySliderValue(float value, SliderWidget widget)
			{
				valueCallback(value);
			}
		}
	}
}
