// Stand-in of the Unity engine (UnityEngine): Time, Input, Screen, Application, Resources, Debug, Gizmos,
// and Host, the host-side members with which the example and the tests play the engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape, LeftControl }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Time
    {
        internal static float frameDelta;
        internal static bool inFixed;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        internal static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
        internal static readonly Dictionary<int, Vector2> lastFingers = new Dictionary<int, Vector2>();
        internal static bool mouseHeld, mouseWasHeld;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Touch GetTouch(int i) => current[i];
        /// <summary>
        /// Only button 0 is ever reported, held or not as Host.Mouse set it; Unity also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int b) => b == 0 && mouseHeld && !mouseWasHeld;
        public static bool GetMouseButtonUp(int b) => b == 0 && !mouseHeld && mouseWasHeld;
        public static bool GetKey(KeyCode k) => keys.Contains(k);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

        /// <summary>The touches of the coming frame, each finger's phase from how it was last frame.</summary>
        internal static void BeginFrame()
        {
            var list = new List<Touch>();
            foreach (var f in fingers)
            {
                bool had = lastFingers.TryGetValue(f.Key, out Vector2 last);
                list.Add(new Touch
                {
                    fingerId = f.Key, position = f.Value,
                    phase = !had ? TouchPhase.Began : f.Value == last ? TouchPhase.Stationary : TouchPhase.Moved
                });
            }
            foreach (var f in lastFingers)
                if (!fingers.ContainsKey(f.Key))
                    list.Add(new Touch { fingerId = f.Key, position = f.Value, phase = TouchPhase.Ended });
            current = list.ToArray();
        }

        internal static void EndFrame()
        {
            lastFingers.Clear();
            foreach (var f in fingers) lastFingers[f.Key] = f.Value;
            mouseWasHeld = mouseHeld;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1024 by 768 unless Host.SetScreen changes it, where Unity reports
        /// the real window size.
        /// </summary>
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }

    public static class Application
    {
        internal static string pendingLevel;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// This path can be set here and lies under the system temp folder, while in Unity this
        /// property is read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin-data");
        public static void LoadLevel(int index) =>
            pendingLevel = index >= 0 && index < Host.Scenes.Count ? Host.Scenes[index] : "#" + index;
        /// <summary>
        /// A name missing from Host.Scenes still loads here, ending with loadedLevel -1, whereas
        /// Unity logs an error and loads nothing.
        /// </summary>
        public static void LoadLevel(string name) => pendingLevel = name;
        /// <summary>
        /// Quit only sets Host.QuitRequested and the program runs on, while Unity's player quits.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Resources
    {
        /// <summary>Reads the files of Resources/path beside the program; WAV files come back as AudioClips.</summary>
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // Only AudioClip loads, and only from .wav files on disk; any other type gives an
            // empty array, while Unity loads every asset of the asked type from the build.
            if (!Directory.Exists(dir) || type != typeof(AudioClip)) return new Object[0];
            return Directory.GetFiles(dir, "*.wav").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (Object)AudioClip.FromWav(f)).ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message)
        {
            // Unlike Unity, each error message is also kept in Host.Errors until the next
            // NewScene.
            Host.Errors.Add(message?.ToString());
            Console.WriteLine("Error: " + message);
        }
        public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        /// <summary>
        /// Nothing is drawn here, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// The body is empty and nothing is drawn, where Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    /// <summary>
    /// The host's side of the stand-in: what a scene load, the player's hands and the engine's clock
    /// would do. The example and the tests create the objects, set their fields, give input and step frames.
    /// </summary>
    public static class Host
    {
        public static float FrameTime = 0.02f;
        public static List<string> Scenes = new List<string>();
        public static List<string> Errors = new List<string>();
        public static bool QuitRequested;
        /// <summary>Raised by NewScene, for replacements that keep registries of their own.</summary>
        public static event Action SceneCleared;
        static float fixedAccumulator;

        /// <summary>A fresh, empty world: every object, time, input, loaded level and error gone.</summary>
        public static void NewScene()
        {
            foreach (GameObject go in Scene.objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            Scene.objects.Clear(); Scene.destroyQueue.Clear(); Scene.coroutines.Clear();
            Physics.Reset();
            Time.timeScale = 1; Time.time = Time.realtimeSinceStartup = 0;
            fixedAccumulator = 0;
            Input.fingers.Clear(); Input.lastFingers.Clear(); Input.current = new Touch[0];
            Input.mouseHeld = Input.mouseWasHeld = false; Input.mousePosition = Vector3.zero;
            Input.keys.Clear(); Input.axes.Clear();
            Application.pendingLevel = null; Application.loadedLevel = 0; Application.loadedLevelName = "";
            Application.platform = RuntimePlatform.LinuxPlayer;
            Screen.width = 1024; Screen.height = 768;
            GUI.color = Color.white; GUIUtility.hotControl = 0;
            QuitRequested = false; Errors.Clear();
            SceneCleared?.Invoke();
        }

        /// <summary>Which scene is loaded now (index in Scenes, and its name), as a scene load sets them.</summary>
        public static void SetLevel(int index, string name = null)
        {
            Application.loadedLevel = index;
            Application.loadedLevelName = name ?? (index >= 0 && index < Scenes.Count ? Scenes[index] : "");
        }

        /// <summary>An object as a scene holds it: tag, parent and active state.</summary>
        public static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name) { tag = tag };
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        /// <summary>Adds a script the way a scene load wakes it: the inspector's fields set first, then Awake.</summary>
        public static T Add<T>(GameObject go, Action<T> inspector = null) where T : Component
        {
            bool active = go.activeSelf;
            go.SetActive(false);
            T c = go.AddComponent<T>();
            inspector?.Invoke(c);
            go.SetActive(active);
            return c;
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetPlatform(RuntimePlatform p) => Application.platform = p;
        public static void Touch(int fingerId, Vector2 position) => Input.fingers[fingerId] = position;
        public static void Release(int fingerId) => Input.fingers.Remove(fingerId);
        public static void Mouse(Vector2 position, bool leftHeld) { Input.mousePosition = position; Input.mouseHeld = leftHeld; }
        public static void Key(KeyCode key, bool held) { if (held) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void Axis(string name, float value) => Input.axes[name] = value;

        /// <summary>Steps frames: fixed steps of scaled time with physics, then Update, coroutines, LateUpdate, OnGUI.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Steps frames until that many seconds of unscaled time have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            Step(Math.Max(frames, 1));
        }

        static void Frame()
        {
            Input.BeginFrame();
            Time.realtimeSinceStartup += FrameTime;
            Scene.RunStarts();
            fixedAccumulator += FrameTime * Time.timeScale;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Scene.Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.inFixed = false;
            }
            Time.frameDelta = FrameTime * Time.timeScale;
            Time.time += Time.frameDelta;
            Scene.Broadcast("Update");
            Scene.TickCoroutines();
            Scene.Broadcast("LateUpdate");
            GUI.BeginFrame();
            Scene.Broadcast("OnGUI");
            Scene.ProcessDestroys(false);
            Input.EndFrame();
            if (Application.pendingLevel != null) LoadPending();
        }

        static void LoadPending()
        {
            string level = Application.pendingLevel;
            Application.pendingLevel = null;
            foreach (GameObject go in Scene.objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) Scene.DestroyNow(go);
            Scene.ProcessDestroys(true);
            int index = level.StartsWith("#") ? int.Parse(level.Substring(1)) : Scenes.IndexOf(level);
            Application.loadedLevel = index;
            Application.loadedLevelName = level.StartsWith("#") ? "" : level;
        }
    }
}
