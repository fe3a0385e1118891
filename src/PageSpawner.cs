/*
 * Duplicates a GameObject obtained from a source object, sometimes modifies the clone's head bone,
 * copies placement from the source's transform onto the clone's transform, and records each clone
 * in a shared static list. SpawnPage only ever appends to that list. DeactivateAll later walks the
 * list, so it acts only on clones made by earlier SpawnPage calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace App.Ui;

internal class PageSpawner
{
    /// <summary>
    /// Nothing in this class clears or prunes the list, so it grows with every SpawnPage call, and
    /// DeactivateAll revisits every clone ever spawned.
    /// </summary>
    public static List<GameObject> SpawnedObjects = new List<GameObject>();

    public static void SpawnPage(object source)
    {
        var spawned = UnityEngine.Object.Instantiate<GameObject>(
            ObjectFinder.Invoke(AvatarManagerOf.Invoke(source, AvatarManagerOf.VrcPlayer), ObjectFinder.AvatarManager));
        var animator = spawned.GetComponent<Animator>();
        // The head step below runs only when both checks on the animator pass, so a clone without
        // a usable Animator skips it.
        var hasAnimator = ObjectValidator.Invoke(animator, null, ObjectValidator.Instance) &&
                          KeyInputs.Invoke(animator, KeyInputs.Theta);

        if (hasAnimator)
        {
            var head = BoneOf.Invoke(animator, HumanBodyBones.Head, BoneOf.Animator);
            if (ObjectValidator.Invoke(head, null, ObjectValidator.Instance))
                TransformSetter.Invoke(head, UnitVectors.Invoke(UnitVectors.One), TransformSetter.Item01);
        }

        Holder0142.Invoke(spawned,
            Holder0032.Invoke(
                ValueExtractor.Invoke(
                    ApiUserOf.Invoke(PlayerOf.Invoke(source, PlayerOf.VrcPlayer), ApiUserOf.Player),
                    ValueExtractor.Item19),
                Strings.Invoke(664904, Strings.Instance01),
                Holder0032.Instance02),
            Holder0142.Instance01);

        // This call runs whether or not hasAnimator was true, and it receives the same animator
        // reference.
        SerializerToggle.Invoke(animator, false, SerializerToggle.Beta);

        // The clone's transform is fetched again for each setter call: the first setter applies a
        // value read from the source's transform, and the call at 44 applies a second one.
        TransformSetter.Invoke(TransformFactory.Invoke(spawned, TransformFactory.Primary),
            PositionQuery.Invoke(TransformFactory.Invoke(source, TransformFactory.Secondary), PositionQuery.Instance02),
            TransformSetter.Item03);

        InstanceHolder01.Invoke(TransformFactory.Invoke(spawned, TransformFactory.Primary),
            RotationOf.Invoke(TransformFactory.Invoke(source, TransformFactory.Secondary), RotationOf.Transform),
            InstanceHolder01.Secondary);

        SpawnedObjects.Add(spawned);
    }

    public static void DeactivateAll()
    {
        foreach (var gameObject in SpawnedObjects) StateHolder018.Invoke(gameObject, StateHolder018.Third);
    }
}
