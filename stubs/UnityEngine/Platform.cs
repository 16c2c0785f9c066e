// Stand-in for Unity's engine services (UnityEngine.Application, PlayerPrefs, Resources, TextAsset,
// JsonUtility, Debug, Sprite, Material, MeshRenderer, AudioSource, AudioClip;
// UnityEngine.SceneManagement) so the game's scripts build and run without Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40
    }

    /// <summary>
    /// platform, identifier and systemLanguage are set by the host.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string identifier { get; set; } = "com.example.game";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static bool IsQuitting { get; set; }

        /// <summary>
        /// Unlike Unity, where Quit ends the player, this stub only sets IsQuitting, which stops
        /// Program's input loop, and prints a line.
        /// </summary>
        public static void Quit()
        {
            IsQuitting = true;
            Debug.Log("Application.Quit");
        }

        /// <summary>
        /// Only prints the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("OpenURL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        /// <summary>
        /// Writes to standard output just like Log; Unity logs it as an error.
        /// </summary>
        public static void LogError(object message) { Console.Out.WriteLine(message); }
    }

    /// <summary>
    /// Kept in memory; with FilePath set, Load reads the file and Save writes it.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string FilePath;
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }

        public static void Save()
        {
            if (FilePath == null)
                return;
            var lines = new Dictionary<string, string>();
            foreach (var p in prefs)
                lines[p.Key] = (p.Value is int ? "i" : "f") + Convert.ToString(p.Value, CultureInfo.InvariantCulture);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(lines));
        }

        public static void Load()
        {
            if (FilePath == null || !File.Exists(FilePath))
                return;
            prefs.Clear();
            foreach (var p in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)))
            {
                string v = p.Value.Substring(1);
                prefs[p.Key] = p.Value[0] == 'i' ? int.Parse(v, CultureInfo.InvariantCulture) : (object)float.Parse(v, CultureInfo.InvariantCulture);
            }
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    /// <summary>
    /// Prefabs come from Register (they become assets: out of the scene, sent no messages);
    /// TextAssets from Resources/&lt;path&gt;.json or .txt beside the running program.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static void Register(string path, GameObject prefab)
        {
            prefabs[path] = prefab;
            foreach (var g in prefab.Tree())
            {
                g.asset = true;
                GameObject.scene.Remove(g);
            }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (prefabs.TryGetValue(path, out var prefab) && systemTypeInstance.IsInstanceOfType(prefab))
                return prefab;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                return null;
            foreach (var ext in new[] { ".json", ".txt" })
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file))
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    /// <summary>
    /// Public fields, enums as numbers, arrays.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// material is this renderer's own, made on first use; a copy made by Instantiate makes its own.
    /// </summary>
    public class Renderer : Component
    {
        Material own;
        int ownerId;

        public Material material
        {
            get
            {
                if (ownerId != id)
                {
                    own = new Material();
                    ownerId = id;
                }
                return own;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>
    /// State only: nothing is heard and time does not run. Each Play, Pause, UnPause and Stop
    /// prints a line.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float time;
        public bool loop;
        bool playing, paused;

        public bool isPlaying
        {
            get { return playing; }
        }

        /// <summary>
        /// Unlike Unity, nothing is heard and time never advances. A negative pitch, as set by
        /// SoundManager.PlayBack, is only printed.
        /// </summary>
        public void Play()
        {
            Print("Play");
            playing = true;
            paused = false;
        }

        public void Pause()
        {
            Print("Pause");
            if (playing)
            {
                playing = false;
                paused = true;
            }
        }

        public void UnPause()
        {
            Print("UnPause");
            if (paused)
            {
                playing = true;
                paused = false;
            }
        }

        public void Stop()
        {
            Print("Stop");
            playing = paused = false;
            time = 0;
        }

        /// <summary>
        /// Prints "audio: Clip Call pitch P".
        /// </summary>
        void Print(string call)
        {
            Console.Out.WriteLine("audio: " + (clip == null ? "no clip" : clip.name) + " " + call + " pitch " + pitch.ToString(CultureInfo.InvariantCulture));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty here, unlike Unity's SceneManager, which loads and unloads scenes.
    /// </summary>
    public static class SceneManager
    {
    }
}
