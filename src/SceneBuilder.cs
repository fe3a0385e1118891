/*
 * Creates two hidden camera objects from cube primitives anchored to a scene object. Each frame it
 * enables at most one of them according to a shared mode, and it nudges both along a direction
 * while a scroll value is nonzero. BuildScene must run first, because it stores both objects in
 * static fields that Update and CycleState read, and Update does nothing while either object is
 * missing. CycleState only advances the mode, leaving the enabling to Update. Because the fields
 * are static, every SceneBuilder instance drives the same camera pair.
 */
using UnityEngine;

namespace App.Ui
{
    internal class SceneBuilder : PlayerEventListener
    {
        private static GameObject firstCameraObject;
        private static GameObject secondCameraObject;
        /// <summary>
        /// Mode 0 leaves both cameras off, 1 enables only the first and 2 only the second. Only
        /// CycleState writes it, so it stays in 0..2 and starts at the default 0.
        /// </summary>
        private static int cameraMode;

        /// <summary>
        /// Builds both cameras with the same sequence. They differ only in the name string, an
        /// extra call with 0, 180, 0 on the second, and how the starting offset is derived. Calling
        /// this again overwrites the stored references with a new pair.
        /// </summary>
        public static void BuildScene()
        {
            // The anchor is looked up once, and every placement below reads its transform, so both
            // cameras start from the same reference point.
            var anchor = ObjectFinder.Invoke(
                MainCamera.Invoke(MainCamera.Get), ObjectFinder.Shared);

            firstCameraObject = Primitives.Invoke(PrimitiveType.Cube, Primitives.Create);
            var first = firstCameraObject;
            // OR-ing in DontUnloadUnusedAsset keeps whatever flags the object already had and adds
            // only that one.
            StateHolder104.Invoke(first,
                HideFlagsOf.Invoke(first, HideFlagsOf.Object) | HideFlags.DontUnloadUnusedAsset,
                StateHolder104.Current);
            Holder0142.Invoke(firstCameraObject,
                Strings.Invoke(664924, Strings.Instance01), Holder0142.Instance01);
            // The three mesh-related components that the cube primitive comes with each go through
            // the same call with StateHolder018.Third.
            StateHolder018.Invoke(firstCameraObject.GetComponent<BoxCollider>(), StateHolder018.Third);
            StateHolder018.Invoke(firstCameraObject.GetComponent<MeshRenderer>(), StateHolder018.Third);
            StateHolder018.Invoke(firstCameraObject.GetComponent<MeshFilter>(), StateHolder018.Third);
            TransformSetter.Invoke(
                TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary),
                PositionQuery.Invoke(
                    TransformFactory.Invoke(anchor, TransformFactory.Primary), PositionQuery.LocalScale),
                TransformSetter.Item01);
            // A Rigidbody is added and given true, then false, through Holder095 before the Camera
            // component is attached.
            var firstBody = firstCameraObject.AddComponent<Rigidbody>();
            Holder095.Invoke(firstBody, true, Holder095.Kinematic);
            Holder095.Invoke(firstBody, false, Holder095.UseGravity);
            Holder095.Invoke(firstCameraObject.GetComponent<Renderer>(), false, Holder095.RendererEnabled);
            firstCameraObject.AddComponent<Camera>();
            Holder0122.Invoke(
                TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary),
                TransformFactory.Invoke(anchor, TransformFactory.Primary), Holder0122.Instance02);
            InstanceHolder01.Invoke(
                TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary),
                RotationOf.Invoke(
                    TransformFactory.Invoke(anchor, TransformFactory.Primary), RotationOf.Transform),
                InstanceHolder01.Secondary);
            // Placement runs in this order: a position from the anchor, the Holder0122 call with
            // the anchor, the InstanceHolder01 call with an anchor value, and then the anchor's
            // position again. The offset below reads the result of this last step, so reordering
            // these changes the start point.
            TransformSetter.Invoke(
                TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary),
                PositionQuery.Invoke(
                    TransformFactory.Invoke(anchor, TransformFactory.Primary), PositionQuery.Instance02),
                TransformSetter.Item03);
            var firstTransform = TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary);
            // The start position combines the camera's current position with its Instance04
            // vector, passed with 2f. The scroll code in Update uses the same shape with 0.1f, a
            // ratio of 1 to 20.
            TransformSetter.Invoke(firstTransform,
                Holder0802.Invoke(
                    PositionQuery.Invoke(firstTransform, PositionQuery.Instance02),
                    Holder0632.Invoke(
                        PositionQuery.Invoke(
                            TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary),
                            PositionQuery.Instance04), 2f,
                        Holder0632.Instance01), Holder0802.Instance01), TransformSetter.Item03);
            // Both cameras receive 60 through the same setter, so they stay matched.
            PlayerStateSetter.Invoke(firstCameraObject.GetComponent<Camera>(), 60f, PlayerStateSetter.FieldOfView);

            secondCameraObject = Primitives.Invoke(PrimitiveType.Cube, Primitives.Create);
            var second = secondCameraObject;
            StateHolder104.Invoke(second,
                HideFlagsOf.Invoke(second, HideFlagsOf.Object) | HideFlags.DontUnloadUnusedAsset,
                StateHolder104.Current);
            Holder0142.Invoke(secondCameraObject,
                Strings.Invoke(664948, Strings.Instance01), Holder0142.Instance01);
            StateHolder018.Invoke(secondCameraObject.GetComponent<BoxCollider>(), StateHolder018.Third);
            StateHolder018.Invoke(secondCameraObject.GetComponent<MeshRenderer>(), StateHolder018.Third);
            StateHolder018.Invoke(secondCameraObject.GetComponent<MeshFilter>(), StateHolder018.Third);
            TransformSetter.Invoke(
                TransformFactory.Invoke(secondCameraObject, TransformFactory.Primary),
                PositionQuery.Invoke(
                    TransformFactory.Invoke(anchor, TransformFactory.Primary), PositionQuery.LocalScale),
                TransformSetter.Item01);
            var secondBody = secondCameraObject.AddComponent<Rigidbody>();
            Holder095.Invoke(secondBody, true, Holder095.Kinematic);
            Holder095.Invoke(secondBody, false, Holder095.UseGravity);
            Holder095.Invoke(secondCameraObject.GetComponent<Renderer>(), false, Holder095.RendererEnabled);
            secondCameraObject.AddComponent<Camera>();
            SetColliderEnabled.Invoke(secondCameraObject.GetComponent<BoxCollider>(), false, SetColliderEnabled.Collider);
            Holder0122.Invoke(
                TransformFactory.Invoke(secondCameraObject, TransformFactory.Primary),
                TransformFactory.Invoke(anchor, TransformFactory.Primary), Holder0122.Instance02);
            InstanceHolder01.Invoke(
                TransformFactory.Invoke(secondCameraObject, TransformFactory.Primary),
                RotationOf.Invoke(
                    TransformFactory.Invoke(anchor, TransformFactory.Primary), RotationOf.Transform),
                InstanceHolder01.Secondary);
            // Only the second camera gets this call. It runs before the position steps, so the
            // offset below reads the direction as it stands after this call.
            Turn.Invoke(
                TransformFactory.Invoke(secondCameraObject, TransformFactory.Primary), 0f, 180f, 0f,
                Turn.ByAngles);
            TransformSetter.Invoke(
                TransformFactory.Invoke(secondCameraObject, TransformFactory.Primary),
                PositionQuery.Invoke(
                    TransformFactory.Invoke(anchor, TransformFactory.Primary), PositionQuery.Instance02),
                TransformSetter.Item03);
            var secondTransform = TransformFactory.Invoke(secondCameraObject, TransformFactory.Primary);
            // Unlike the first camera, the direction here passes through Negate before the
            // 2f call. It is then combined with Instance02 instead of Instance01, which gives this
            // camera the other of the two placements.
            TransformSetter.Invoke(secondTransform,
                Holder0802.Invoke(
                    PositionQuery.Invoke(secondTransform, PositionQuery.Instance02),
                    Holder0632.Invoke(
                        Negate.Invoke(
                            PositionQuery.Invoke(
                                TransformFactory.Invoke(secondCameraObject, TransformFactory.Primary),
                                PositionQuery.Instance04), Negate.Vector), 2f,
                        Holder0632.Instance01), Holder0802.Instance02), TransformSetter.Item03);
            PlayerStateSetter.Invoke(secondCameraObject.GetComponent<Camera>(), 60f, PlayerStateSetter.FieldOfView);

            // Both cameras end disabled to match mode 0, so the normal view stays until CycleState
            // advances and Update enables one.
            SerializerToggle.Invoke(secondCameraObject.GetComponent<Camera>(), false, SerializerToggle.Beta);
            SerializerToggle.Invoke(firstCameraObject.GetComponent<Camera>(), false, SerializerToggle.Beta);
        }

        /// <summary>
        /// Re-applies the enabled state on every frame, not only when the mode changes, so the
        /// cameras always follow cameraMode.
        /// </summary>
        public void Update()
        {
            // This check with 2 runs before the null guard, so its logging call can fire even when
            // the cameras were never built.
            if (Inputs.Invoke(2, Inputs.MouseButtonDown))
            {
                EventLogger.Invoke(EventLogger.CycleState);
            }

            // If either object compares equal to null through ObjectValidator, the rest of the
            // frame is skipped, including the mode handling.
            var missing = ObjectValidator.Invoke(firstCameraObject, null, ObjectValidator.Equality) ||
                          ObjectValidator.Invoke(secondCameraObject, null, ObjectValidator.Equality);
            if (missing)
            {
                return;
            }

            switch (cameraMode)
            {
                case 0:
                    SerializerToggle.Invoke(firstCameraObject.GetComponent<Camera>(), false, SerializerToggle.Beta);
                    SerializerToggle.Invoke(secondCameraObject.GetComponent<Camera>(), false, SerializerToggle.Beta);
                    break;
                case 1:
                    SerializerToggle.Invoke(firstCameraObject.GetComponent<Camera>(), true, SerializerToggle.Beta);
                    SerializerToggle.Invoke(secondCameraObject.GetComponent<Camera>(), false, SerializerToggle.Beta);
                    break;
                case 2:
                    SerializerToggle.Invoke(firstCameraObject.GetComponent<Camera>(), false, SerializerToggle.Beta);
                    SerializerToggle.Invoke(secondCameraObject.GetComponent<Camera>(), true, SerializerToggle.Beta);
                    break;
            }

            // In the normal view the scroll input is ignored, so distance changes only while a
            // camera is active.
            if (cameraMode == 0)
            {
                return;
            }

            // Only the sign of n is used. Any positive or negative value moves the cameras by a
            // 0.1f step per frame, whatever its size.
            var n = Inputs.Invoke(
                Strings.Invoke(664974, Strings.Instance01), Inputs.Axis);

            // A positive value combines the first camera with Instance02 and the second with
            // Instance01, and a negative value swaps these. Both branches read their step vector
            // from the first camera's Instance04, not from each camera's own.
            if (n > 0f)
            {
                var firstTransform = TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary);
                TransformSetter.Invoke(firstTransform,
                    Holder0802.Invoke(
                        PositionQuery.Invoke(firstTransform, PositionQuery.Instance02),
                        Holder0632.Invoke(
                            PositionQuery.Invoke(
                                TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary),
                                PositionQuery.Instance04),
                            0.1f, Holder0632.Instance01), Holder0802.Instance02), TransformSetter.Item03);
                var secondTransform = TransformFactory.Invoke(secondCameraObject, TransformFactory.Primary);
                TransformSetter.Invoke(secondTransform,
                    Holder0802.Invoke(
                        PositionQuery.Invoke(secondTransform, PositionQuery.Instance02),
                        Holder0632.Invoke(
                            PositionQuery.Invoke(
                                TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary),
                                PositionQuery.Instance04), 0.1f,
                            Holder0632.Instance01), Holder0802.Instance01), TransformSetter.Item03);
            }
            else if (n < 0f)
            {
                var firstTransform = TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary);
                TransformSetter.Invoke(firstTransform,
                    Holder0802.Invoke(
                        PositionQuery.Invoke(firstTransform, PositionQuery.Instance02),
                        Holder0632.Invoke(
                            PositionQuery.Invoke(
                                TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary),
                                PositionQuery.Instance04),
                            0.1f, Holder0632.Instance01), Holder0802.Instance01), TransformSetter.Item03);
                var secondTransform = TransformFactory.Invoke(secondCameraObject, TransformFactory.Primary);
                TransformSetter.Invoke(secondTransform,
                    Holder0802.Invoke(
                        PositionQuery.Invoke(secondTransform, PositionQuery.Instance02),
                        Holder0632.Invoke(
                            PositionQuery.Invoke(
                                TransformFactory.Invoke(firstCameraObject, TransformFactory.Primary),
                                PositionQuery.Instance04), 0.1f,
                            Holder0632.Instance01), Holder0802.Instance02), TransformSetter.Item03);
            }
        }

        /// <summary>
        /// Advances 0→1→2→0 without touching the cameras, so the change takes effect on the next
        /// Update. Three calls return to the normal view.
        /// </summary>
        public static void CycleState()
        {
            switch (cameraMode)
            {
                case 0:
                    cameraMode = 1;
                    break;
                case 1:
                    cameraMode = 2;
                    break;
                case 2:
                    cameraMode = 0;
                    break;
            }
        }

        /// <summary>
        /// The constructor only makes two Bootstrap calls. The cameras are built by the static
        /// BuildScene, not per instance.
        /// </summary>
        public SceneBuilder()
        {
            Bootstrap.Invoke(Bootstrap.Instance01);
            Bootstrap.Invoke(Bootstrap.Instance02);
        }
    }
}
