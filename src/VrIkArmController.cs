/*
 * Suspends the local player's arm IK and rotates a cached bone every frame while suspended.
 * InitializeIkController must run first, because it fills the static fields that all instances
 * share and then sets IkSuspended. Update reads those fields, and ReleaseIkReferences undoes the
 * setup.
 */
using UnityEngine;
using VRC;

namespace App.Ui
{
	internal class VrIkArmController : PlayerEventListener
	{
		public static bool AutoCalibrate = false;

		public static bool RightArmEnabled = true;

		public static bool HandTrackingPaused = false;

		public static bool IkSuspended = false;

		public static float MaxAngle = 180f;

		private static Transform _armTransform;

		private static VRCVrIkController _ikController;

		/// <summary>
		/// Captured before any rotation is applied, so that release can put the bone back.
		/// </summary>
		private static Quaternion _originalRotation;

		private void Update()
		{
			if (RuntimeGuard.Halted)
			{
				return;
			}
			// Skips the frame when suspension is off or the cached transform fails the Holder117
			// check against null, such as after a release.
			if (!IkSuspended || Holder117.Invoke(_armTransform, null, Holder117.Equality))
			{
				return;
			}
			// Each enabled flag applies its own rotation with the same MaxAngle-scaled amount, so
			// all three flags together turn the bone three times per frame.
			if (AutoCalibrate)
			{
				StateHolder068.Invoke(_armTransform, UnitVectors.Invoke(UnitVectors.Right), MaxAngle * FrameTime.Invoke(FrameTime.Scaled), StateHolder068.AxisAngle);
			}
			if (RightArmEnabled)
			{
				StateHolder068.Invoke(_armTransform, UnitVectors.Invoke(UnitVectors.Up), MaxAngle * FrameTime.Invoke(FrameTime.Scaled), StateHolder068.AxisAngle);
			}
			if (HandTrackingPaused)
			{
				StateHolder068.Invoke(_armTransform, UnitVectors.Invoke(UnitVectors.Forward), MaxAngle * FrameTime.Invoke(FrameTime.Scaled), StateHolder068.AxisAngle);
			}
		}

		public static void InitializeIkController()
		{
			VRC.Player player = GameObjectRef.Invoke(GameObjectRef.Shared);
			_ikController = Holder0092.Invoke(Holder110.Invoke(player, Holder110.Secondary), Holder0562.Invoke(665218, Holder0562.Instance01), Holder0092.Instance01).GetComponent<VRCVrIkController>();
			_armTransform = Holder0092.Invoke(Holder110.Invoke(player, Holder110.Secondary), Holder0562.Invoke(665288, Holder0562.Instance01), Holder0092.Instance01);
			_originalRotation = RotationOf.Invoke(_armTransform, RotationOf.Transform);
			// Passing false here and true on release switches the controller off and back on.
			Holder086.Invoke(_ikController, false, Holder086.Beta);
			IkSuspended = true;
		}

		public static void ReleaseIkReferences()
		{
			Holder086.Invoke(_ikController, true, Holder086.Beta);
			// The rotation is restored before the references are cleared, since this call needs
			// _armTransform.
			InstanceHolder01.Invoke(_armTransform, _originalRotation, InstanceHolder01.Secondary);
			IkSuspended = false;
			_armTransform = null;
			_ikController = null;
		}
	}
}
