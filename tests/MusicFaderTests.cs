/*
 * Tests MusicFader.LoadClip, a coroutine stepped by hand with MoveNext and 10 ms sleeps while the
 * working directory is Obsatia.Main.folderPath. With a small file in place, the routine keeps
 * yielding without touching the loading page's AudioSource until a first named object appears. It
 * then sets up the clip and source and ends once a second named object exists. With no file, it
 * ends within 200 steps and sets no clip.
 */
using System.Collections;
using System.IO;
using System.Threading;
using App.Ui;
using UnityEngine;
using Xunit;

public class MusicFaderTests
{
    private static string S(int id) => StandInGame.S(id);

    /// <summary>
    /// Returns the AudioSource of a parentless object that also carries a
    /// VRCUiPageLoadingMusicController, which the first test expects to be gone later.
    /// </summary>
    private static AudioSource LoadingPage() => StandInGame.Make(S(680394), (Transform)null, typeof(AudioSource), typeof(VRCUiPageLoadingMusicController)).GetComponent<AudioSource>();

    private static void InFolder(string folder, System.Action body)
    {
        // The previous directory is restored in finally so a failing body does not leave later
        // tests in the folder.
        string previous = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try { body(); }
        finally { Directory.SetCurrentDirectory(previous); }
    }

    [Fact]
    public void LoadClipWaitsForTheLoadingPageAndGivesItsSourceTheClip()
    {
        TestWorld.Fresh();
        InFolder(Obsatia.Main.folderPath, () =>
        {
            // GetFullPath resolves the joined name against the current directory, which InFolder
            // has just set.
            string file = Path.GetFullPath(S(680160) + Obsatia.Main.folderPath + S(680178));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            AudioSource source = LoadingPage();
            IEnumerator routine = MusicFader.LoadClip();
            // 30 steps of 10 ms each: the routine must still be running and must not have set a
            // clip while the object created below is absent.
            for (int i = 0; i < 30; i++, Thread.Sleep(10))
                Assert.True(routine.MoveNext());
            Assert.Null(source.clip);

            new GameObject(S(680216));
            for (int i = 0; i < 200 && source.clip == null; i++, Thread.Sleep(10))
                Assert.True(routine.MoveNext());
            // Runs one frame before the source's state is checked.
            TestWorld.Frames(1);

            Assert.True(source.clip.hideFlags.HasFlag(HideFlags.DontUnloadUnusedAsset));
            Assert.True(source.loop && source.playOnAwake && source.isPlaying);
            Assert.Equal(0.3f, source.volume);
            Assert.True(source.GetComponent<VRCUiPageLoadingMusicController>() == null);
            new GameObject(S(680486));
            Assert.False(routine.MoveNext());
        });
    }

    [Fact]
    public void LoadClipEndsQuietlyWhenTheFileCannotBeRead()
    {
        TestWorld.Fresh();
        InFolder(Obsatia.Main.folderPath, () =>
        {
            new GameObject(S(680216));
            AudioSource source = LoadingPage();
            IEnumerator routine = MusicFader.LoadClip();
            int steps = 0;
            // If the routine never ends, steps++ pushes steps past 199 and the assert below fails.
            while (routine.MoveNext() && steps++ < 200)
                Thread.Sleep(10);

            Assert.True(steps < 200);
            Assert.Null(source.clip);
            Assert.True(GameObject.Find(S(680292)) == null);
        });
    }
}
