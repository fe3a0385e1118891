/*
 * Immediate-mode debug widgets, each holding a label, a y position and callbacks, that do all
 * their work inside Draw. Each Draw lays out fixed rectangles at x 20, reads the result of the
 * widget call and runs the matching callback during that same call. DebugButton fires on a press,
 * DebugToggle asks external state through getState and runs the opposite action, and DebugSlider
 * keeps its own value and reports changes larger than a small threshold.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace App.Ui
{
	internal class DebugGui : PlayerEventListener
	{
		internal static readonly System.Collections.Generic.List<DebugButton> Buttons = new();
		internal static readonly System.Collections.Generic.List<DebugToggle> Toggles = new();
		internal static readonly System.Collections.Generic.List<DebugSlider> Sliders = new();

		/// <summary>Draws every registered widget on each GUI pass.</summary>
		public void OnGUI()
		{
			Buttons.ForEach(b => b.Draw());
			Toggles.ForEach(t => t.Draw());
			Sliders.ForEach(s => s.Draw());
		}

		public DebugGui()
		{
			Bootstrap.Invoke(Bootstrap.Instance01);
			Bootstrap.Invoke(Bootstrap.Instance02);
		}

		internal class DebugButton
		{
			private string label;

			private Action onClick;

			/// <summary>
			/// The button covers 200 by 25 pixels starting at x 20, so buttons stacked vertically
			/// need y steps of at least 25.
			/// </summary>
			private int y;

			public DebugButton(string label, Action onClick, int y)
			{
				Bootstrap.Invoke(Bootstrap.Instance01);
				Bootstrap.Invoke(Bootstrap.Instance02);
				this.label = label;
				this.onClick = onClick;
				this.y = y;
				DisposableHelper.Invoke(this, DisposableHelper.AddDebugButton);
			}

			public void Draw()
			{
				GuiColors.Invoke(Holder0572.Invoke(Holder0572.Instance01), GuiColors.Background);
				GuiColors.Invoke(Holder0572.Invoke(Holder0572.Instance02), GuiColors.Content);

				bool pressed = GuiControls.Invoke(new Rect(20f, y, 200f, 25f), label, GuiControls.Button);
				if (!pressed)
					return;

				// The callback is optional; a null onClick makes a press do nothing.
				Action action = onClick;
				if (action != null)
					action();
			}
		}

		internal class DebugToggle
		{
			private string label;

			private Action onEnable;

			private Action onDisable;

			/// <summary>
			/// It is called on every Draw with no null check, so it must be supplied; the toggle
			/// keeps no on/off state of its own.
			/// </summary>
			private Func<bool> getState;

			private int y;

			public DebugToggle(string label, Action onEnable, Action onDisable, Func<bool> getState, int y)
			{
				Bootstrap.Invoke(Bootstrap.Instance01);
				Bootstrap.Invoke(Bootstrap.Instance02);
				this.label = label;
				this.onEnable = onEnable;
				this.onDisable = onDisable;
				this.getState = getState;
				this.y = y;
				DisposableHelper.Invoke(this, DisposableHelper.AddDebugToggle);
			}

			public void Draw()
			{
				bool enabled = getState();

				Color color = enabled
					? Holder0572.Invoke(Holder0572.Green)
					: Holder0572.Invoke(Holder0572.Red);
				GuiColors.Invoke(color, GuiColors.Background);
				GuiColors.Invoke(Holder0572.Invoke(Holder0572.Instance02), GuiColors.Content);

				// The shown text combines the label with one of two suffixes chosen by the current
				// state.
				string text = Holder0032.Invoke(label,
					enabled
						? Strings.Invoke(677062, Strings.Instance01)
						: Strings.Invoke(677046, Strings.Instance01),
					Holder0032.Instance02);

				bool pressed = GuiControls.Invoke(new Rect(20f, y, 200f, 25f), text, GuiControls.Button);
				if (!pressed)
					return;

				// A press runs the action for the opposite state, so when getState returns true,
				// onDisable runs.
				if (enabled)
				{
					Action action = onDisable;
					if (action != null)
						action();
				}
				else
				{
					Action action = onEnable;
					if (action != null)
						action();
				}
			}
		}

		internal class DebugSlider
		{
			private string label;

			private float min;

			private float max;

			private float value;

			private int y;

			private Action<float> onChanged;

			public DebugSlider(string label, float value, float min, float max, int y, Action<float> onChanged)
			{
				Bootstrap.Invoke(Bootstrap.Instance01);
				Bootstrap.Invoke(Bootstrap.Instance02);
				this.label = label;
				this.min = min;
				this.max = max;
				this.value = value;
				this.y = y;
				this.onChanged = onChanged;
				DisposableHelper.Invoke(this, DisposableHelper.AddDebugSlider);
			}

			public void Draw()
			{
				GuiColors.Invoke(Holder0572.Invoke(Holder0572.Instance01), GuiColors.Background);

				// The label row is 20 pixels tall and the slider sits 20 pixels below it at y +
				// 20, so each slider takes 40 pixels vertically.
				Rect labelRect = new Rect(20f, (float)y, 400f, 20f);
				DefaultInterpolatedStringHandler handler = new DefaultInterpolatedStringHandler(2, 2);
				Holder071.Invoke(ref handler, label, Holder071.Shared);
				Holder071.Invoke(ref handler, Strings.Invoke(677076, Strings.Instance01), Holder071.Instance);
				handler.AppendFormatted<float>(value, Strings.Invoke(7410, Strings.Instance01));
				GuiControls.Invoke(labelRect, Formatter.Invoke(ref handler, Formatter.ToStringAndClear), GuiControls.Label);

				float newValue = GuiControls.Invoke(new Rect(20f, y + 20, 200f, 20f), value, min, max,
					GuiControls.HorizontalSlider);

				// A change is accepted only above 0.001; for example, with value 0.5 and newValue
				// 0.5005 the difference is 0.0005, so value stays 0.5 and no callback runs.
				bool changed = MathOps.Invoke(newValue - value, MathOps.Abs) > 0.001f;
				if (!changed)
					return;

				value = newValue;

				// The callback receives the stored value that was just updated.
				Action<float> callback = onChanged;
				if (callback != null)
					callback(value);
			}
		}
	}
}
