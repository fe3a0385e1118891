/*
 * Limits the components an avatar object keeps, checks its object and shader names against fixed
 * lists, and scores its renderers, all driven by static switches read at call time. ProcessAvatar
 * is the entry point: it runs one capped removal pass per enabled component kind, then makes its
 * StateHolder079 calls and logs. The other helpers each walk the avatar hierarchy on their own
 * with GetComponentsInChildren(true), so inactive children are included and nothing is cached
 * between calls. No state is kept beyond the switches and the two read-only name lists.
 */
using System.Collections.Generic;
using Il2CppInterop.Runtime.InteropTypes.Arrays;
using UnityEngine;
using VRC.Core;

namespace App.Ui
{
    /// <summary>
    /// Static-only holder; every member is static, so the switches are shared by all callers and
    /// changes take effect on the next call.
    /// </summary>
    internal class ComponentStripper
    {
        /// <summary>
        /// Each Remove* switch gates one RemoveExcess pass in ProcessAvatar; all start false, so by
        /// default no components are removed until a switch is set.
        /// </summary>
        public static bool RemoveAudioSources = false;
        public static bool RemoveLights = false;
        public static bool RemoveParticleSystems = false;
        public static bool RemoveAnimators = false;
        public static bool RemoveColliders = false;
        public static bool RemoveRigidbodies = false;
        public static bool RemoveCloths = false;
        /// <summary>
        /// When true, ProcessAvatar adds a StateHolder079 call with the First selector before the
        /// one it always makes with Second.
        /// </summary>
        public static bool DestroyGameObjects = false;
        /// <summary>
        /// Read only by WalkTransforms, where it decides whether the
        /// ValueExtractor/InstanceHolder08 check runs at all.
        /// </summary>
        public static bool SkipMeshFilterCheck = true;
        /// <summary>
        /// Read only by WalkTransforms; it gates the MaterialCheck check, which is reached only when
        /// the first check did not match.
        /// </summary>
        public static bool EnableTransformWalk = true;
        /// <summary>
        /// Chooses the branch in Kill: true routes the object to StateHolder018 with Third, false
        /// to SerializerToggle with false.
        /// </summary>
        public static bool DeactivateOnKill = true;

        /// <summary>
        /// Entries are matched one by one in ContainsProtectedName through BoolParser with the
        /// Second selector, and the first match ends the search, so order affects only speed.
        /// </summary>
        public static readonly List<string> ProtectedObjectNames = new List<string>
        {
            Strings.Invoke(13854, Strings.Instance01),
            Strings.Invoke(13868, Strings.Instance01),
            Strings.Invoke(13878, Strings.Instance01),
            Strings.Invoke(13894, Strings.Instance01),
            Strings.Invoke(13906, Strings.Instance01),
            Strings.Invoke(13918, Strings.Instance01),
            Strings.Invoke(13934, Strings.Instance01),
            Strings.Invoke(13952, Strings.Instance01),
            Strings.Invoke(13966, Strings.Instance01),
            Strings.Invoke(13980, Strings.Instance01),
            Strings.Invoke(14004, Strings.Instance01),
            Strings.Invoke(14022, Strings.Instance01),
            Strings.Invoke(14046, Strings.Instance01),
            Strings.Invoke(14058, Strings.Instance01),
            Strings.Invoke(14070, Strings.Instance01),
            Strings.Invoke(14086, Strings.Instance01),
            Strings.Invoke(14112, Strings.Instance01),
            Strings.Invoke(14128, Strings.Instance01),
            Strings.Invoke(14148, Strings.Instance01),
            Strings.Invoke(14170, Strings.Instance01),
            Strings.Invoke(14194, Strings.Instance01),
            Strings.Invoke(14206, Strings.Instance01),
            Strings.Invoke(14226, Strings.Instance01),
            Strings.Invoke(14248, Strings.Instance01),
            Strings.Invoke(14260, Strings.Instance01),
            Strings.Invoke(14274, Strings.Instance01),
            Strings.Invoke(14288, Strings.Instance01),
            Strings.Invoke(14312, Strings.Instance01),
            Strings.Invoke(14330, Strings.Instance01),
            Strings.Invoke(14352, Strings.Instance01),
            Strings.Invoke(14370, Strings.Instance01),
            Strings.Invoke(14384, Strings.Instance01),
            Strings.Invoke(14404, Strings.Instance01),
            Strings.Invoke(14426, Strings.Instance01),
            Strings.Invoke(14438, Strings.Instance01),
            Strings.Invoke(14454, Strings.Instance01),
            Strings.Invoke(14480, Strings.Instance01),
            Strings.Invoke(14492, Strings.Instance01),
            Strings.Invoke(14510, Strings.Instance01),
            Strings.Invoke(14528, Strings.Instance01),
            Strings.Invoke(14540, Strings.Instance01),
            Strings.Invoke(14556, Strings.Instance01),
            Strings.Invoke(14574, Strings.Instance01),
            Strings.Invoke(14596, Strings.Instance01),
            Strings.Invoke(14614, Strings.Instance01),
            Strings.Invoke(14634, Strings.Instance01),
            Strings.Invoke(14646, Strings.Instance01),
            Strings.Invoke(14660, Strings.Instance01),
            Strings.Invoke(9478, Strings.Instance01),
            Strings.Invoke(14672, Strings.Instance01),
            Strings.Invoke(14686, Strings.Instance01)
        };

