/*
 * Builds one menu row by cloning a shared slider template under a given parent. Every slider move
 * passes the new value and the row to the caller's callback and refreshes a text readout with a
 * suffix. Reveal can show a reset button that pushes a stored default back into the slider.
 * AddToggle or AddRadioToggle, only one per row, adds a switch whose off state greys out the
 * slider and the reset button. The menu binder must be initialized before construction, and Reveal
 * must run before either switch is added, because switching reads the reset button transform that
 * Reveal stores.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VRC.UI.Core.Styles;
using Object = UnityEngine.Object;

namespace App.Ui
{
	/// <summary>
	/// Points the inherited gameObject at the cloned row, so the base tooltip type works on the
	/// whole row.
	/// </summary>
	internal class OptionControl : TooltipController
	{
		public TextMeshProUGUI GetLabel()
		{
			return this.label;
		}

		private void SetLabel(TextMeshProUGUI value)
		{
			this.label = value;
		}

		private Transform GetHeader()
		{
			return this.header;
		}

		private void SetHeader(Transform value)
		{
			this.header = value;
		}

		public Transform GetFill()
		{
			return this.fill;
		}

		private void SetFill(Transform value)
		{
			this.fill = value;
		}

		public Transform GetBody()
		{
			return this.body;
		}

		private void SetBody(Transform value)
		{
			this.body = value;
		}

		/// <summary>
		/// Holds the default used by reset, not the live slider position. Slider moves never write
		/// it, so read the current position through GetSlider.
		/// </summary>
		public float GetValue()
		{
			return this.value;
		}

		private void SetValue(float value)
		{
			this.value = value;
		}

		public SnapSliderExtendedCallbacks GetSlider()
		{
			return this.slider;
		}

		private void SetSlider(SnapSliderExtendedCallbacks value)
		{
			this.slider = value;
		}

		/// <summary>
		/// This callback is for the switch only. Slider changes go through SliderHandler.Callback.
		/// </summary>
		public Action<bool> GetCallback()
		{
			return this.callback;
		}

		public void SetCallback(Action<bool> value)
		{
			this.callback = value;
		}

		public Transform GetFrame()
		{
			return this.frame;
		}

		private void SetFrame(Transform value)
		{
			this.frame = value;
		}

		public Toggle GetToggleControl()
		{
			return this.toggleControl;
		}

		private void SetToggleControl(Toggle value)
		{
			this.toggleControl = value;
		}

		public bool GetIsOn()
		{
			return this.isOn;
		}

		private void SetIsOn(bool value)
		{
			this.isOn = value;
		}

		public Transform GetSubPanel()
		{
			return this.subPanel;
		}

		private void SetSubPanel(Transform value)
		{
			this.subPanel = value;
		}

		/// <summary>
		/// text2 is the suffix after the readout. isNumber switches the readout to whole numbers.
		/// isSeperator adds a cancel-button clone named Separator under the same parent, after this
		/// row.
		/// </summary>
		public OptionControl(Transform parent, string text, string tooltip, Action<float, OptionControl> OnValueChanges, float defaultValue = 0f, float min = 0f, float max = 100f, bool isNumber = false, string text2 = "%", bool isSeperator = false)
		{
			// Starts true so switch changes reach the row callback until SetValueSilently clears
			// it for a moment.
			this.notifyChanges = true;
			OptionControl.SliderHandler handler = new OptionControl.SliderHandler();
			handler.Callback = OnValueChanges;
			handler.Suffix = text2;
			handler.Owner = this;
			OptionControl.SliderFormatter formatter = new OptionControl.SliderFormatter();
			formatter.Handler = handler;
			// The check runs before anything is cloned, so a failed call leaves no stray object in
			// the menu.
			if (!MenuBinder.IsInitialized)
			{
				throw new NullReferenceException("The menu has not been initialized.");
			}
			this.SetValue(defaultValue);
			// "n" uses the current culture's group separators and two decimals. "N0" rounds
			// instead, so 42.6 shows as "43".
			formatter.Format = "n";
			this.SetBody(Object.Instantiate<Transform>(MenuBinder.SliderTemplate, parent));
			base.gameObject = this.GetBody().gameObject;
			base.gameObject.name = text;
			Transform transform;
			// The ToolTip child becomes the header, and its Text child becomes the label. The
			// slider frame below gets the same tooltip text.
			this.SetHeader(transform = this.GetBody().FindObjectRecursive("ToolTip"));
			transform.GetComponent<ToolTip>().field_Public_LocalizableString_0 = LocalizableStringExtensions.Localize(tooltip, null, null, null);
			TextMeshProUGUI textMesh;
			this.SetLabel(textMesh = this.GetHeader().FindObjectRecursive("Text").GetComponent<TextMeshProUGUI>());
			textMesh.text = text;
			this.GetLabel().enableWordWrapping = true;
			this.SetFrame(transform = base.gameObject.transform.FindObjectRecursive("InputSlider"));
			transform.GetComponent<ToolTip>().field_Public_LocalizableString_0 = LocalizableStringExtensions.Localize(tooltip, null, null, null);
			this.SetSlider(this.GetFrame().GetComponent<SnapSliderExtendedCallbacks>());
			// Swapping in a fresh event drops listeners copied from the template, so only this
			// row's handlers run.
			this.GetSlider().onValueChanged = null;
			this.GetSlider().onValueChanged = new Slider.SliderEvent();
			this.GetSlider().minValue = min;
			this.GetSlider().maxValue = max;
			// The start position is set before any listener is attached, so building the row never
			// calls the caller's callback.
			this.GetSlider().value = this.GetValue();
			// This listener is added before the readout updater, so the caller's callback runs
			// before the text refreshes.
			this.GetSlider().onValueChanged.AddListener((UnityAction<float>)new Action<float>(formatter.Handler.OnValueChanged));
			if (isSeperator)
			{
				GameObject separator = Object.Instantiate<GameObject>(MenuBinder.CancelButton, parent);
				separator.name = "Separator";
			}
			if (isNumber)
			{
				formatter.Format = "N0";
			}
			this.SetFill(this.GetFrame().parent.FindObjectRecursive("TextValue"));
			formatter.ValueText = this.GetFill().GetComponent<TextMeshProUGUI>();
			formatter.ValueText.gameObject.SetActive(true);
			this.GetSlider().onValueChanged.AddListener((UnityAction<float>)new Action<float>(formatter.UpdateValueText));
			// The first readout uses plain ToString, not Format. With a point as decimal
			// separator, a default of 50 shows "50%" until the first move, after which "n" shows
			// "50.00%".
			formatter.ValueText.text = defaultValue.ToString() + formatter.Handler.Suffix;
		}

		/// <summary>
		/// Negative infinity means "keep the constructor default". Any other value becomes the new
		/// reset target.
		/// </summary>
		public OptionControl Reveal(float value = float.NegativeInfinity)
		{
			OptionControl.ResetHandler handler = new OptionControl.ResetHandler();
			handler.Owner = this;
			handler.DefaultValue = value;
			this.SetSubPanel(this.GetBody().FindObjectRecursive("ResetButton"));
			this.GetSubPanel().gameObject.SetActive(true);
			this.GetSubPanel().GetComponent<ToolTip>().field_Public_LocalizableString_0 = LocalizableStringExtensions.Localize("Reset the value back to default", null, null, null);
			// Makes sure a CanvasGroup exists, so the alpha changes in UpdateInteractable find one
			// on the reset button.
			MenuCache.GetOrAddComponent<CanvasGroup>(this.GetSubPanel()).alpha = 1f;
			Button component = this.GetSubPanel().GetComponent<Button>();
			component.onClick.AddListener((UnityAction)new Action(handler.ApplyValue));
			// With no argument, the handler keeps negative infinity and ResetValue falls back to
			// GetValue. A row built with default 25 then resets to 25.
			this.SetValue((handler.DefaultValue != float.NegativeInfinity) ? handler.DefaultValue : this.GetValue());
			return this;
		}

		/// <summary>
		/// A visible switch that is off blocks the reset, so a greyed-out slider can't be changed
		/// this way. Rows with no switch always reset. Setting the slider fires onValueChanged only
		/// when the value differs, which updates the callback and the readout.
		/// </summary>
		private void ResetValue(float value)
		{
			Transform transform = this.GetBody().FindObjectRecursive("OS_Icon");
			Transform transform2 = this.GetBody().FindObjectRecursive("Toggle");
			bool flag = transform != null && transform.gameObject.activeSelf;
			bool flag2 = transform2 != null && transform2.gameObject.activeSelf;
			if ((flag | flag2) && !this.GetIsOn())
			{
				return;
			}
			this.GetSlider().value = (value != float.NegativeInfinity) ? value : this.GetValue();
		}

		/// <summary>
		/// A visible radio icon rules out this plain toggle. Sibling index 4 puts the switch at the
		/// fifth child position in the row.
		/// </summary>
		public OptionControl AddToggle(Action<bool> OnValueChanges, bool startOn = true)
		{
			Transform radio = this.GetBody().FindObjectRecursive("OS_Icon");
			bool hasRadio = radio != null && radio.gameObject.activeSelf;
			if (!hasRadio)
			{
				Transform transform = this.GetBody().FindObjectRecursive("Toggle");
				transform.gameObject.SetActive(true);
				transform.SetSiblingIndex(4);
				this.SetIsOn(startOn);
				this.SetToggleControl(transform.GetComponent<Toggle>());
				this.SetCallback(OnValueChanges);
				this.GetToggleControl().onValueChanged = new Toggle.ToggleEvent();
				// isOn is set after the event is replaced but before OnToggled is attached, so the
				// start state never fires the callback or StateToggled.
				this.GetToggleControl().isOn = startOn;
				this.UpdateInteractable(startOn);
				this.GetToggleControl().onValueChanged.AddListener((UnityAction<bool>)new Action<bool>(this.OnToggled));
			}
			else
			{
				throw new Exception("This type of panel (" + this.GetLabel().text + ") DOES allow for the use of OS Only settings using the disableEvent parameter, etc.");
			}
			return this;
		}

		/// <summary>
		/// The mirror of AddToggle. A visible plain toggle rules out the radio, and the start state
		/// is also applied before the listener is attached.
		/// </summary>
		public OptionControl AddRadioToggle(Action<bool> OnValueChanges, bool startOn = true)
		{
			Transform toggle = this.GetBody().FindObjectRecursive("Toggle");
			bool hasToggle = toggle != null && toggle.gameObject.activeSelf;
			if (!hasToggle)
			{
				OptionControl.RadioHandler handler = new OptionControl.RadioHandler();
				handler.Owner = this;
				Transform transform = this.GetBody().FindObjectRecursive("OS_Icon");
				transform.gameObject.SetActive(true);
				transform.SetSiblingIndex(4);
				this.SetIsOn(startOn);
				handler.Radio = transform.FindObjectRecursive("RadioButton").GetComponent<RadioButton>();
				handler.Radio.Method_Public_Void_Boolean_0(startOn);
				RectTransform rectTransform = handler.Radio.field_Public_RectTransform_0;
				Transform labelTransform = rectTransform;
				// From here on the header is the radio's RectTransform, not the tooltip.
				// RadioHandler moves it to shift the label.
				this.SetHeader(rectTransform);
				// The label sits 13 units to the right while the radio is on, and at the origin
				// while it is off.
				labelTransform.transform.localPosition = startOn ? OptionControl.LabelOnPosition : OptionControl.LabelOffPosition;
				this.SetToggleControl(transform.transform.GetComponent<Toggle>());
				this.SetCallback(OnValueChanges);
				this.GetToggleControl().onValueChanged = new Toggle.ToggleEvent();
				this.GetToggleControl().isOn = startOn;
				this.UpdateInteractable(startOn);
				this.GetToggleControl().onValueChanged.AddListener((UnityAction<bool>)new Action<bool>(handler.OnToggleChanged));
				transform.gameObject.GetComponent<UiToggleTooltip>().field_Public_LocalizableString_0 = LocalizableStringExtensions.Localize("This will mean that this option should only turn on with the OS if it is checked on.\nEXAMPLE: Invis, Target Particles, etc", null, null, null);
			}
			else
			{
				throw new Exception("This type of panel (" + this.GetLabel().text + ") DOES allow for the use of OS Only settings using the disableEvent parameter, etc.");
			}
			return this;
		}

		/// <summary>
		/// Only the row callback is skipped. If the value changes, StateToggled, the stored state
		/// and the greying still run. Setting the current value again fires nothing.
		/// </summary>
		public OptionControl SetValueSilently(bool value)
		{
			this.notifyChanges = false;
			this.GetToggleControl().isOn = value;
			this.notifyChanges = true;
			return this;
		}

		/// <summary>
		/// Off sets the slider frame, the readout and a visible reset button to 0.25 alpha and
		/// makes the slider non-interactable. On restores full alpha and interaction.
		/// </summary>
		private void UpdateInteractable(bool enabled)
		{
			if (!enabled)
			{
				this.GetFrame().GetComponent<Selectable>().interactable = false;
				this.GetFrame().GetComponent<CanvasGroup>().alpha = 0.25f;
				this.GetFrame().parent.FindObjectRecursive("TextValue").GetComponent<CanvasGroup>().alpha = 0.25f;
				if (this.GetSubPanel().gameObject.activeInHierarchy)
				{
					StyleElement styleElement = this.GetSubPanel().GetComponent<StyleElement>();
					this.GetSubPanel().GetComponent<CanvasGroup>().alpha = 0.25f;
					styleElement.enabled = false;
					styleElement.Method_Public_Void_Boolean_0(true);
				}
			}
			else
			{
				this.GetFrame().GetComponent<Selectable>().interactable = true;
				this.GetFrame().GetComponent<CanvasGroup>().alpha = 1f;
				this.GetFrame().parent.FindObjectRecursive("TextValue").GetComponent<CanvasGroup>().alpha = 1f;
				if (this.GetSubPanel().gameObject.activeInHierarchy)
				{
					StyleElement styleElement = this.GetSubPanel().GetComponent<StyleElement>();
					this.GetSubPanel().GetComponent<CanvasGroup>().alpha = 1f;
					styleElement.enabled = true;
					styleElement.Method_Public_Void_Boolean_0(false);
				}
			}
		}

		/// <summary>
		/// Both callbacks run before SetIsOn, so a listener that calls GetIsOn still sees the
		/// previous state.
		/// </summary>
		private void OnToggled(bool value)
		{
			if (this.notifyChanges)
			{
				this.GetCallback()?.Invoke(value);
			}
			Action<OptionControl, bool> stateToggled = MenuBinder.ToggleEvents.StateToggled;
			if (stateToggled != null)
			{
				stateToggled.Invoke(this, value);
			}
			this.SetIsOn(value);
			this.UpdateInteractable(value);
		}

		private TextMeshProUGUI label;

		private Transform header;

		private Transform fill;

		private Transform body;

		private float value;

		private SnapSliderExtendedCallbacks slider;

		private Action<bool> callback;

		private Transform frame;

		private Toggle toggleControl;

		/// <summary>
		/// Stays false on rows without a switch. ResetValue checks it only when a switch is
		/// visible, so those rows are not blocked.
		/// </summary>
		private bool isOn;

		private bool notifyChanges;

		private static Vector3 LabelOnPosition = new Vector3(13f, 0f, 0f);

		private static Vector3 LabelOffPosition = new Vector3(0f, 0f, 0f);

		private Transform subPanel;

		/// <summary>
		/// Shared by the slider listener and the formatter, so the callback, its owner and the
		/// suffix live in one object.
		/// </summary>
		private sealed class SliderHandler
		{
			internal void OnValueChanged(float va)
			{
				this.Callback.Invoke(va, this.Owner);
			}

			public Action<float, OptionControl> Callback;

			public OptionControl Owner;

			public string Suffix;
		}

		/// <summary>
		/// Reads the suffix through Handler, so the readout always uses the suffix given to the
		/// constructor.
		/// </summary>
		private sealed class SliderFormatter
		{
			internal void UpdateValueText(float va)
			{
				this.ValueText.text = va.ToString(this.Format) + this.Handler.Suffix;
			}

			public TextMeshProUGUI ValueText;

			public string Format;

			public OptionControl.SliderHandler Handler;
		}

		/// <summary>
		/// Keeps the raw argument given to Reveal, including the negative infinity sentinel, so
		/// ResetValue decides the fallback when clicked.
		/// </summary>
		private sealed class ResetHandler
		{
			internal void ApplyValue()
			{
				this.Owner.ResetValue(this.DefaultValue);
			}

			public OptionControl Owner;

			public float DefaultValue;
		}

		/// <summary>
		/// Runs the same steps as OnToggled, in the same order for callbacks, then also updates the
		/// radio visual and the label offset before storing the state.
		/// </summary>
		private sealed class RadioHandler
		{
			internal void OnToggleChanged(bool val)
			{
				if (this.Owner.notifyChanges)
				{
					this.Owner.GetCallback()?.Invoke(val);
				}
				Action<OptionControl, bool> stateToggled = MenuBinder.ToggleEvents.StateToggled;
				if (stateToggled != null)
				{
					stateToggled.Invoke(this.Owner, val);
				}
				this.Radio.Method_Public_Void_Boolean_0(val);
				this.Owner.GetHeader().localPosition = val ? OptionControl.LabelOnPosition : OptionControl.LabelOffPosition;
				this.Owner.SetIsOn(val);
				this.Owner.UpdateInteractable(val);
			}

			public RadioButton Radio;

			public OptionControl Owner;
		}
	}
}
