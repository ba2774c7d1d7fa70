// Stand-in for the engine's static services: Time, Debug, Screen, Application, Input, PlayerPrefs,
// Resources, RenderSettings, LayerMask, and the attributes and enums the scripts name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Equal to deltaTime in this stub; Unity gives a value smoothed over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }  // unscaled game clock (deterministic)
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        internal static void Advance(float frame)
        {
            frameCount++;
            realtimeSinceStartup += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { deltaTime = time = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
    }

    public static class Debug
    {
        static TextWriter file;
        static string fileName;
        internal static void Write(string line)
        {
            var path = EngineHost.LogFile;
            if (string.IsNullOrEmpty(path)) Console.Error.WriteLine(line);
            else
            {
                if (file == null || fileName != path) { file?.Dispose(); file = new StreamWriter(path, true) { AutoFlush = true }; fileName = path; }
                file.WriteLine(line);
            }
            EngineHost.RaiseLog(line);
        }
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception e) => Write("Exception: " + e);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480 screen in this stub; Unity reports the device's actual resolution.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, Android = 11 }

    public static class Application
    {
        internal static bool quitRequested;
        /// <summary>
        /// Always Android in this stub, whatever the host runs on; Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static string persistentDataPath => EngineHost.PrefsFolder;
        public static string loadedLevelName => Loop.loadedLevel;
        public static void LoadLevel(string name) => Loop.pendingLevel = name;
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Loop.pendingLevel = name;
            return Loop.pendingOp = new AsyncOperation();
        }
        // The host ends the program: at the end of this frame every behaviour gets OnApplicationQuit.
        public static void Quit() => quitRequested = true;
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(persistentDataPath);
            // Writes the blank 1x1 image at once in this stub; Unity saves the rendered frame once
            // the frame has ended.
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.BlankPng);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    // All input is set by the host through EngineHost; one-frame states end with the frame.
    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        // The phone has no mouse, keyboard axes or joystick: the host gives touches and tilt only.
        public static Vector3 mousePosition => Vector3.zero;
        public static Vector3 acceleration { get; internal set; }
        public static float GetAxis(string axisName) => 0f;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// GetMouseButtonDown and GetMouseButtonUp are always false and mousePosition is zero in
        /// this stub. Unity on a touch device by default simulates mouse button 0 from the first
        /// touch (Input.simulateMouseWithTouches).
        /// </summary>
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;

        // As on a device: a touch that began becomes stationary, an ended one goes away.
        internal static void EndFrame()
        {
            down.Clear();
            touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; return t; }).ToArray();
        }
        internal static void Reset()
        {
            touchList = new Touch[0]; down.Clear(); acceleration = Vector3.zero;
        }
    }

    // Kept in one file, <PrefsFolder>/playerprefs.json, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> data;
        static string File_ => Path.Combine(EngineHost.PrefsFolder, "playerprefs.json");
        static Dictionary<string, string[]> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, string[]>();
                    try { if (File.Exists(File_)) data = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(File_)) ?? data; }
                    catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + File_ + ": " + e.Message); }
                }
                return data;
            }
        }
        internal static void Reload() => data = null;
        static void Set(string key, string type, string value) { Data[key] = new[] { type, value }; Save(); }
        static string Get(string key, string type) => Data.TryGetValue(key, out var v) && v.Length == 2 && v[0] == type ? v[1] : null;
        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "string", value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, "int") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.PrefsFolder);
            File.WriteAllText(File_, JsonSerializer.Serialize(Data));
        }
    }

    // Loads <ResourcesFolder>/<path>.<ext>: images give a blank Texture2D, other files a TextAsset.
    public static class Resources
    {
        static readonly string[] images = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            var dir = Path.GetDirectoryName(Path.Combine(EngineHost.ResourcesFolder, path));
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Concat(Directory.GetFiles(dir, Path.GetFileName(path)))
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path) || Path.GetFileName(f) == Path.GetFileName(path));
            if (file == null) return null;
            Object r;
            if (images.Contains(Path.GetExtension(file).ToLowerInvariant()) || typeof(Texture).IsAssignableFrom(systemTypeInstance))
                r = Texture2D.FromFile(file);
            else r = new TextAsset(File.ReadAllBytes(file));
            r.name = Path.GetFileName(path);
            return systemTypeInstance.IsInstanceOfType(r) ? r : null;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        internal TextAsset(byte[] bytes) { this.bytes = bytes; }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static float fogDensity { get; set; } = 0.01f;
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        // Names the project would define get the next free user layer (8 and up).
        public static int NameToLayer(string layerName)
        {
            int i = layers.IndexOf(layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            // Unity gives -1 for a name the project does not define. This stub adds any new name,
            // so the first unknown name gets 8 (Count goes from 8 to 9) and the next gets 9.
            layers.Add(layerName);
            return layers.Count - 1;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { internal readonly Type type; public RequireComponent(Type requiredComponent) { type = requiredComponent; } }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