        /// <summary>
        /// Compared against a name taken from each material's ShaderOf value in
        /// UsesProtectedMaterial, using the same BoolParser rule as the object list.
        /// </summary>
        public static readonly List<string> ProtectedMaterialNames = new List<string>
        {
            Strings.Invoke(14702, Strings.Instance01),
            Strings.Invoke(14718, Strings.Instance01),
            Strings.Invoke(14742, Strings.Instance01),
            Strings.Invoke(14768, Strings.Instance01),
            Strings.Invoke(14792, Strings.Instance01),
            Strings.Invoke(14810, Strings.Instance01),
            Strings.Invoke(14860, Strings.Instance01),
            Strings.Invoke(14882, Strings.Instance01),
            Strings.Invoke(14910, Strings.Instance01),
            Strings.Invoke(14936, Strings.Instance01),
            Strings.Invoke(14950, Strings.Instance01),
            Strings.Invoke(14960, Strings.Instance01),
            Strings.Invoke(14972, Strings.Instance01),
            Strings.Invoke(14986, Strings.Instance01),
            Strings.Invoke(15016, Strings.Instance01),
            Strings.Invoke(15038, Strings.Instance01),
            Strings.Invoke(15052, Strings.Instance01),
            Strings.Invoke(15072, Strings.Instance01),
            Strings.Invoke(15102, Strings.Instance01),
            Strings.Invoke(15134, Strings.Instance01),
            Strings.Invoke(15152, Strings.Instance01),
            Strings.Invoke(15172, Strings.Instance01),
            Strings.Invoke(15190, Strings.Instance01),
            Strings.Invoke(15222, Strings.Instance01),
            Strings.Invoke(15260, Strings.Instance01),
            Strings.Invoke(15292, Strings.Instance01),
            Strings.Invoke(15310, Strings.Instance01),
            Strings.Invoke(15348, Strings.Instance01),
            Strings.Invoke(15386, Strings.Instance01),
            Strings.Invoke(15476, Strings.Instance01),
            Strings.Invoke(15500, Strings.Instance01),
            Strings.Invoke(15524, Strings.Instance01),
            Strings.Invoke(15554, Strings.Instance01),
            Strings.Invoke(15588, Strings.Instance01),
            Strings.Invoke(15620, Strings.Instance01),
            Strings.Invoke(15646, Strings.Instance01),
            Strings.Invoke(15714, Strings.Instance01),
            Strings.Invoke(15754, Strings.Instance01),
            Strings.Invoke(15792, Strings.Instance01),
            Strings.Invoke(15986, Strings.Instance01),
            Strings.Invoke(16060, Strings.Instance01),
            Strings.Invoke(16084, Strings.Instance01),
            Strings.Invoke(16124, Strings.Instance01),
            Strings.Invoke(16246, Strings.Instance01),
            Strings.Invoke(16296, Strings.Instance01),
            Strings.Invoke(16338, Strings.Instance01),
            Strings.Invoke(16610, Strings.Instance01),
            Strings.Invoke(16638, Strings.Instance01),
            Strings.Invoke(16684, Strings.Instance01),
            Strings.Invoke(16714, Strings.Instance01),
            Strings.Invoke(16742, Strings.Instance01),
            Strings.Invoke(16768, Strings.Instance01),
            Strings.Invoke(16782, Strings.Instance01),
            Strings.Invoke(16814, Strings.Instance01),
            Strings.Invoke(16836, Strings.Instance01),
            Strings.Invoke(16878, Strings.Instance01),
            Strings.Invoke(16924, Strings.Instance01),
            Strings.Invoke(16954, Strings.Instance01),
            Strings.Invoke(16970, Strings.Instance01),
            Strings.Invoke(16984, Strings.Instance01),
            Strings.Invoke(17008, Strings.Instance01),
            Strings.Invoke(17024, Strings.Instance01),
            Strings.Invoke(17040, Strings.Instance01),
            Strings.Invoke(17054, Strings.Instance01),
            Strings.Invoke(17082, Strings.Instance01),
            Strings.Invoke(17138, Strings.Instance01),
            Strings.Invoke(17180, Strings.Instance01),
            Strings.Invoke(17204, Strings.Instance01),
            Strings.Invoke(17224, Strings.Instance01),
            Strings.Invoke(17232, Strings.Instance01),
            Strings.Invoke(17252, Strings.Instance01),
            Strings.Invoke(17270, Strings.Instance01),
            Strings.Invoke(17306, Strings.Instance01),
            Strings.Invoke(17362, Strings.Instance01),
            Strings.Invoke(17390, Strings.Instance01),
            Strings.Invoke(17444, Strings.Instance01),
            Strings.Invoke(17494, Strings.Instance01),
            Strings.Invoke(17520, Strings.Instance01),
            Strings.Invoke(17620, Strings.Instance01),
            Strings.Invoke(17650, Strings.Instance01),
            Strings.Invoke(17704, Strings.Instance01),
            Strings.Invoke(17744, Strings.Instance01),
            Strings.Invoke(17816, Strings.Instance01),
            Strings.Invoke(17874, Strings.Instance01),
            Strings.Invoke(17902, Strings.Instance01),
            Strings.Invoke(17948, Strings.Instance01),
            Strings.Invoke(18016, Strings.Instance01),
            Strings.Invoke(18050, Strings.Instance01),
            Strings.Invoke(18082, Strings.Instance01),
            Strings.Invoke(18124, Strings.Instance01),
            Strings.Invoke(18180, Strings.Instance01),
            Strings.Invoke(18220, Strings.Instance01),
            Strings.Invoke(18226, Strings.Instance01),
            Strings.Invoke(18248, Strings.Instance01),
            Strings.Invoke(18290, Strings.Instance01),
            Strings.Invoke(18354, Strings.Instance01),
            Strings.Invoke(18418, Strings.Instance01),
            Strings.Invoke(18448, Strings.Instance01),
            Strings.Invoke(18484, Strings.Instance01),
            Strings.Invoke(18560, Strings.Instance01),
            Strings.Invoke(18610, Strings.Instance01),
            Strings.Invoke(18662, Strings.Instance01),
            Strings.Invoke(18694, Strings.Instance01),
            Strings.Invoke(18732, Strings.Instance01)
        };

