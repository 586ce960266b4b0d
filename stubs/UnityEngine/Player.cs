// Stand-in for the Unity player loop: lifecycle calls in Unity's order, coroutines, Invoke, Time, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(float at, Action action)> timers = new List<(float, Action)>();
        /// <summary>Destroyed children still under their parent until the frame ends, as in Unity.</summary>
        static readonly List<Transform> leaving = new List<Transform>();
        static int building;
        static string pendingScene;
        static AsyncOperation pendingOperation;
        public static bool quit;
        /// <summary>Builders of the scenes, by name, in build order; the host registers them.</summary>
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static string activeScene = "";

        public static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Tree(root)) yield return go;
        }
        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children.ToArray())
                foreach (GameObject g in Tree(c.gameObject)) yield return g;
        }
        internal static IEnumerable<Object> AllObjects() =>
            AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed).Cast<Object>().Prepend(g));

        /// <summary>Builds objects without lifecycle calls until the outermost build ends (a scene file or a copy being read).</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) foreach (GameObject root in roots.ToArray()) Refresh(root);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            return m;
        }
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, null);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
        internal static void Send(GameObject go, string name, object value)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        /// <summary>Brings the behaviours under go in line with their active and enabled state: Awake, OnEnable, OnDisable.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building > 0 || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.destroyed) continue;
                if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.destroyed || !mb.awoken) continue;
                bool on = active && mb.enabled;
                if (on && !mb.enabledCalled) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
                else if (!on && mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    if (!go.activeInHierarchy) mb.StopAllCoroutines();
                    Call(mb, "OnDisable");
                }
            }
            foreach (Transform c in go.transform.children.ToArray()) Refresh(c.gameObject);
        }

        internal static void Destroy(Object o, bool now = false)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                foreach (Transform c in go.transform.children.ToArray()) Destroy(c.gameObject);
                foreach (Component c in go.components.ToArray()) Destroy(c);
                go.destroyed = true;
                if (go.transform.parent == null) roots.Remove(go);
                else if (now) go.transform.parent.children.Remove(go.transform);
                else leaving.Add(go.transform);
            }
            else if (o is MonoBehaviour mb)
            {
                if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                mb.invokes.Clear();
                mb.destroyed = true;
                behaviours.Remove(mb);
            }
            else o.destroyed = true;
        }

        /// <summary>Copies an object tree; references inside the copied tree point at the copies.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(source, map);
                copy.transform.SetParent(parent, false);
                foreach (Object o in map.Values.ToArray()) if (o is Component c) Remap(c, map);
            });
            return map[original];
        }
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name + (map.Count == 0 ? "(Clone)" : "")) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            go.components.Clear();
            foreach (Component c in source.components)
            {
                Component cc = (Component)MemberwiseCopy(c);
                cc.gameObject = go;
                if (cc is Transform t) { t.children = new List<Transform>(); t.parentField = null; }
                if (cc is MonoBehaviour mb)
                {
                    mb.awoken = mb.enabledCalled = mb.started = false;
                    mb.coroutines = new List<Coroutine>();
                    mb.invokes = new List<(string, float, float)>();
                    behaviours.Add(mb);
                }
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children.Where(c => !c.gameObject.destroyed))
            {
                GameObject cg = CopyTree(child.gameObject, map);
                roots.Remove(cg);
                cg.transform.parentField = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object MemberwiseCopy(object o)
        {
            object copy = memberwise.Invoke(o, null);
            foreach (FieldInfo f in Fields(o.GetType()))
                if (f.GetValue(o) is Events.UnityEventBase e) f.SetValue(copy, e.Copy());
            return copy;
        }
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) yield return f;
        }
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    Array b = (Array)a.Clone();
                    for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) b.SetValue(m, i);
                    f.SetValue(c, b);
                }
                else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                {
                    IList l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) l.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                    f.SetValue(c, l);
                }
            }
        }

        /// <summary>Runs one step of a coroutine, up to its next yield.</summary>
        internal static void Step(Coroutine c)
        {
            while (!c.done && c.stack.Count > 0)
            {
                if (c.owner == null || c.owner.destroyed) { c.done = true; break; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; break; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitingOn = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
                return;
            }
            c.done = true;
            c.owner?.coroutines.Remove(c);
        }
        static bool Waiting(Coroutine c)
        {
            switch (c.waitingOn)
            {
                case float until: return Time.time < until - 1e-5f;
                case Coroutine other: return !other.done;
                case CustomYieldInstruction custom: return custom.keepWaiting;
                case AsyncOperation op: return !op.isDone;
                default: return false;
            }
        }

        /// <summary>Whether the object outlives scene loads (DontDestroyOnLoad).</summary>
        public static bool IsKept(GameObject go) => go.transform.root.gameObject.keep;

        public static void After(float seconds, Action action) => timers.Add((Time.time + seconds, action));

        /// <summary>Runs one frame of dt game seconds.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && !mb.started && mb.enabledCalled) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enabledCalled) Call(mb, "Update");
            foreach (var timer in timers.Where(t => t.at <= Time.time + 1e-5f).ToList())
            {
                timers.Remove(timer);
                try { timer.action(); } catch (Exception e) { Debug.LogException(e); }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                foreach (var inv in mb.invokes.Where(i => i.at <= Time.time + 1e-5f).ToList())
                {
                    if (mb.destroyed) break;
                    mb.invokes.Remove(inv);
                    if (inv.rate >= 0) mb.invokes.Add((inv.method, inv.at + Math.Max(inv.rate, dt), inv.rate));
                    Call(mb, inv.method);
                }
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (!c.done && !Waiting(c)) Step(c);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enabledCalled) Call(mb, "LateUpdate");
            foreach (Transform t in leaving) t.parentField?.children.Remove(t);
            leaving.Clear();
            if (pendingScene != null) LoadNow();
        }

        /// <summary>Runs frames of 1/30 s for the given game time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !quit; t += 1f / 30f) Frame(1f / 30f);
        }

        internal static void LoadScene(string name, AsyncOperation op)
        {
            pendingScene = name;
            pendingOperation = op;
        }
        /// <summary>Loads a scene now: the current scene's objects go, except those kept with DontDestroyOnLoad.</summary>
        public static void LoadNow(string name = null)
        {
            name = name ?? pendingScene;
            AsyncOperation op = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            var scene = scenes.FirstOrDefault(s => s.name == name);
            if (scene.build == null) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            foreach (GameObject root in roots.ToArray()) if (!root.keep) Destroy(root);
            activeScene = name;
            Debug.Log("[scene] " + name);
            Build(scene.build);
            if (op != null) { op.progress = 1f; op.isDone = true; }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed && mb.awoken) Call(mb, "OnApplicationQuit");
            quit = true;
        }

        /// <summary>Clears every object, timer and setting (a fresh start of the player).</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) Destroy(root);
            roots.Clear();
            behaviours.Clear();
            timers.Clear();
            leaving.Clear();
            pendingScene = null;
            quit = false;
            activeScene = "";
            Time.time = 0f;
            PlayerPrefs.DeleteAll();
        }
    }
}
