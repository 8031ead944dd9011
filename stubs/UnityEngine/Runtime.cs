// Stand-in for the Unity engine's runtime services: Time, Input (set by the host), PlayerPrefs (in memory),
// Application (OpenURL is recorded), Screen, Camera (screen and world share one unit), Debug, Gizmos,
// coroutine yield instructions, AsyncOperation, Android Java calls (recorded) and the script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }
    public enum TouchPhase { Began, Moved }
    public enum DeviceOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceDown = 6 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseDown, mouseUp;

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 acceleration { get; internal set; }
        public static DeviceOrientation deviceOrientation { get; internal set; } = DeviceOrientation.Portrait;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        internal static void EndFrame() { keysDown.Clear(); mouseDown = mouseUp = false; }
        internal static void Reset()
        {
            EndFrame(); mouseHeld = false; mousePosition = Vector3.zero; touches = new Touch[0];
            acceleration = Vector3.zero; deviceOrientation = DeviceOrientation.Portrait;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public enum SystemLanguage
    {
        Arabic = 1, English = 10, French = 14, German, Indonesian = 20, Italian, Japanese, Korean, Polish = 27, Portuguese,
        Russian = 30, Spanish = 34, Thai = 36, Turkish, Vietnamese = 39, ChineseSimplified
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string identifier { get; set; } = "com.example.puzzle";
        public static string version { get; set; } = "1.0";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        static string dataPath;
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) { dataPath = Path.Combine(Path.GetTempPath(), "game-data-" + Environment.ProcessId); Directory.CreateDirectory(dataPath); }
                return dataPath;
            }
        }
        public static void OpenURL(string url) => EngineHost.OpenedUrls.Add(url);
        public static bool CanStreamedLevelBeLoaded(string levelName) => EngineHost.HasScene(levelName);
    }

    public static class SystemInfo
    {
        public static string operatingSystem => "Android OS";
        public static string deviceModel => "Stand-in device";
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.enabled);
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x, p.y, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x, p.y, p.z);
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
    }

    /// <summary>The device's log, which no one reads here.</summary>
    public static class Debug
    {
        public static void Log(object message) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    // ---------------- coroutines ----------------

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal System.Collections.IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool stopped, done;
        internal object current;
        internal float waitStart;
        internal int lastStepFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }


    public class AsyncOperation : YieldInstruction
    {
        bool finished;
        public virtual bool isDone => finished;
        internal void Finish() => finished = true;
    }

    // ---------------- Android ----------------

    /// <summary>Java calls made on the device; here each call is recorded and answers a plain value.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        static string Args(object[] args) => string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture)));
        public void Call(string methodName, params object[] args) => EngineHost.AndroidCalls.Add($"{methodName}({Args(args)})");
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default; }
        public void Dispose() { }
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName, new object[0]);
            return default;
        }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // ---------------- attributes ----------------

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>The namespace a script names; nothing in it is called.</summary>
    public sealed class FormerlySerializedAsAttribute : Attribute { }
}

namespace UnityEngine.Scripting
{
    /// <summary>The namespace a script names; nothing in it is called.</summary>
    public sealed class PreserveAttribute : Attribute { }
}

namespace UnityEngine.Assertions
{
    /// <summary>The namespace a script names; nothing in it is called.</summary>
    public static class Assert { }
}
