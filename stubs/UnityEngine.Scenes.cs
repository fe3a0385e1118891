// Stand-in for UnityEngine.SceneManagement and UnityEngine.Networking: scenes that own their root
// objects (loading a scene alone unloads the objects of the others, except those kept with
// DontDestroyOnLoad), and web requests that download a file or an address in the background.
using System;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal static readonly Scene DontDestroyOnLoad = new("DontDestroyOnLoad", -1, -1);
        private readonly int handle;

        internal Scene(string name, int buildIndex, int handle) { this.name = name; this.buildIndex = buildIndex; this.handle = handle; }

        public string name { get; }

        public int buildIndex { get; }

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;

        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;

        public override bool Equals(object o) => o is Scene s && s == this;

        public override int GetHashCode() => handle;
    }

    /// <summary>LoadScene and UnloadSceneAsync each have a second overload, as in the engine.</summary>
    public static class SceneManager
    {
        private static int handles;
        internal static Scene active = new(SceneUtility.InBuild[0], 0, ++handles);

        public static Scene GetActiveScene() => active;

        /// <summary>Makes the scene of that name the active one; alone, it first unloads every other scene's objects.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var scene = new Scene(sceneName, SceneUtility.GetBuildIndexByScenePath(sceneName), ++handles);
            if (mode == LoadSceneMode.Single)
                foreach (GameObject root in GameObject.all.Where(g => g.transform.parent is null && g.scene != Scene.DontDestroyOnLoad).ToList())
                    root.DestroyNow();
            active = scene;
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(SceneUtility.InBuild[sceneBuildIndex], mode);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent is null && g.scene == scene).ToList())
                root.DestroyNow();
            return new AsyncOperation { isDone = true };
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(active.name == sceneName ? active : default);
    }

    public static class SceneUtility
    {
        /// <summary>The scenes built into the stand-in game, by build index.</summary>
        internal static readonly string[] InBuild = { "Init" };

        public static int GetBuildIndexByScenePath(string scenePath) => Array.IndexOf(InBuild, scenePath);
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public enum AudioType { UNKNOWN = 0, OGGVORBIS = 14, WAV = 20, MPEG = 13 }

    public static class WebRequestWWW
    {
        public static AudioClip InternalCreateAudioClipUsingDH(Networking.DownloadHandler dh, string url, bool stream, bool compressed, AudioType audioType)
            => new AudioClip { name = System.IO.Path.GetFileNameWithoutExtension(url), data = dh.data };
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    /// <summary>Fetches the address (a URL, or a path relative to the working folder) on a background task.</summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private Task<byte[]> task;

        public string url { get; private set; }

        private readonly DownloadHandler handler = new();

        public DownloadHandler downloadHandler
        {
            get
            {
                if (result == Result.Success)
                    handler.data = task.Result;
                return handler;
            }
        }

        public static UnityWebRequest Get(string uri) => new() { url = uri };

        /// <summary>Lets go of the download.</summary>
        public void Dispose() => task = null;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            task = Task.Run(() => new WebClient().DownloadData(url));
            return new UnityWebRequestAsyncOperation();
        }

        public bool isDone => task != null && task.IsCompleted;

        public Result result => !isDone ? Result.InProgress : task.IsCompletedSuccessfully ? Result.Success : Result.ConnectionError;
    }
}
