/*
 * Coroutine that requests an audio file from a path built around the plugin's folder, waits for
 * the request, and builds an AudioClip that survives unused-asset unloads. It then polls for scene
 * objects each frame before handing the clip to an existing AudioSource. Every wait is a
 * yield-null loop, so the code needs a coroutine runner that advances it once per frame. LoadClip
 * hands the clip to ApplyClip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace App.Ui;

internal class MusicFader
{
    internal static void ApplyClip(object source, object clip)
    {
        DisposableHelper.Invoke(source, DisposableHelper.StopAudio);
        SetClip.Invoke(source, (AudioClip)clip, SetClip.AudioSource);
        Holder095.Invoke(source, true, Holder095.Kappa);
        Holder095.Invoke(source, true, Holder095.Lambda);
        PlayerStateSetter.Invoke(source, 0.3f, PlayerStateSetter.Item12);
        DisposableHelper.Invoke(source, DisposableHelper.PlayAudio);
    }

    public static IEnumerator LoadClip()
    {
        using UnityWebRequest www = WebRequests.Invoke(
            Concat.Invoke(
                Strings.Invoke(680160, Strings.Instance01),
                Obsatia.Main.folderPath,
                Strings.Invoke(680178, Strings.Instance01),
                Concat.OfThree),
            WebRequests.Get);

        // The loop below checks the request's completion once per frame rather than yielding the
        // request itself.
        WebRequests.Invoke(www, WebRequests.Send);

        while (!FlagOf.Invoke(www, FlagOf.RequestDone))
            yield return null;

        // Any result other than Success ends the coroutine silently, before an AudioSource is
        // created or a clip is assigned.
        if (www.result != UnityWebRequest.Result.Success)
            yield break;

        AudioClip myClip = AudioClips.Invoke(
            WebRequests.Invoke(www, WebRequests.Handler),
            Holder0312.Invoke(www, Holder0312.Instance08),
            false, false, AudioType.UNKNOWN, AudioClips.FromDownload);
        // The bitwise OR keeps whatever flags the clip already had and adds DontUnloadUnusedAsset,
        // so an unused-asset unload won't free the clip while nothing in a scene references it.
        StateHolder104.Invoke(myClip,
            HideFlagsOf.Invoke(myClip, HideFlagsOf.Object) | HideFlags.DontUnloadUnusedAsset,
            StateHolder104.Current);

        // Waits for as long as the validator call on the looked-up object returns true,
        // re-checking every frame.
        while (ObjectValidator.Invoke(
                   VectorFactory.Invoke(Strings.Invoke(680216, Strings.Instance01), VectorFactory.Instance01),
                   null, ObjectValidator.Alternate))
            yield return null;

        AudioSource audioSource =
            new GameObject(Strings.Invoke(680292, Strings.Instance01)).AddComponent<AudioSource>();
        StateHolder018.Invoke(((Component)audioSource).GetComponent<VRCUiPageLoadingMusicController>(),
            StateHolder018.Third);
        DisposableHelper.Invoke(audioSource, DisposableHelper.StopAudio);

        while (!KeyInputs.Invoke(
                   ObjectFinder.Invoke(
                       VectorFactory.Invoke(Strings.Invoke(680394, Strings.Instance01), VectorFactory.Instance01),
                       ObjectFinder.Iota),
                   KeyInputs.Beta))
            yield return null;

        AudioSource loadingSource = VectorFactory
            .Invoke(Strings.Invoke(680394, Strings.Instance01), VectorFactory.Instance01)
            .GetComponent<AudioSource>();
        StateHolder018.Invoke(((Component)loadingSource).GetComponent<VRCUiPageLoadingMusicController>(),
            StateHolder018.Third);
        ClipSwap.Invoke(loadingSource, myClip, ClipSwap.Apply);

        // Nothing follows this final wait, so the coroutine just ends once the check turns false.
        while (ObjectValidator.Invoke(
                   VectorFactory.Invoke(Strings.Invoke(680486, Strings.Instance01), VectorFactory.Instance01),
                   null, ObjectValidator.Alternate))
            yield return null;
    }
}
