/*
 * Registers two debug-menu toggles. Each toggle is wired to two callbacks on one Callbacks
 * instance that set a static flag on PlayerNameOverlay and post a chat notice, plus a getter that
 * reads that flag back. The delegates are created once and cached in static fields, so later
 * registrations reuse them. The toggle positions start at 80 and step by 35, which puts the
 * toggles at 80 and 115.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Emit;

namespace App.Ui
{
	internal class JobRunner
	{
		public static void RegisterToggles()
		{
			// Because this resets to 80 on every call, a second call places its toggles at the
			// same positions as the first ones.
			JobRunner.togglePosition = 80;
			// The first delegate runs when the toggle turns on, the second when it turns off, and
			// the third reports the current state. Here they set OverlayHidden to true or false
			// and read it back.
			new DebugGui.DebugToggle(Strings.Invoke(672428, Holder0562.Instance01), JobRunner.Callbacks.ActivateAction ?? (JobRunner.Callbacks.ActivateAction = new Action(JobRunner.Callbacks.Instance.Activate)), JobRunner.Callbacks.DeactivateAction ?? (JobRunner.Callbacks.DeactivateAction = new Action(JobRunner.Callbacks.Instance.Deactivate)), JobRunner.Callbacks.IsActiveFunc ?? (JobRunner.Callbacks.IsActiveFunc = new Func<bool>(JobRunner.Callbacks.Instance.IsActive)), JobRunner.togglePosition);
			JobRunner.togglePosition += 35;
			// Pause sets ShowPlayerNames to true and Resume sets it to false, so this toggle is on
			// while names are shown.
			new DebugGui.DebugToggle(Strings.Invoke(675828, Holder0562.Instance01), JobRunner.Callbacks.PauseAction ?? (JobRunner.Callbacks.PauseAction = new Action(JobRunner.Callbacks.Instance.Pause)), JobRunner.Callbacks.ResumeAction ?? (JobRunner.Callbacks.ResumeAction = new Action(JobRunner.Callbacks.Instance.Resume)), JobRunner.Callbacks.IsPausedFunc ?? (JobRunner.Callbacks.IsPausedFunc = new Func<bool>(JobRunner.Callbacks.Instance.IsPaused)), JobRunner.togglePosition);
			// After both toggles are placed, togglePosition is left at 150.
			JobRunner.togglePosition += 35;
		}

		internal static bool IsInstanceNull()
		{
			return JobRunner.Instance == null;
		}

		internal static JobRunner GetInstance()
		{
			return JobRunner.Instance;
		}

		private static int togglePosition = 0;

		internal static JobRunner Instance;

		[Serializable]
		private sealed class Callbacks
		{
			internal void Activate()
			{
				PlayerNameOverlay.OverlayHidden = true;
				// String id 672428 serves as both this toggle's label and the notice title. Id
				// 665122 is the message sent whenever a flag becomes true, and 665096 is sent when
				// it becomes false.
				ChatWriter.Invoke(Strings.Invoke(672428, Holder0562.Instance01), Strings.Invoke(665122, Holder0562.Instance01), 3f, ChatWriter.Instance01);
			}

			internal void Deactivate()
			{
				PlayerNameOverlay.OverlayHidden = false;
				ChatWriter.Invoke(Strings.Invoke(672428, Holder0562.Instance01), Strings.Invoke(665096, Holder0562.Instance01), 3f, ChatWriter.Instance01);
			}

			internal bool IsActive()
			{
				return PlayerNameOverlay.OverlayHidden;
			}

			internal void Pause()
			{
				PlayerNameOverlay.ShowPlayerNames = true;
				ChatWriter.Invoke(Strings.Invoke(684016, Holder0562.Instance01), Strings.Invoke(665122, Holder0562.Instance01), 3f, ChatWriter.Instance01);
			}

			internal void Resume()
			{
				PlayerNameOverlay.ShowPlayerNames = false;
				ChatWriter.Invoke(Strings.Invoke(684016, Holder0562.Instance01), Strings.Invoke(665096, Holder0562.Instance01), 3f, ChatWriter.Instance01);
			}

			internal bool IsPaused()
			{
				return PlayerNameOverlay.ShowPlayerNames;
			}

			internal static bool IsSharedNull()
			{
				return JobRunner.Callbacks.Shared == null;
			}

			internal static JobRunner.Callbacks GetShared()
			{
				return JobRunner.Callbacks.Shared;
			}

			/// <summary>
			/// Every cached delegate calls into this one instance.
			/// </summary>
			public static readonly JobRunner.Callbacks Instance = new JobRunner.Callbacks();

			/// <summary>
			/// Each delegate field stays null until the first registration, and the ?? assignments
			/// fill it only once.
			/// </summary>
			public static Action ActivateAction;

			public static Action DeactivateAction;

			public static Func<bool> IsActiveFunc;

			public static Action PauseAction;

			public static Action ResumeAction;

			public static Func<bool> IsPausedFunc;

			internal static JobRunner.Callbacks Shared;
		}
	}
}