        /// <summary>
        /// Parameters are typed object and cast inside: avatar to a UnityEngine.Object and then a
        /// GameObject, apiAvatar to ApiContentModel&lt;ApiAvatar&gt;, player to VRCPlayer.
        /// </summary>
        public static void ProcessAvatar(object avatar, object apiAvatar, object player)
        {
            // Leaves before any work when ObjectValidator reports true for the avatar against null
            // with the Equality selector.
            if (ObjectValidator.Invoke((UnityEngine.Object)avatar, null, ObjectValidator.Equality))
                return;

            // A second early exit, decided by a KeyInputs check on a value built from the player
            // when one is given, so such players' avatars are neither trimmed nor logged.
            if (player != null && KeyInputs.Invoke(ComponentTarget.Invoke(PlayerOf.Invoke((VRCPlayer)player, PlayerOf.VrcPlayer), ComponentTarget.Shared), KeyInputs.Friend))
                return;

            // Falls back to a fixed string both when apiAvatar is null and when its name is null,
            // so avatarName always has a value for the log line.
            string avatarName = (apiAvatar == null ? null : ((ApiContentModel<ApiAvatar>)apiAvatar).name)
                ?? Strings.Invoke(13704, Strings.Instance01);

            // Same pattern for the player: a null player or a null DisplayNameOf result both give the
            // fixed fallback.
            string playerName = (player == null ? null : DisplayNameOf.Invoke((VRCPlayer)player, DisplayNameOf.VrcPlayer))
                ?? Strings.Invoke(13736, Strings.Instance01);

            // Each enabled pass keeps the first N components found and removes the rest; the caps
            // are 20 audio sources, 40 lights, 150 particle systems, 80 animators, 50 colliders,
            // 30 rigid bodies and 30 cloths.
            if (RemoveAudioSources)
                RemoveExcess<AudioSource>(avatar, 20);

            if (RemoveLights)
                RemoveExcess<Light>(avatar, 40);

            if (RemoveParticleSystems)
                RemoveExcess<ParticleSystem>(avatar, 150);

            if (RemoveAnimators)
                RemoveExcess<Animator>(avatar, 80);

            if (RemoveColliders)
                RemoveExcess<Collider>(avatar, 50);

            if (RemoveRigidbodies)
                RemoveExcess<Rigidbody>(avatar, 30);

            if (RemoveCloths)
                RemoveExcess<Cloth>(avatar, 30);

            if (DestroyGameObjects)
                StateHolder079.Invoke((GameObject)avatar, StateHolder079.First);

            // Runs whatever the switches say, and after all removal passes, so it sees the trimmed
            // hierarchy.
            StateHolder079.Invoke((GameObject)avatar, StateHolder079.Second);

            // Always logs at Warning level, joining avatarName and playerName with two fixed
            // strings, so every avatar that gets past the early exits produces one log entry.
            Logger.Invoke(Concat.Invoke(Strings.Invoke(13768, Strings.Instance01), avatarName, Strings.Invoke(13826, Strings.Instance01), playerName, Concat.OfFour), Obsatia.SDK.LType.Warning, Logger.Instance);
        }

