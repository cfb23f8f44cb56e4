// Stand-in for the Unity engine: the frame loop the host drives (Engine), MonoBehaviour, coroutines, Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Host-facing (not Unity API): levels, frames, output.
    public static class Engine
    {
        public static float frameStep = 1f / 30f;
        public static bool quitRequested;
        public static TextWriter Out = Console.Out;

        // The live scene GameObjects in creation order (a snapshot).
        public static IReadOnlyList<GameObject> AllObjects => objects.Where(o => !o.destroyed).ToArray();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Action> later = new List<Action>();
        private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static bool building;
        internal static int frameNo, serials;
        internal static double time;

        public static void RegisterLevel(string name, Action build) => levels[name] = build;

        // Runs an action in the next frame, after its Start calls.
        public static void Later(Action a) => later.Add(a);

        // Destroys the scene (not DontDestroyOnLoad roots), builds the level, then wakes it.
        public static void LoadLevel(string name)
        {
            if (!levels.TryGetValue(name, out Action build)) throw new ArgumentException("Level '" + name + "' is not registered");
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && (object)go.transform.parentT == null && !go.keepOnLoad) DestroyTree(go);
            Compact();
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (MonoBehaviour s in scripts.ToArray())
                if (!s.awoken && !s.destroyed && s.gameObject.activeInHierarchy) Awake(s);
        }

        // One frame: Start, later actions, Update, FixedUpdate, coroutines, destroys, then time advances.
        public static void Frame()
        {
            frameNo++;
            Input.BeginFrame();
            // An exception from any Start, later action, Update, FixedUpdate or coroutine step
            // ends the frame at once and skips every call after it; Unity logs the exception and
            // carries on with the rest. The finally still flushes destroys and advances time.
            try
            {
                MonoBehaviour[] snap = scripts.ToArray();
                Action[] acts = later.ToArray();
                later.Clear();
                foreach (MonoBehaviour s in snap)
                    if (Runs(s) && !s.started && s.awoken)
                    {
                        s.started = true;
                        Call(s, "Start");
                    }
                foreach (Action a in acts) a();
                foreach (MonoBehaviour s in snap)
                    if (Runs(s) && s.started) Call(s, "Update");
                foreach (MonoBehaviour s in snap)
                    if (Runs(s) && s.started) Call(s, "FixedUpdate");
                foreach (Coroutine co in routines.ToArray())
                    if (!co.done && co.stepFrame != frameNo && co.Ready()) co.Step();
                routines.RemoveAll(co => co.done);
            }
            finally
            {
                FlushDestroys();
                time += Time.deltaTime;
            }
        }

        private static bool Runs(MonoBehaviour s) => !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;

        internal static void Register(Component c)
        {
            c.serial = ++serials;
            if (c is MonoBehaviour mb && !c.go.isAsset) scripts.Add(mb);
        }

        internal static void Awake(MonoBehaviour s)
        {
            s.awoken = true;
            Call(s, "Awake");
        }

        // Wakes or stops what an activity change of go's subtree turned on or off.
        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            var list = new List<MonoBehaviour>();
            Subtree(go, list);
            if (!now)
            {
                foreach (MonoBehaviour s in list) s.StopAllCoroutines();
                return;
            }
            if (building) return;
            foreach (MonoBehaviour s in list.OrderBy(s => s.serial))
                if (!s.awoken && !s.destroyed && s.gameObject.activeInHierarchy) Awake(s);
        }

        private static void Subtree(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour mb) list.Add(mb);
            foreach (Transform t in go.transform.children) Subtree(t.gameObject, list);
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] q = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in q) DestroyNow(o);
            }
            Compact();
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.Dead(obj)) return;
            if (obj is GameObject go)
            {
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                DestroyTree(go);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                c.go.components.Remove(c);
                Kill(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
            foreach (Component c in go.components) Kill(c);
            go.destroyed = true;
        }

        private static void Kill(Component c)
        {
            (c as MonoBehaviour)?.StopAllCoroutines();
            c.destroyed = true;
        }

        private static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            scripts.RemoveAll(s => s.destroyed);
        }

        // ---- messages by name (private too), cached per type ----

        internal const BindingFlags Declared =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        // Methods of that name with 0 or 1 parameter, most derived first.
        private static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
                        && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            return methodCache[(type, name)] = list.ToArray();
        }

        // Picks the overload for the argument: one parameter when given, else none.
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            MethodInfo[] ms = Methods(type, name);
            return ms.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms.FirstOrDefault();
        }

        // Calls the method (exceptions unwrapped); an IEnumerator result is started as a coroutine, as Unity does.
        internal static void Invoke(MonoBehaviour target, MethodInfo m, object arg)
        {
            if (Run(target, m, arg) is IEnumerator e) target.Begin(e, m.Name);
        }

        // A missing argument is passed as the parameter's default.
        internal static object Run(MonoBehaviour target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
                args = new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static void Call(MonoBehaviour s, string name)
        {
            MethodInfo m = Methods(s.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m != null) Invoke(s, m, null);
        }

        // Not sent to an inactive object, as in Unity.
        internal static void Send(GameObject go, string name, object arg, bool hasArg)
        {
            if (!go.activeInHierarchy) return;
            bool found = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                MethodInfo m = FindMethod(c.GetType(), name, hasArg);
                if (m == null) continue;
                found = true;
                Invoke(mb, m, arg);
            }
            // Logged as a warning; Unity's SendMessage with its default options logs an error when
            // no component has the method.
            if (!found) Debug.LogWarning("SendMessage " + name + " has no receiver");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs at once up to the first yield, then on later frames.
        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName) => StartNamed(methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => StartNamed(methodName, value, true);

        private Coroutine StartNamed(string methodName, object value, bool hasArg)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, hasArg);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Begin((IEnumerator)Engine.Run(this, m, value), methodName);
        }

        internal Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine, methodName = methodName };
            (routines ??= new List<Coroutine>()).Add(co);
            Engine.routines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            if (routines == null) return;
            foreach (Coroutine co in routines.ToArray()) co.Stop();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int stepFrame;
        private object wait;

        internal void Stop()
        {
            done = true;
            owner.routines?.Remove(this);
        }

        // Whether what it yielded is over.
        internal bool Ready()
        {
            switch (wait)
            {
                case WWW w: return w.isDone;
                case AsyncOperation a: return a.isDone;
                case Coroutine c: return c.done;
                // Anything else, including null, lets the coroutine resume on the next frame;
                // Unity holds it longer for instructions such as WaitForSeconds.
                default: return true;
            }
        }

        internal void Step()
        {
            stepFrame = Engine.frameNo;
            bool more;
            try { more = routine.MoveNext(); }
            catch { Stop(); throw; }
            if (done) return;
            if (!more) { Stop(); return; }
            wait = routine.Current;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    // Instantiate: a deep copy of a GameObject tree, references inside the tree remapped.
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if ((object)src == null)
            {
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", Engine.Declared).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyTree(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            Transform st = src.transform, rt = root.transform;
            rt.lpos = st.position;
            rt.leuler = st.RawEuler;
            rt.lscale = st.lossyScale;
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
            if (!Engine.building && root.activeInHierarchy) Engine.ActiveChanged(root, false);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map,
            List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { activeFlag = src.activeFlag, tag = src.tag };
            map[src] = dst;
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            dt.lpos = st.lpos;
            dt.leuler = st.leuler;
            dt.lscale = st.lscale;
            if (parent != null)
            {
                dt.parentT = parent;
                parent.children.Add(dt);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in st.children) CopyTree(child.gameObject, dt, map, pairs);
            return dst;
        }

        // Instance fields through the class hierarchy, down to (not into) the engine's Component.
        private static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fs)) return fs;
            var list = new List<FieldInfo>();
            // Copies every instance field, private ones included, except [NonSerialized] and
            // delegate fields, and shares any value CopyValue does not copy; Unity's Instantiate
            // carries over only serialized fields (public or [SerializeField]), so the others keep
            // what the copy's constructor and field initializers gave them.
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.Declared))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        // Engine objects are remapped into the copy or shared; arrays, List<T> and
        // [Serializable] plain classes are copied; anything else is shared.
        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            Type t = v.GetType();
            if (v is Object || v is string || t.IsValueType) return v;
            if (v is Array a)
            {
                if (a.Rank != 1) return v;
                Array c = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = c;
                for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var c = (IList)Activator.CreateInstance(t);
                map[v] = c;
                foreach (object item in (IList)v) c.Add(CopyValue(item, map));
                return c;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
            {
                object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                map[v] = c;
                CopyFields(v, c, map);
                return c;
            }
            return v;
        }
    }
}
