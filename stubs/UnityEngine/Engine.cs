// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs, as a host calls it.
// Engine is not a Unity type: the start (play/) loads scenes, runs frames and quits through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        class Timer { public MonoBehaviour owner; public string method; public float at, rate; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static string pendingScene;

        /// <summary>What the scripts threw; Unity logs it and goes on, so does this.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>Runs after the scripts' Update each frame (the outside libraries' own updates).</summary>
        public static event Action updated;
        public static string scene { get; private set; }
        public static IEnumerable<string> Scenes => scenes.Keys;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        internal static void Register(GameObject g) => objects.Add(g);
        internal static void Keep(Object o)
        {
            if (o is Component c) o = c.gameObject;
            // This keeps the root of any object passed; Unity accepts only root objects here and
            // logs a warning for a child.
            if (o is GameObject g) kept.Add(g.transform.root.gameObject);
        }

        /// <summary>A prefab: kept out of the scene, no script of it runs; Instantiate makes live copies.</summary>
        public static GameObject Asset(GameObject g)
        {
            g.asset = true;
            return g;
        }

        /// <summary>The scene object of that name, an active one first.</summary>
        public static GameObject Find(string name) =>
            Objects().Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();

        static bool Live(GameObject g) => !g.destroyed && !g.transform.root.gameObject.asset;
        internal static IEnumerable<GameObject> Objects() => objects.Where(Live).ToList();
        internal static IEnumerable<Component> Live(bool activeOnly = true) =>
            Objects().Where(g => !activeOnly || g.activeInHierarchy).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);
        static List<MonoBehaviour> Running() =>
            Live().OfType<MonoBehaviour>().Where(m => m.onEnabled).ToList();

        // ---------- scenes ----------

        public static bool Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) return false;
            // Assets (prefabs) are not in a scene: they stay for the objects kept that refer to them.
            foreach (GameObject g in objects.Where(g => !g.destroyed && !g.asset && g.transform.parent == null && !kept.Contains(g)).ToList())
                DestroyNow(g);
            objects.RemoveAll(g => g.destroyed);
            scene = name;
            Time.levelLoad = Time.time;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject g in Objects().Where(g => g.transform.parent == null)) Sync(g);
            return true;
        }

        internal static void LoadLater(string name) => pendingScene = name;

        /// <summary>Everything gone, kept objects too, and the clock back at zero: a new start in the same process.</summary>
        public static void Clear()
        {
            kept.Clear();
            foreach (GameObject g in objects.Where(g => !g.destroyed && g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear();
            coroutines.Clear();
            timers.Clear();
            destroys.Clear();
            errors.Clear();
            pendingScene = null;
            Time.frameCount = 0;
            Input.Clear();
        }

        // ---------- the frame ----------

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            Starts();
            // FixedUpdate runs exactly once per frame here, before physics; Unity runs it on its
            // fixed timestep, zero or several times a frame.
            foreach (var m in Running()) Call(m, "FixedUpdate");
            Physics.Step();
            Starts();
            foreach (var m in Running()) if (m.started && m.onEnabled) Call(m, "Update");
            // Here a yielded value that is neither a YieldInstruction nor a Coroutine, a nested
            // IEnumerator included, only delays the coroutine one frame. Unity runs a yielded
            // IEnumerator to its end as a nested coroutine first.
            Resume(c => c.wait == null || c.wait is WaitForSeconds w && Due(c.until) || !(c.wait is YieldInstruction));
            foreach (var t in timers.ToList())
            {
                if (!Due(t.at) || !timers.Contains(t)) continue;
                if (t.rate < 0) timers.Remove(t); else t.at += t.rate;
                if (!t.owner.destroyed) Call(t.owner, t.method);
            }
            updated?.Invoke();
            foreach (var m in Running()) if (m.started && m.onEnabled) Call(m, "LateUpdate");
            Resume(c => c.wait is WaitForEndOfFrame, true);
            foreach (var d in destroys.ToList())
            {
                if (!Due(d.at)) continue;
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            objects.RemoveAll(g => g.destroyed);
            Input.EndFrame();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                Load(s);
            }
        }

        static bool Due(float at) => Time.time + 1e-4f >= at;

        static void Starts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var m in Running().Where(m => !m.started))
                {
                    if (!m.onEnabled || m.started) continue;
                    m.started = true;
                    any = true;
                    Call(m, "Start");
                }
            }
        }

        public static void Quit()
        {
            foreach (var m in Live().OfType<MonoBehaviour>().ToList()) Call(m, "OnApplicationQuit");
        }

        // ---------- activation ----------

        internal static void Sync(GameObject g, Component only = null)
        {
            if (loading || g == null || !Live(g)) return;
            var list = only != null ? new List<Component> { only }
                : g.transform.Tree().SelectMany(t => t.gameObject.components).ToList();
            foreach (var m in list.OfType<MonoBehaviour>())
            {
                if (m.destroyed) continue;
                bool active = m.gameObject.activeInHierarchy;
                if (active && !m.awoken)
                {
                    m.awoken = true;
                    Call(m, "Awake");
                }
                bool on = active && m.enabled && !m.destroyed;
                if (on && !m.onEnabled)
                {
                    m.onEnabled = true;
                    Call(m, "OnEnable");
                }
                else if (!on && m.onEnabled)
                {
                    m.onEnabled = false;
                    Call(m, "OnDisable");
                    // Deactivating the object stops its coroutines; disabling the behaviour does not.
                    if (!active) StopCoroutines(m, null);
                }
            }
        }

        // ---------- messages ----------

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        static object Call(MonoBehaviour target, MethodInfo m, object value)
        {
            try
            {
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    Type p = ps[0].ParameterType;
                    if (value is string s && p != typeof(string) && p != typeof(object))
                        value = p.IsEnum ? Enum.Parse(p, s) : Convert.ChangeType(s, p, System.Globalization.CultureInfo.InvariantCulture);
                    if (value == null && p.IsValueType) value = Activator.CreateInstance(p);
                    args = new[] { value };
                }
                object r = m.Invoke(target, args);
                if (r is IEnumerator e) StartCoroutine(target, e, m.Name);
                return r;
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
                return null;
            }
        }

        static void Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) Call(target, m, null);
        }

        public static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (GameObject g in targets.ToList())
            {
                foreach (var mb in g.components.OfType<MonoBehaviour>().Where(c => !c.destroyed).ToList())
                {
                    MethodInfo m = Method(mb.GetType(), name);
                    if (m == null) continue;
                    any = true;
                    Call(mb, m, value);
                }
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + name + " has no receiver!");
        }

        // ---------- coroutines and timers ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            try
            {
                if (c.done || !c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
                return;
            }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
        }

        /// <summary>A coroutine ends with its owner, or when its object is deactivated (Sync).</summary>
        static void Resume(Func<Coroutine, bool> ready, bool sameFrame = false)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed) { c.done = true; continue; }
                if (!sameFrame && c.frame >= Time.frameCount) continue;
                if (c.wait is Coroutine inner && !inner.done) continue;
                if (ready(c) || c.wait is Coroutine) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which)
        {
            foreach (var c in coroutines)
                if (c.owner == (object)owner && (which == null || (which as string) == c.method || which == c.routine))
                    c.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate) =>
            timers.Add(new Timer { owner = owner, method = method, at = Time.time + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            timers.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));

        // ---------- destroy ----------

        internal static void Destroy(Object o, float t) => destroys.Add((o, Time.time + t));

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // Destroying a Transform here destroys its whole object; Unity refuses that and logs
            // an error instead.
            if (o is Transform tr) o = tr.gameObject;
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.Tree().Reverse().ToList())
                    foreach (var c in t.gameObject.components.ToList()) Gone(c);
                foreach (Transform t in g.transform.Tree().ToList()) t.gameObject.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                kept.Remove(g);
            }
            else if (o is Component c)
            {
                Gone(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Gone(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour m)
            {
                if (m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
                if (m.awoken) Call(m, "OnDestroy");
                CancelInvoke(m, null);
                StopCoroutines(m, null);
            }
            c.destroyed = true;
        }

        // ---------- instantiate ----------

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original is GameObject og ? og : original is Component oc ? oc.gameObject : null;
            if (source == null)
            {
                var copy = (T)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool was = loading;
            loading = true;
            GameObject root;
            try
            {
                root = CopyTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, position.HasValue);
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
            }
            finally { loading = was; }
            Sync(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            g.tag = source.tag;
            g.layer = source.layer;
            if (!source.activeSelf) g.SetActive(false);
            map[source] = g;
            Transform s = source.transform, d = g.transform;
            map[s] = d;
            d.localPosition = s.localPosition;
            d.localRotation = s.localRotation;
            d.localScale = s.localScale;
            foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in s.children.ToList())
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform.SetParent(d, false);
            }
            return g;
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized &&
            (f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute))) &&
            f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(Component) &&
            f.DeclaringType != typeof(MonoBehaviour) && f.DeclaringType != typeof(Transform);

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) || f.DeclaringType == typeof(Behaviour))
                        f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object m) ? m : o;
                case string _: return v;
                // Delegates are copied here with their targets remapped to the clone; Unity does
                // not serialize plain C# delegates, so its copy keeps what its own field
                // initializer made.
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(x =>
                        x.Target is Object t && map.TryGetValue(t, out object nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray());
            }
            Type type = v.GetType();
            if (type.IsValueType) return v;
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Array a)
            {
                var na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && type.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (object x in list) nl.Add(CloneValue(x, map));
                return nl;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.FullName.StartsWith("System."))
            {
                object n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            // Any other reference, such as a Dictionary, a HashSet or an object of a class without
            // [Serializable], is shared by original and copy here. Unity does not serialize such
            // fields, so its copy keeps what its own field initializer made.
            return v;
        }
    }
}
