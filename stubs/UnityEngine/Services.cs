// Stand-in for the Unity engine and its ad service, written from the calls in src/: time, files,
// logging, input, prefabs, sound, UI text, scene loading and rewarded ads. There is no ad network.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public static class Application
    {
        static string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AirCombat");
        public static string loadedLevelName;

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>The host sets a tap for one frame.</summary>
    public static class Input
    {
        public static bool mouseDown;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    /// <summary>Prefabs by name, registered by the host; a prefab is kept out of the scene.</summary>
    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static void Add(GameObject prefab)
        {
            prefabs[prefab.name] = prefab;
            GameObject.scene.RemoveAll(g =>
            {
                for (var t = g.transform; t != null; t = t.parent) if (t == prefab.transform) return true;
                return false;
            });
        }

        public static Object Load(string path) => prefabs.GetValueOrDefault(path);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        // There is no sound device here.
        public void Play() { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load happens at the end of the frame: the scene's objects go and the host's builder makes the new ones.</summary>
    public static class SceneManager
    {
        public static Action<string> sceneBuilder;
        internal static string pending;

        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>No ad network: an ad is ready only when UNITY_ADS (or a test) names the result it gives.</summary>
    public static class Advertisement
    {
        public static ShowResult? result =
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_ADS"), true, out ShowResult named) ? named : null;

        public static bool IsReady() => result != null;

        public static void Show(string placementId, ShowOptions options = null) =>
            options?.resultCallback?.Invoke(result ?? ShowResult.Failed);
    }
}
