// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): time, random numbers,
// the log, input, the application, the screen, resources and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A fixed 0.02 s frame.</summary>
    public static class Time
    {
        public const float step = 0.02f;
        internal static float levelLoad;
        public static int frameCount { get; internal set; }
        public static float time => frameCount * step;
        public static float deltaTime => step;
        public static float fixedDeltaTime => step;
        public static float smoothDeltaTime => step;
        /// <summary>
        /// Game time stands in here, so it advances only with frames, while Unity returns real
        /// elapsed seconds.
        /// </summary>
        public static float realtimeSinceStartup => time;
        public static float timeSinceLevelLoad => time - levelLoad;
    }

    public static class Random
    {
        static System.Random rng = new System.Random(1);
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static float value => (float)rng.NextDouble();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
        /// <summary>
        /// Independent Euler angles give a rotation that is not uniformly spread, unlike Unity's
        /// Random.rotation.
        /// </summary>
        public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = Range(0f, 2 * Mathf.PI), r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
    }

    /// <summary>Answers what the start set: keys down for one frame, axes until changed.</summary>
    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static void SetKeyDown(string key) => down.Add(key);
        public static void SetAxis(string name, float value) => axes[name] = value;
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { down.Clear(); axes.Clear(); }
        public static bool GetKeyDown(string key) => down.Contains(key);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>The user's data folder, or the folder the GAMES_DATA setting names.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("GAMES_DATA") ??
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "games");
        /// <summary>
        /// Only logs the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Add(string path, Object asset) => assets[path] = asset;
        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Unity loads the scene at the end of this frame.</summary>
        public static void LoadScene(string name) => Engine.LoadLater(name);
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// The old name is ignored here; Unity uses it to load values saved under that name.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