        /// <summary>
        /// Visits every Transform under the avatar, the root included since GetComponentsInChildren
        /// returns the object's own component as well.
        /// </summary>
        internal static void WalkTransforms(object avatar)
        {
            Transform[] transforms = (Transform[])((GameObject)avatar).GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < transforms.Length; i++)
            {
                GameObject child = ObjectFinder.Invoke(transforms[i], ObjectFinder.Shared);

                // The first check is skipped entirely when SkipMeshFilterCheck is false, so the
                // decision then rests only on the second branch.
                bool matchesFilter = SkipMeshFilterCheck
                    && InstanceHolder08.Invoke(ValueExtractor.Invoke(child, ValueExtractor.Name), InstanceHolder08.ProtectedName);

                // Both branches make the same StateHolder079 call with Third; they differ only in
                // which check selects the child, and the second is tried only when the first did
                // not match.
                if (matchesFilter)
                {
                    StateHolder079.Invoke(child, StateHolder079.Third);
                }
                else if (EnableTransformWalk && MaterialCheck.Invoke(child, MaterialCheck.UsesProtectedMaterial))
                {
                    StateHolder079.Invoke(child, StateHolder079.Third);
                }
            }
        }

        /// <summary>
        /// Offers two ways of disabling an object, chosen per call by DeactivateOnKill rather than
        /// by the caller.
        /// </summary>
        internal static void Kill(object go)
        {
            if (DeactivateOnKill)
                StateHolder018.Invoke((UnityEngine.Object)go, StateHolder018.Third);
            else
                SerializerToggle.Invoke(go, false, SerializerToggle.Alpha);
        }

