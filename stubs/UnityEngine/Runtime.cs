// Engine stand-in: Time (60 simulated frames a second), Application, Debug, Screen, Input fed by the host, Resources, QualitySettings.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public const float FrameLength = 1f / 60f;
        static float scaledTime, fixedClock, realTime, frameDelta;
        static bool inFixed;
        internal static float levelLoadTime;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float time { get { return inFixed ? fixedClock : scaledTime; } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        public static float timeSinceLevelLoad { get { return scaledTime - levelLoadTime; } }
        /// <summary>
        /// Advances by a fixed FrameLength in each BeginFrame, so it counts simulated frames rather
        /// than reading the wall clock as Unity does; 120 frames report 2 seconds however long they
        /// really took.
        /// </summary>
        public static float realtimeSinceStartup { get { return realTime; } }

        internal static void Reset()
        {
            scaledTime = fixedClock = realTime = frameDelta = levelLoadTime = 0f;
            frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; inFixed = false;
        }
        internal static void BeginFrame()
        {
            frameCount++;
            realTime += FrameLength;
            frameDelta = FrameLength * timeScale;
            scaledTime += frameDelta;
        }
        internal static bool NextFixedStep()
        {
            if (timeScale <= 0f || fixedClock + fixedDeltaTime > scaledTime + 1e-6f) { inFixed = false; return false; }
            fixedClock += fixedDeltaTime;
            inFixed = true;
            return true;
        }
        internal static void EndFixed() { inFixed = false; if (timeScale <= 0f) fixedClock = scaledTime; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static int levelCount { get { return EngineHost.Scenes.Count; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        // The host points this at a folder of its own.
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static event Action<string> URLOpened;

        // Not spread over frames as LoadLevelAsync is: the scene loads at the end of this frame.
        public static void LoadLevel(int index) { var op = LoadLevelAsync(index); if (op != null) op.progress = 0.9f; }
        public static void LoadLevel(string name) { LoadLevel(EngineHost.SceneIndex(name)); }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            if (index < 0 || index >= levelCount + EngineHost.ExtraScenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded"); return null; }
            var op = new AsyncOperation { level = index };
            EngineHost.pendingLoad = op;
            return op;
        }
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            foreach (var go in EngineHost.Objects())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) EngineHost.Message(mb, "OnApplicationQuit", null);
            EngineHost.quit = true;
        }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); URLOpened?.Invoke(url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Warnings and errors go to the console exactly as Log does, with nothing to set them
        /// apart, unlike Unity, which records them as warnings and errors.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
        /// <summary>
        /// Both draw methods have empty bodies, unlike Unity, which shows the line in the Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { SetQualityLevel(index); }
        public static int GetQualityLevel() { return level; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    // Everything here is set by the host before a frame; Down and Up are derived from the held set.
    public static class Input
    {
        public static readonly List<Touch> Fingers = new List<Touch>();
        public static readonly HashSet<string> Held = new HashSet<string>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        static HashSet<string> before = new HashSet<string>();
        static HashSet<string> now = new HashSet<string>();
        static Touch[] frameTouches = new Touch[0];
        public static Vector3 acceleration;

        internal static void Reset() { Fingers.Clear(); Held.Clear(); Axes.Clear(); before.Clear(); now.Clear(); frameTouches = new Touch[0]; acceleration = Vector3.zero; }
        internal static void BeginFrame() { now = new HashSet<string>(Held); frameTouches = Fingers.ToArray(); }
        internal static void EndFrame() { before = now; }

        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }
        public static bool GetKey(KeyCode key) { return now.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return now.Contains(key.ToString()) && !before.Contains(key.ToString()); }
        /// <summary>
        /// A name the host never put in Held just reads as not pressed, unlike Unity, which throws
        /// an ArgumentException for a button that is not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) { return now.Contains(name); }
        public static bool GetButtonDown(string name) { return now.Contains(name) && !before.Contains(name); }
        public static bool GetButtonUp(string name) { return !now.Contains(name) && before.Contains(name); }
        /// <summary>
        /// Returns the host's stored value with no smoothing, and 0 for an unknown axis, unlike
        /// Unity, which throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string name) { return Axes.TryGetValue(name, out float v) ? v : 0f; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Reads src/Resources, copied beside the game's assembly: .txt files are TextAssets, images blank Texture2Ds.
    public static class Resources
    {
        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".psd", ".tga" };

        static Object Read(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
            if (ext == ".txt") return new TextAsset { name = name, text = File.ReadAllText(file) };
            if (Array.IndexOf(imageExtensions, ext) >= 0) return new Texture2D(4, 4) { name = name };
            return null;
        }
        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (var file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                var o = Read(file);
                if (o != null && type.IsInstanceOfType(o)) return o;
            }
            return null;
        }
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Folder, path);
            var found = new List<Object>();
            if (Directory.Exists(dir))
            {
                var files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (var file in files) { var o = Read(file); if (o != null && type.IsInstanceOfType(o)) found.Add(o); }
            }
            return found.ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts name this namespace and call nothing in it.
    public static class SceneManager { }
}

namespace UnityEngine
{
    // Editor drawing: does nothing here.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
