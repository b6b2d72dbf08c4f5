// Stand-in for the engine's services (UnityEngine): saved values, resources, input, application,
// screen, log, the social platform front, and the attributes and enums the scripts name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
    public enum RuntimePlatform { LinuxEditor, LinuxPlayer, Android, IPhonePlayer }
    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum KeyCode { None = 0, Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public class HideInInspector : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Touch { public TouchPhase phase; }

    /// <summary>Fed by the host for one frame at a time: a key press, a tap (Fire1 up).</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool fire1Up;
        /// <summary>
        /// This is always 0 here, as if no touch ever occurs, whereas Unity reports the touches on
        /// the device.
        /// </summary>
        public static int touchCount => 0;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Only Fire1 can answer true, and any other name gives false here. Unity throws for a
        /// button that is not set up in its input settings.
        /// </summary>
        public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && fire1Up;
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Ended };
    }

    /// <summary>Saved values, kept in a file under Host.DataPath so that they outlast the program's run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Host.DataPath, "playerprefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var parts in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                        values[parts[0]] = parts[1] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)int.Parse(parts[2]);
                return values;
            }
        }

        /// <summary>
        /// Every set rewrites the whole file at once, whereas Unity keeps changes in memory and
        /// writes them on Save or when the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Host.DataPath);
            File.WriteAllLines(FilePath, values.Select(kv =>
                kv.Key + "\t" + (kv.Value is float ? "f" : "i") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        /// <summary>Every saved value with its key, for a host to show.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => Values.OrderBy(kv => kv.Key);

        public static void DeleteAll()
        {
            Values.Clear();
            if (File.Exists(FilePath)) File.Delete(FilePath);
        }
    }

    /// <summary>The project's own assets under Resources beside the build output: images load as sprites, sounds as clips.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                var kind = Path.GetExtension(file ?? "").ToLowerInvariant();
                asset = kind == ".png" || kind == ".jpg" ? new Sprite()
                    : kind == ".wav" || kind == ".ogg" || kind == ".mp3" ? new AudioClip()
                    : file != null ? new TextAsset() : null;
                if (asset != null) asset.name = Path.GetFileName(path);
                loaded[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Application
    {
        static readonly byte[] blankImage = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        public static bool isEditor => true;
        public static RuntimePlatform platform => RuntimePlatform.LinuxEditor;
        public static string dataPath => Host.DataPath;
        public static string persistentDataPath => Host.DataPath;
        public static void LoadLevel(string name) => Host.pendingScene = name;
        public static void Quit() => Host.QuitRequested = true;

        /// <summary>There is no renderer: a blank image is written at the path.</summary>
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, blankImage);
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }

    /// <summary>The engine's social front: every call goes to the active platform.</summary>
    public static class Social
    {
        /// <summary>
        /// This is null until a host sets it, so any Social call before then throws here, unlike
        /// Unity, which supplies a default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
            Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}
