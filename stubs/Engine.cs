// Stand-in for the game engine's runtime: the host-side entry (run frames, set the next frame's
// input, register scenes, reset) and what it drives: lifecycle messages, coroutines, invokes,
// delayed destroys, cloning and scene loading. Not part of the engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class SceneData
        {
            public string name; public int buildIndex; public bool isLoaded = true;
        }
        internal class InvokeCall { public MonoBehaviour owner; public string method; public float due, rate; }

        static int nextId;
        static readonly Dictionary<int, Object> objects = new Dictionary<int, Object>();
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, (int index, Action build)> sceneBuilders = new Dictionary<string, (int, Action)>();
        internal static readonly List<SceneData> loadedScenes = new List<SceneData>();
        internal static SceneData activeScene, buildingScene;
        internal static SceneData dontDestroyScene = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };
        static readonly List<Action> pendingSceneOps = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Everything the scripts log, and every error and exception, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Where log lines go besides Log; the start prints them.</summary>
        public static Action<string> Output = s => { };
        /// <summary>Called once per frame after the scripts' Update (the tween add-on hooks in here).</summary>
        public static event Action<float> FrameUpdate;

        internal static int Register(Object o) { int id = ++nextId; objects[id] = o; return id; }
        internal static Object FindById(int id) => objects.TryGetValue(id, out Object o) && o ? o : null;
        internal static SceneData CurrentScene => buildingScene ?? activeScene;

        // ----- host-side entry -----

        public static void RegisterScene(string name, int buildIndex, Action build) => sceneBuilders[name] = (buildIndex, build);

        /// <summary>Loads a registered scene at once, as the engine does with the first scene.</summary>
        public static Scene LoadScene(string name, bool additive = false)
        {
            SceneData loaded = DoLoad(name, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            return new Scene(loaded);
        }

        /// <summary>Makes objects outside any scene (as the engine does with prefabs and assets).</summary>
        public static GameObject MakePrefab(GameObject go) { go.isPrefab = true; go.sceneData = null; return go; }

        /// <summary>Builds objects as one unit: their Awake and OnEnable run when the builder returns.</summary>
        public static void Build(Action build)
        {
            SceneData previous = buildingScene;
            buildingScene = activeScene ?? (activeScene = NewScene("Untitled", -1));
            int first = gameObjects.Count;
            try { build(); } finally { buildingScene = previous; }
            if (previous == null) AwakeRoots(gameObjects.Skip(first).ToList());
        }

        public static void Step(float dt = 1f / 60f)
        {
            Time.frameCount++;
            foreach (Action op in pendingSceneOps.ToList()) { pendingSceneOps.Remove(op); op(); }
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // Only Start and Update are sent each frame here; Unity also sends FixedUpdate and
            // LateUpdate, which never run in this stub.
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            FrameUpdate?.Invoke(Time.deltaTime);
            foreach (InvokeCall call in invokes.ToList())
            {
                if (!invokes.Contains(call) || Time.time < call.due) continue;
                if (call.rate >= 0) call.due += Math.Max(call.rate, 1e-4f); else invokes.Remove(call);
                CallMethod(call.owner, call.method, null, out _);
            }
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.IsReady()) Advance(co);
            coroutines.RemoveAll(c => c.done);
            foreach (var d in destroys.ToList())
                if (d.at <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
            Screen.EndFrame();
        }

        public static void Run(int frames, float dt = 1f / 60f) { for (int i = 0; i < frames; i++) Step(dt); }
        public static void RunSeconds(float seconds, float dt = 1f / 60f) => Run(Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-3)), dt);

        public static void TapKey(KeyCode key) => Input.next.Add(key);
        public static void HoldKey(KeyCode key, bool down) { if (down && Input.held.Add(key)) Input.next.Add(key); else if (!down) Input.held.Remove(key); }
        public static void SetMouse(bool held, Vector3 position) { Input.mouseHeld = held; Input.mousePosition = position; }
        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;

        /// <summary>Ends the running game as quitting does (OnDisable, OnDestroy), then clears all state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); gameObjects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
            destroys.Clear(); sceneBuilders.Clear(); loadedScenes.Clear(); pendingSceneOps.Clear();
            Log.Clear(); Errors.Clear();
            activeScene = buildingScene = null;
            nextId = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.Unload(); Random.InitState(Environment.TickCount);
            // After a reset, the screen size is fixed at 1280 by 720 rather than following a real
            // window, as Unity's Screen does.
            Screen.width = 1280; Screen.height = 720; Screen.pending = null;
            Resetting?.Invoke();
        }
        internal static event Action Resetting;

        // ----- logging -----

        internal static void Write(string line, bool error)
        {
            Log.Add(line);
            if (error) Errors.Add(line);
            Output(line);
        }

        // ----- lifecycle -----

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (buildingScene == null && c.gameObject.activeInHierarchy) AwakeBehaviour(mb);
        }

        static void AwakeBehaviour(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void AwakeRoots(List<GameObject> created)
        {
            foreach (GameObject go in created)
                if (go.transform.parent == null && go.activeInHierarchy) ActivationChanged(go, true);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (buildingScene != null || go.transform.root.gameObject.isPrefab) return;
            if (nowActive)
            {
                foreach (Component c in go.components.ToList())
                {
                    if (!go.activeInHierarchy) return;
                    if (c is MonoBehaviour mb && !mb.destroyed) AwakeBehaviour(mb);
                }
            }
            else
            {
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb) Disable(mb);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf && child.gameObject.activeInHierarchy == nowActive) ActivationChanged(child.gameObject, nowActive);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
            StopCoroutines(mb, c => true);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (buildingScene != null || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.onEnableCalled) { mb.onEnableCalled = true; Call(mb, "OnEnable"); }
            else if (!mb.enabled && mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
        }

        // ----- messages -----

        static MethodInfo FindMessage(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return messageCache[(type, name)] = found;
        }

        internal static object CallMethod(MonoBehaviour mb, string name, object arg, out bool found)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            found = m != null;
            if (m == null) return null;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        /// <summary>Sends a lifecycle message; an IEnumerator it returns runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name)
        {
            // Any lifecycle message that returns an IEnumerator runs as a coroutine here, Awake
            // and Update included; Unity does this for Start but not for Awake or Update.
            if (CallMethod(mb, name, null, out _) is IEnumerator routine && !mb.destroyed) StartCoroutine(mb, routine, null);
        }

        internal static bool Send(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                object result = CallMethod(mb, name, arg, out bool found);
                received |= found;
                if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            return received;
        }

        // ----- coroutines and invokes -----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.Wait(top.Current);
                return;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && match(c))) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeCall { owner = owner, method = method, due = Time.time + time, rate = rate });

        // ----- destroying -----

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                gameObjects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.gameObject.activeInHierarchy) Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                    StopCoroutines(mb, x => true);
                    invokes.RemoveAll(i => i.owner == mb);
                    behaviours.Remove(mb);
                }
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
            objects.Remove(obj.instanceId);
        }

        // ----- finding -----

        internal static IEnumerable<GameObject> ActiveGameObjects() => gameObjects.Where(g => g.activeInHierarchy).ToList();
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (typeof(GameObject) == type) return ActiveGameObjects();
            if (typeof(Component).IsAssignableFrom(type))
                return ActiveGameObjects().SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToList();
            return objects.Values.Where(o => type.IsInstanceOfType(o) && !o.destroyed).ToList();
        }

        // ----- scenes -----

        static SceneData NewScene(string name, int index)
        {
            var scene = new SceneData { name = name, buildIndex = index };
            loadedScenes.Add(scene);
            return scene;
        }

        internal static bool TryGetScene(string name, out int index)
        {
            bool found = sceneBuilders.TryGetValue(name, out var entry);
            index = found ? entry.index : -1;
            return found;
        }

        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode)
        {
            if (name == null || !sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            pendingSceneOps.Add(() => { DoLoad(name, mode); op.isDone = true; });
            return op;
        }

        static SceneData DoLoad(string name, LoadSceneMode mode)
        {
            if (!sceneBuilders.TryGetValue(name, out var entry)) throw new ArgumentException("Scene '" + name + "' is not registered");
            if (mode == LoadSceneMode.Single) foreach (SceneData s in loadedScenes.ToList()) Unload(s);
            SceneData scene = NewScene(name, entry.index);
            if (mode == LoadSceneMode.Single || activeScene == null) activeScene = scene;
            int first = gameObjects.Count;
            SceneData previous = buildingScene;
            buildingScene = scene;
            try { entry.build(); } finally { buildingScene = previous; }
            AwakeRoots(gameObjects.Skip(first).ToList());
            return scene;
        }

        internal static AsyncOperation QueueUnload(SceneData scene)
        {
            var op = new AsyncOperation();
            // Unlike Unity, which refuses to unload the last loaded scene, this stub unloads it
            // and leaves no active scene.
            if (scene == null) { Debug.LogError("Scene to unload is invalid"); return null; }
            pendingSceneOps.Add(() => { Unload(scene); op.isDone = true; });
            return op;
        }

        static void Unload(SceneData scene)
        {
            foreach (GameObject go in gameObjects.ToList())
                if (go.transform.parent == null && go.sceneData == scene) DestroyNow(go);
            scene.isLoaded = false;
            loadedScenes.Remove(scene);
            if (activeScene == scene) activeScene = loadedScenes.FirstOrDefault();
        }

        /// <summary>As the engine's deserialization does: serialized fields left null get an empty value.</summary>
        internal static void InitSerializedFields(object target)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(ft);
                        InitSerializedFields(value);
                        f.SetValue(target, value);
                    }
                }
        }

        // ----- cloning -----

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is Component comp ? comp.gameObject : original as GameObject;
            if (source == null)
            {
                var asset = (Object)Activator.CreateInstance(original.GetType());
                CopyFields(original, asset, new Dictionary<Object, Object>());
                asset.name = original.name + "(Clone)";
                return (T)asset;
            }
            var map = new Dictionary<Object, Object>();
            SceneData previous = buildingScene;
            buildingScene = parent != null ? parent.root.gameObject.sceneData : CurrentScene;
            GameObject copy;
            try
            {
                copy = CloneHierarchy(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            }
            finally { buildingScene = previous; }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (previous == null && copy.activeInHierarchy) ActivationChanged(copy, true);
            return (T)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                // Delegates are copied here, and each call whose target lies in the cloned
                // hierarchy is rebound to its copy; Unity does not serialize delegate fields, so a
                // Unity clone keeps the field's initial value.
                case Delegate d: return Remap(d, map);
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            // A value of a non-serializable class is handed over as the same reference here,
            // whereas Unity leaves such a field unserialized in the clone.
            if (type.IsPrimitive || type.IsEnum || !type.IsSerializable) return value;
            object copy = Activator.CreateInstance(type);
            CopyFields(value, copy, map);
            return copy;
        }

        static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate single in d.GetInvocationList())
            {
                Delegate part = single;
                if (single.Target is Object target && map.TryGetValue(target, out Object mapped))
                    part = Delegate.CreateDelegate(single.GetType(), mapped, single.Method);
                result = Delegate.Combine(result, part);
            }
            return result;
        }
    }
}
