// Stand-in for Unity's device side on Android: Application (scenes, storage, screenshots, addresses),
// Handheld's activity indicator, the Java bridge calls src/ makes, and touch and wheel input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// A fixed value: Unity reports the platform the app actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate;
        public static string loadedLevelName { get; internal set; }
        public static string persistentDataPath => Path.Combine(EngineHost.Storage, "Android", "data", EngineHost.AppId, "files");

        public static void LoadLevel(string name) => EngineHost.pendingScenes.Enqueue(name);
        public static AsyncOperation LoadLevelAsync(string name) => EngineHost.LoadAsync(name);
        /// <summary>
        /// Prints the address instead of opening it, as Unity does.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.Print("[url] " + url);

        /// <summary>Writes a blank PNG at persistentDataPath/filename when that folder exists.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.GetFullPath(Path.Combine(persistentDataPath, filename));
            if (!Directory.Exists(Path.GetDirectoryName(path))) return;
            // Writes fixed bytes rather than an image of the screen, as Unity would.
            File.WriteAllBytes(path, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
            EngineHost.Print("[screenshot] " + path);
        }
    }

    public enum AndroidActivityIndicatorStyle { Small }

    public static class Handheld
    {
        /// <summary>
        /// Empty body: the style is ignored, whereas Unity applies it to the indicator shown by
        /// StartActivityIndicator.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() => EngineHost.Print("[indicator] on");
        public static void StopActivityIndicator() => EngineHost.Print("[indicator] off");
    }

    /// <summary>Answers only the Java calls that src/ makes.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string value;
        internal AndroidJavaObject(string value) { this.value = value; }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "toString") return (T)(object)value;
            if (methodName == "getApplicationContext") return (T)(object)new AndroidJavaObject("context");
            throw new InvalidOperationException("no Java method " + methodName);
        }

        /// <summary>
        /// Empty body, whereas Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) : base(className) { this.className = className; }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == "android.os.Environment" && methodName == "getExternalStorageDirectory")
                return (T)(object)new AndroidJavaObject(EngineHost.Storage);
            throw new InvalidOperationException("no Java method " + className + "." + methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (className != "android.media.MediaScannerConnection" || methodName != "scanFile")
                throw new InvalidOperationException("no Java method " + className + "." + methodName);
            foreach (string path in (string[])args[1]) EngineHost.Print("[scan] " + path);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("activity");
            throw new InvalidOperationException("no Java field " + className + "." + fieldName);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>The player sets where fingers are; each frame turns that into touches with phases.</summary>
    public static class Input
    {
        static List<Vector2> wanted = new List<Vector2>();
        static List<Touch> touches = new List<Touch>();
        static float wheel, wheelNow;

        internal static void Reset() { wanted = new List<Vector2>(); touches = new List<Touch>(); wheel = wheelNow = 0; }

        /// <summary>Fingers down, or moved, at these points; an empty list lifts them all.</summary>
        public static void SetFingers(IEnumerable<Vector2> points) => wanted = points.ToList();
        public static void SetScroll(float amount) => wheel = amount;

        internal static void BeginFrame()
        {
            var next = new List<Touch>();
            for (int i = 0; i < Math.Max(wanted.Count, touches.Count); i++)
            {
                bool was = i < touches.Count && touches[i].phase != TouchPhase.Ended;
                if (i < wanted.Count)
                {
                    Vector2 delta = was ? wanted[i] - touches[i].position : Vector2.zero;
                    TouchPhase phase = !was ? TouchPhase.Began : delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                    next.Add(new Touch { position = wanted[i], deltaPosition = delta, phase = phase });
                }
                else if (was)
                    next.Add(new Touch { position = touches[i].position, phase = TouchPhase.Ended });
            }
            touches = next;
            wheelNow = wheel;
            wheel = 0;
        }

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && touches.Count > 0 && touches[0].phase == TouchPhase.Began;
        /// <summary>
        /// Only the scroll wheel axis is fed here; every other axis name reads 0, whatever the
        /// touches.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheelNow : 0f;
    }
}
