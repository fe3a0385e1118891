/*
 * Builds a settings page with a label, a scrollable panel and three toggles. BuildMenu loads a
 * settings host and reads three boolean values from it. It copies them into static flags on
 * PlayerHighlighter and PlayerNameOverlay, and each value also becomes its toggle's starting
 * state. Each toggle calls a ViewHandlers method that updates the matching flag, writes the value
 * back through SaveSetting and posts a short message chosen by the new state.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace App.Ui
{
	internal class OverlayMenu
	{
		public static MenuButtonPage DefaultLabelStyle;

		public static LabelGrid ValueText;

		public static ScrollablePanel MainPanel;

		public static void BuildMenu()
		{
			// One handler instance is shared by all three toggles, so they all save through the
			// same Host.
			ViewHandlers handlers = new ViewHandlers();
			handlers.Host = ConfigLoader.Load(ConfigLoader.Channel);

			DefaultLabelStyle = new MenuButtonPage(Strings.Get(672222, Strings.Instance01), false, true, false, null, "", null, false);
			ValueText = new LabelGrid((PageHost)DefaultLabelStyle, "", false, TextAnchor.UpperCenter);
			MainPanel = new ScrollablePanel((PageHost)DefaultLabelStyle, Strings.Get(672248, Strings.Instance01), TextAnchor.UpperLeft);

			bool highlightParsed = false;
			// The single & means the result is true only when TryRead returns true and also sets
			// highlightParsed to true; a missing or unreadable value leaves the flag false.
			bool highlights = FieldAccess.TryRead(FieldLookup.Read(handlers.Host, Strings.Get(672274, Strings.Instance01), FieldLookup.Fourth), ref highlightParsed, FieldAccess.Instance01) & highlightParsed;

			bool overlayParsed = false;
			bool overlayHidden = FieldAccess.TryRead(FieldLookup.Read(handlers.Host, Strings.Get(672298, Strings.Instance01), FieldLookup.Fourth), ref overlayParsed, FieldAccess.Instance01) & overlayParsed;

			bool namesParsed = false;
			bool showNames = FieldAccess.TryRead(FieldLookup.Read(handlers.Host, Strings.Get(672316, Strings.Instance01), FieldLookup.Fourth), ref namesParsed, FieldAccess.Instance01) & namesParsed;

			// These flags are set before the toggles are built, so the features match the saved
			// state without waiting for user input.
			PlayerHighlighter.highlightsEnabled = highlights;
			PlayerNameOverlay.OverlayHidden = overlayHidden;
			PlayerNameOverlay.ShowPlayerNames = showNames;

			new ToggleOption(MainPanel, Strings.Get(672342, Strings.Instance01), new Action<bool>(handlers.OnAutoRefreshChanged), Strings.Get(672368, Strings.Instance01), highlights, false);
			new ToggleOption(MainPanel, Strings.Get(672428, Strings.Instance01), new Action<bool>(handlers.OnOverlayChanged), Strings.Get(672448, Strings.Instance01), overlayHidden, false);
			new ToggleOption(MainPanel, Strings.Get(672512, Strings.Instance01), new Action<bool>(handlers.OnDebugChanged), Strings.Get(672538, Strings.Instance01), showNames, false);
		}

		private sealed class ViewHandlers
		{
			public LogChannel Host;

			internal void OnAutoRefreshChanged(bool val)
			{
				PlayerHighlighter.highlightsEnabled = val;
				// The key is the same one BuildMenu reads, so the next load restores this choice.
				SaveSetting(Strings.Get(672274, Strings.Instance01), val);

				// The two branches differ only in which Tracer instance runs and which message
				// text goes to the 3-second notice.
				if (val)
				{
					PlayerHighlighter.highlightsEnabled = true;
					Tracer.Run(Tracer.HighlightAll);
					ChatWriter.Write(Strings.Get(672342, Strings.Instance01), Strings.Get(665122, Strings.Instance01), 3f, ChatWriter.Instance01);
				}
				else
				{
					PlayerHighlighter.highlightsEnabled = false;
					Tracer.Run(Tracer.ClearAll);
					ChatWriter.Write(Strings.Get(672342, Strings.Instance01), Strings.Get(665096, Strings.Instance01), 3f, ChatWriter.Instance01);
				}
			}

			internal void OnOverlayChanged(bool val)
			{
				PlayerNameOverlay.OverlayHidden = val;
				// The flag is set before saving, so the change takes effect even if the write does
				// nothing.
				SaveSetting(Strings.Get(672298, Strings.Instance01), val);

				if (val)
				{
					ChatWriter.Write(Strings.Get(672428, Strings.Instance01), Strings.Get(665122, Strings.Instance01), 3f, ChatWriter.Instance01);
				}
				else
				{
					ChatWriter.Write(Strings.Get(672428, Strings.Instance01), Strings.Get(665096, Strings.Instance01), 3f, ChatWriter.Instance01);
				}
			}

			internal void OnDebugChanged(bool val)
			{
				PlayerNameOverlay.ShowPlayerNames = val;
				SaveSetting(Strings.Get(672316, Strings.Instance01), val);

				if (val)
				{
					ChatWriter.Write(Strings.Get(672512, Strings.Instance01), Strings.Get(665122, Strings.Instance01), 3f, ChatWriter.Instance01);
				}
				else
				{
					ChatWriter.Write(Strings.Get(672512, Strings.Instance01), Strings.Get(665096, Strings.Instance01), 3f, ChatWriter.Instance01);
				}
			}

			/// <summary>
			/// Turns val into text through an interpolated-string handler with no literal part and
			/// one hole, then passes that text with Host and the key to SettingWriter.Send.
			/// </summary>
			private void SaveSetting(string key, bool val)
			{
				DefaultInterpolatedStringHandler text = new DefaultInterpolatedStringHandler(0, 1);
				text.AppendFormatted<bool>(val);
				SettingWriter.Send(Host, key, Formatter.Format(ref text, Formatter.ToStringAndClear), SettingWriter.Channel);
			}
		}
	}
}
