// Stand-in for the Unity engine: time, log, application, settings, scenes, yield instructions and blank assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class Time
    {
        public static float time, deltaTime, timeScale = 1f;
        public static int frameCount;
        public static float fixedTime => time;
        /// <summary>
        /// unscaledTime, unscaledDeltaTime, realtimeSinceStartup, fixedTime and timeSinceLevelLoad
        /// only mirror time and deltaTime in this stub. In Unity, the unscaled values and
        /// realtimeSinceStartup ignore timeScale, and timeSinceLevelLoad starts again with each
        /// scene.
        /// </summary>
        public static float unscaledTime => time;
        public static float unscaledDeltaTime => deltaTime;
        public static float realtimeSinceStartup => time;
        public static float timeSinceLevelLoad => time;
    }

    public static partial class Debug
    {
        /// <summary>Every line logged, in order (the game's log).</summary>
        public static readonly List<string> lines = new List<string>();
        public static bool echo = true;
        static void Write(string kind, object message)
        {
            string line = kind + message;
            lines.Add(line);
            if (echo) Console.WriteLine(line);
        }
        public static void Log(object message) => Write("log: ", message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write("warning: ", message);
        public static void LogError(object message) => Write("error: ", message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Write("exception: ", e);
        /// <summary>
        /// Break and DrawLine do nothing here, while Unity pauses the editor and draws a line in
        /// the Scene view.
        /// </summary>
        public static void Break() { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }

    public static partial class Application
    {
        /// <summary>The build's version; a setting of the stand-in.</summary>
        public static string version = Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0";
        public static string productName = "Casino";
        public static int targetFrameRate = -1;
        public static bool runInBackground, isEditor;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath = System.IO.Path.GetTempPath();
        public static bool isPlaying => true;
        /// <summary>
        /// OpenURL only records and prints the address here, while Unity hands it to the system to
        /// open.
        /// </summary>
        public static readonly List<string> openedUrls = new List<string>();
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Console.WriteLine("open url: " + url);
        }
        public static void Quit()
        {
            Console.WriteLine("application quit");
            Player.Quit();
        }
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
    }

    public static partial class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Prefs live only in this dictionary. Save writes nothing, and every value is lost when
        /// the process ends, while Unity keeps them on disk.
        /// </summary>
        public static void Save() { }
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static string GetString(string key, string fallback = "") => values.TryGetValue(key, out object v) ? Convert.ToString(v) : fallback;
        public static int GetInt(string key, int fallback = 0) => values.TryGetValue(key, out object v) && v is int i ? i : fallback;
        public static float GetFloat(string key, float fallback = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : fallback;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
        public int priority;
    }

    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute(int min = 3, int max = 3) { } }
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class RequireComponent : Attribute { public readonly Type type; public RequireComponent(Type type) { this.type = type; } }
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }

    /// <summary>Blank art: assets hold a name and record nothing else.</summary>
    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
    public partial class Texture : Object { public int width, height; }
    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Any non-null data counts as a loaded image here. Nothing is decoded, and width and
        /// height stay as they were built, while Unity decodes PNG or JPG data, resizes the texture
        /// and returns false for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null;
    }
    public partial class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name };
    }
    public partial class Material : Object { public Color color = Color.white; }
    public partial class Font : Object { }
    public partial class AudioClip : Object { public float length; }

    /// <summary>Records what it was told to play.</summary>
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool mute, loop, playOnAwake;
        public bool isPlaying { get; private set; }
        public readonly List<string> played = new List<string>();
        public void Play() { isPlaying = true; played.Add(clip?.name); }
        /// <summary>
        /// The delay is ignored and playback is recorded at once, unlike Unity. isPlaying also
        /// stays true until Stop or Pause, because nothing here ends the clip.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) => played.Add(c?.name);
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    /// <summary>Records the parameters and states it was given.</summary>
    public partial class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state;
        public float speed = 1f;
        public void Play(string name, int layer = -1, float time = 0f) => state = name;
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public static partial class SystemInfo
    {
        public static DeviceType deviceType = DeviceType.Handheld;
        public static string deviceUniqueIdentifier = Environment.MachineName;
        public static string deviceName = Environment.MachineName;
        public static string deviceModel = "stand-in";
        public static string operatingSystem = Environment.OSVersion.ToString();
    }

    public static partial class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen = true;
        public static int sleepTimeout;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum KeyCode { None, Escape, Return, Space, Backspace, Mouse0 }
    public static partial class Input
    {
        /// <summary>The keys pressed in this frame; the host sets them.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// GetKey is true only for keys the host put in keysDown, the same as GetKeyDown. GetKeyUp
        /// is always false and no mouse button is ever pressed, while Unity tracks held, pressed
        /// and released input separately.
        /// </summary>
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButton(int button) => false;
        public static Vector3 mousePosition;
        public static int touchCount;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => true;
    }
    public enum LoadSceneMode { Single, Additive }

    public static partial class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Player.activeScene, buildIndex = Player.scenes.FindIndex(s => s.name == Player.activeScene) };
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) => Player.LoadScene(name, null);
        public static void LoadScene(int index) => LoadScene(Player.scenes[index].name);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation();
            Player.LoadScene(name, op);
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(Player.scenes[index].name);
    }
}
