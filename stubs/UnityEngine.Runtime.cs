// Stand-in for the game engine's runtime services: Time, Input, Debug, Application, PlayerPrefs,
// coroutine yield instructions, scenes (UnityEngine.SceneManagement) and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
        internal static void Reset() { scale = 1f; deltaTime = time = unscaledTime = 0f; frameCount = 0; }
    }

    public enum KeyCode { Escape, Space, Home }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> next = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseHeld;
        public static Vector3 mousePosition { get; internal set; }

        // A tapped key is down, held and released within the one frame it is given for; a held key
        // stays down in the frames after it until it is let go.
        public static bool GetKey(KeyCode key) => tapped.Contains(key) || held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => tapped.Contains(key);
        /// <summary>
        /// Only tapped keys report down and up here, so a key in held never fires GetKeyDown or
        /// GetKeyUp; Unity reports both on the frames a key is pressed and released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => tapped.Contains(key);
        /// <summary>
        /// Buttons other than 0 are always false, unlike Unity, which also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        /// <summary>
        /// An unknown axis gives 0, unlike Unity, which throws an ArgumentException for an axis not
        /// set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        internal static void BeginFrame() { tapped.Clear(); tapped.UnionWith(next); next.Clear(); }
        internal static void EndFrame() => tapped.Clear();
        internal static void Reset() { next.Clear(); tapped.Clear(); held.Clear(); axes.Clear(); mouseHeld = false; mousePosition = Vector3.zero; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(message?.ToString() ?? "Null", false);
        public static void LogError(object message) => Engine.Write("Error: " + message, true);
        public static void LogException(Exception exception) => Engine.Write("Exception: " + exception, true);
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

    public static class Application
    {
        static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }
        public static string identifier => "com.example.fishinggame";
        /// <summary>
        /// Fixed to Android on any host, while Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        /// <summary>
        /// OpenURL and Quit only log here; Unity opens the URL and quits the player.
        /// </summary>
        public static void Quit() => Debug.Log("Application.Quit");
    }

    /// <summary>Key-value store kept in a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Store Data
        {
            get
            {
                if (store == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
                }
                return store;
            }
        }
        internal static void Unload() { store = null; loadedFrom = null; }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; Save(); }
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        /// <summary>
        /// Every Set call writes the whole store to a JSON file at once, while Unity holds changes
        /// until Save or quit and uses a platform-specific store.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        static void Remove(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitingOn;
        int waitFrame;
        float deadline;

        internal void Wait(object instruction)
        {
            waitingOn = instruction;
            waitFrame = Time.frameCount;
            if (instruction is WaitForSeconds w) deadline = Time.time + w.seconds;
            if (instruction is WaitForSecondsRealtime r) deadline = Time.unscaledTime + r.waitTime;
        }

        internal bool IsReady()
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return false; }
            switch (waitingOn)
            {
                case WaitForSeconds _: return Time.time >= deadline - 1e-5f;
                case WaitForSecondsRealtime _: return Time.unscaledTime >= deadline - 1e-5f;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                // WaitForEndOfFrame and WaitForFixedUpdate fall here and resume next frame, while
                // Unity resumes them at the end of this frame and after the next physics step.
                default: return Time.frameCount > waitFrame;
            }
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    /// <summary>
    /// A plain YieldInstruction here, while Unity's derives from CustomYieldInstruction.
    /// </summary>
    public class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    /// <summary>
    /// These attributes drop their arguments, while Unity keeps them in public fields for the
    /// inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Engine.SceneData data;
        internal Scene(Engine.SceneData data) { this.data = data; }
        public string name => data?.name;
        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && data.isLoaded;
        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object obj) => obj is Scene s && s.data == data;
        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        public static int sceneCount => Engine.loadedScenes.Count;
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
        public static Scene GetSceneAt(int index) => new Scene(Engine.loadedScenes[index]);
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Engine.activeScene = scene.data;
            return true;
        }
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(sceneName, mode);
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => Engine.QueueUnload(Engine.loadedScenes.FirstOrDefault(s => s.buildIndex == sceneBuildIndex));
    }
}