        /// <summary>
        /// Returns true on the first list entry that BoolParser matches against the target's
        /// Holder0312 name; an empty list gives false.
        /// </summary>
        internal static bool ContainsProtectedName(object target)
        {
            string name = Holder0312.Invoke(target, Holder0312.ToLower);
            foreach (string entry in ProtectedObjectNames)
            {
                if (BoolParser.Invoke(name, entry, BoolParser.Second))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as any material on any renderer, inactive ones included, has a
        /// shader-derived name matching a ProtectedMaterialNames entry, and false only after every
        /// renderer has been checked.
        /// </summary>
        internal static bool UsesProtectedMaterial(object avatar)
        {
            Renderer[] renderers = (Renderer[])((GameObject)avatar).GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer renderer = renderers[i];

                // Renderers that fail the validator check, or whose MaterialsOf value is null,
                // are skipped before the enumerator is built.
                if (ObjectValidator.Invoke(renderer, null, ObjectValidator.Equality)
                    || MaterialsOf.Invoke(renderer, MaterialsOf.Renderer) is null)
                    continue;

                // The enumerator is created per renderer, so each one is disposed in the finally
                // block before the next renderer is taken.
                IEnumerator<Material> materials = MaterialsOf.Invoke(renderer, MaterialsOf.Renderer).GetEnumerator();
                try
                {
                    while (KeyInputs.Invoke(materials, KeyInputs.Shared))
                    {
                        Material material = materials.Current;

                        // Skips materials that fail the validator or whose ShaderOf value fails
                        // it, since the name read on the next lines comes from that value.
                        if (ObjectValidator.Invoke(material, null, ObjectValidator.Equality)
                            || ObjectValidator.Invoke(ShaderOf.Invoke(material, ShaderOf.Material), null, ObjectValidator.Equality))
                            continue;

                        string shaderName = Holder0312.Invoke(ValueExtractor.Invoke(ShaderOf.Invoke(material, ShaderOf.Material), ValueExtractor.Name), Holder0312.ToLower);

                        foreach (string entry in ProtectedMaterialNames)
                        {
                            // Returning from inside the try still runs the finally block, so the
                            // enumerator is disposed on an early match too.
                            if (BoolParser.Invoke(shaderName, entry, BoolParser.Second))
                                return true;
                        }
                    }
                }
                finally
                {
                    if (materials != null)
                        DisposableHelper.Invoke(materials, DisposableHelper.Dispose);
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the first limit components in the order GetComponentsInChildren returns them,
        /// parents before children and inactive ones included, and passes the remainder to
        /// StateHolder018 with Third.
        /// </summary>
        private static void RemoveExcess<TComponent>(object avatar, int limit) where TComponent : Component
        {
            TComponent[] components = (TComponent[])((GameObject)avatar).GetComponentsInChildren<TComponent>(true);
            // At or under the cap nothing is touched; for example, exactly 40 lights with a limit
            // of 40 are all kept.
            if (components.Length <= limit)
                return;

            // Starting at index limit removes only the overflow: 25 audio sources with a limit of
            // 20 send indices 20 to 24, five components.
            for (int i = limit; i < components.Length; i++)
            {
                StateHolder018.Invoke(components[i], StateHolder018.Third);
            }
        }

        /// <summary>
        /// Walks renderers in hierarchy order while keeping running totals, so which renderers are
        /// removed depends on their order as well as their own counts.
        /// </summary>
        internal static void RemoveHeavyRenderers(object avatar)
        {
            Renderer[] renderers = (Renderer[])((GameObject)avatar).GetComponentsInChildren<Renderer>(true);
            // Sums the value TriangleCount gives for every renderer, including those already removed,
            // so a removed renderer still pushes later ones toward the 600000 cap.
            int totalPolygons = 0;
            int rendererCount = 0;

            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer renderer = renderers[i];
                // Counted before any check, so from the 401st renderer onward the count rule alone
                // decides.
                rendererCount++;

                int polygons = TriangleCount.Invoke(renderer, TriangleCount.OfAvatar);
                totalPolygons += polygons;

                // A single renderer above 200000 is removed whatever the totals are.
                if (polygons > 200000)
                {
                    StateHolder018.Invoke(renderer, StateHolder018.Third);
                }
                else if (rendererCount > 400 || totalPolygons > 600000)
                {
                    // Once a cap is crossed it stays crossed, so every later renderer is removed
                    // too. Values 150000, 150000, 150000, 150000, 100000 give totals 150000,
                    // 300000, 450000, 600000, 700000: the first four stay (600000 is not above the
                    // cap) and the fifth is removed.
                    StateHolder018.Invoke(renderer, StateHolder018.Third);
                }
            }
        }

        /// <summary>
        /// Returns zero for any renderer that is neither a usable SkinnedMeshRenderer nor a
        /// MeshRenderer with a valid MeshFilter.
        /// </summary>
        internal static int CountTriangles(object renderer)
        {
            int triangles = 0;

            // The skinned branch is tried first; a SkinnedMeshRenderer whose MeshOf value
            // fails the check falls through to the MeshRenderer test, which it does not pass.
            SkinnedMeshRenderer skinned = renderer as SkinnedMeshRenderer;
            if (skinned is not null && ObjectValidator.Invoke(MeshOf.Invoke(skinned, MeshOf.SkinnedRenderer), null, ObjectValidator.Instance))
            {
                // Integer division of the index array length by three, so 36 entries give 12
                // triangles and a stray remainder is dropped.
                triangles += TrianglesOf.Invoke(MeshOf.Invoke(skinned, MeshOf.SkinnedRenderer), TrianglesOf.Mesh).Length / 3;
            }
            else if (renderer is MeshRenderer)
            {
                // A MeshRenderer holds no mesh itself, so the MeshFilter on the same GameObject is
                // looked up, and both the filter and its MeshOf value must pass before any
                // count is added.
                MeshFilter filter = ((Component)renderer).GetComponent<MeshFilter>();
                if (ObjectValidator.Invoke(filter, null, ObjectValidator.Instance)
                    && ObjectValidator.Invoke(MeshOf.Invoke(filter, MeshOf.Filter), null, ObjectValidator.Instance))
                {
                    triangles += TrianglesOf.Invoke(MeshOf.Invoke(filter, MeshOf.Filter), TrianglesOf.Mesh).Length / 3;
                }
            }

            return triangles;
        }
    }
}
