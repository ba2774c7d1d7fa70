// Host-facing API of the engine stand-in (not a Unity type): what the Unity player does on the
// phone — scene builders, the frame loop, input, settings — for the host program and the tests.
//   PrefsFolder:     env UNITY_PREFS_DIR, else <program folder>/prefs (also persistentDataPath)
//   ResourcesFolder: <program folder>/Resources
//   LogFile:         env UNITY_LOG_FILE, else the log goes to standard error (OnLog sees every line)
//   UNITY_MUSIC_CONTROL: the activity's answer to getmusiccontrol ("1" when unset)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime { get; set; } = 1f / 30f;
        // Scene builders by level name: they create the level's objects; Awake/OnEnable follow once the builder is done.
        public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();

        static string prefs = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR") is string p && p != "" ? p : Path.Combine(AppContext.BaseDirectory, "prefs");
        public static string PrefsFolder { get => prefs; set { prefs = value; PlayerPrefs.Reload(); } }
        public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string LogFile { get; set; } = Environment.GetEnvironmentVariable("UNITY_LOG_FILE");
        public static event Action<string> OnLog;
        internal static void RaiseLog(string line) => OnLog?.Invoke(line);

        // Re-reads the prefs file, as a new launch of the game would.
        public static void ReloadPrefs() => PlayerPrefs.Reload();

        // Loads a level now: destroys what is not DontDestroyOnLoad, runs the builder, then Awake/OnEnable.
        public static void LoadLevel(string name) => Loop.LoadLevel(name);
        public static void Frame() => Loop.Frame();
        // Runs frames until `seconds` of unscaled frame time passed (ends even with timeScale 0).
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }
        // Destroys everything (also DontDestroyOnLoad objects and prefabs), resets time, input, queues
        // and the quit state, and re-reads the prefs file. Settings and Scenes stay.
        public static void Reset()
        {
            Loop.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            Application.quitRequested = false;
            HasQuit = false;
        }

        // A prefab: an object outside the scene (no messages, not found, kept across levels) whose
        // copies made by Instantiate are live. Add its components and children after this call.
        public static GameObject NewPrefab(string name) => new GameObject(name) { prefab = true };

        public static void SetTouches(params Touch[] touches) => Input.touchList = touches.ToArray();
        public static void SetAcceleration(Vector3 acceleration) => Input.acceleration = acceleration;
        // A tap: GetKeyDown during the next frame.
        public static void PressKey(KeyCode key) => Input.down.Add(key);

        public static bool HasQuit { get; private set; }
        // Sends OnApplicationQuit to every behaviour (also called at the end of the frame in which the game called Application.Quit).
        public static void Quit()
        {
            if (HasQuit) return;
            HasQuit = true;
            foreach (var mb in Loop.behaviours.ToArray()) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Loop.Message(mb, "OnApplicationQuit");
        }
    }
}
