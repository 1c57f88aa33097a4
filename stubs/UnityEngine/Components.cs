// Stand-in for Unity's state-only components (Renderer, SpriteRenderer, Collider, Light, AudioSource,
// Animator, CanvasGroup), its asset types (Sprite, AudioClip, RuntimeAnimatorController, TextAsset,
// Material), Resources and PlayerPrefs.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class Material : Object
    {
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class AudioSource : Behaviour
    {
        AudioClip current;
        public float volume = 1f;
        public bool mute;
        public float time;
        public bool isPlaying { get; private set; }

        /// <summary>A new clip stops the old one and starts at 0.</summary>
        public AudioClip clip
        {
            get => current;
            set { current = value; isPlaying = false; time = 0; }
        }

        /// <summary>
        /// Play and Pause also print a line to the player's output, which Unity's AudioSource does
        /// not do.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            EngineHost.Print("[music] play " + EngineHost.PathOf(clip) + " at " + time.ToString("F2"));
        }

        public void Pause()
        {
            isPlaying = false;
            EngineHost.Print("[music] pause " + EngineHost.PathOf(clip) + " at " + time.ToString("F2"));
        }

        void Update()
        {
            if (isPlaying) time += Time.deltaTime;
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        /// <summary>The seconds of motion played since the object was last activated.</summary>
        public float clock { get; private set; }

        void OnEnable() => clock = 0;
        void Update() => clock += Time.deltaTime * speed;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }
    public class TextAsset : Object { }

    public static class Resources
    {
        public static Object Load(string path) => EngineHost.LoadAsset(path);
        public static Object Load(string path, System.Type type)
        {
            Object o = EngineHost.LoadAsset(path);
            return type.IsInstanceOfType(o) ? o : null;
        }
        public static T Load<T>(string path) where T : Object => EngineHost.LoadAsset(path) as T;
        /// <summary>
        /// Empty body: Unity frees unused assets and returns an AsyncOperation, while this stub
        /// does nothing and returns void.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Kept in memory; Save writes a file in the app's data folder, read back at start.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();
        /// <summary>
        /// Unity keeps Android prefs in the app's shared preferences; this stub keeps them in a
        /// JSON file under the storage folder.
        /// </summary>
        static string FilePath => Path.Combine(EngineHost.Storage, "Android", "data", EngineHost.AppId, "playerprefs.json");

        internal static void Load() =>
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0) => store.Ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => store.Floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => store.Strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => store.Ints[key] = value;
        public static void SetFloat(string key, float value) => store.Floats[key] = value;
    }
}
