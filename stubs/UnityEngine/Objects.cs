// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, Transform and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objName = "";

        public virtual string name { get => objName; set => objName = value; }

        // Null or destroyed, as Unity's == null sees it.
        internal static bool Dead(Object o) => (object)o == null || o.destroyed;

        public static implicit operator bool(Object exists) => !Dead(exists);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Cloner.Clone(original);

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { if (!Dead(obj)) Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null) go.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, keepOnLoad, isAsset;
        private readonly Transform tr;
        private string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        // An asset (a loaded resource) is a prefab-like object outside the scene.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tr = new Transform();
            Attach(tr);
            if (!asset) Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined.
        /// </summary>
        public string tag { get => tagName; set => tagName = value; }

        public bool activeSelf => activeFlag;
        public bool activeInHierarchy =>
            activeFlag && !destroyed && ((object)tr.parentT == null ? !isAsset : tr.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            Engine.ActiveChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.Register(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (c is MonoBehaviour mb && !Engine.building && activeInHierarchy) Engine.Awake(mb);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T t) list.Add(t);
            foreach (Transform child in go.tr.children) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true);

        // Unity 4 shortcuts: art and sound components are added blank when the scene lacks them.
        public Animation animation => GetComponent<Animation>() ?? AddComponent<Animation>();
        /// <summary>
        /// Unity's own shortcuts return null when the component is missing. Here audio and renderer
        /// add one, as animation does, while rigidbody and collider still return null.
        /// </summary>
        public AudioSource audio => GetComponent<AudioSource>() ?? AddComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>() ?? AddComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
    }

    public class Component : Object
    {
        // Engine state, not copied by Instantiate.
        internal GameObject go;
        internal int serial;
        internal bool awoken, started;
        internal List<Coroutine> routines;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name
        {
            get => (object)go != null ? go.name : base.name;
            set { if ((object)go != null) go.name = value; else base.name = value; }
        }
        public string tag { get => go.tag; set => go.tag = value; }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component =>
            go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();

        public Animation animation => go.animation;
        public AudioSource audio => go.audio;
        public Renderer renderer => go.renderer;
        public Rigidbody rigidbody => go.rigidbody;
        public Collider collider => go.collider;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        /// <summary>
        /// The setter only stores the flag, while Unity calls OnEnable or OnDisable during the
        /// assignment.
        /// </summary>
        public bool enabled { get => isEnabled; set => isEnabled = value; }
    }

    public enum Space { World = 0, Self = 1 }

    // Positions ignore rotation: world = parent world position + parent-scaled local position.
    // Rotations are Euler angles summed down the hierarchy.
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lpos, leuler, lscale = Vector3.one;

        public Transform parent
        {
            get => parentT;
            set
            {
                if (ReferenceEquals(value, parentT) || ReferenceEquals(value, this)) return;
                bool was = gameObject.activeInHierarchy;
                Vector3 p = position, e = RawEuler, s = lossyScale;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p;
                leuler = e - (value?.RawEuler ?? Vector3.zero);
                lscale = value == null ? s : Div(s, value.lossyScale);
                Engine.ActiveChanged(gameObject, was);
            }
        }

        // Direct child by name.
        public Transform FindChild(string name) => Find(name);

        // Direct child by name; '/' walks down a path.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // Walks a snapshot, so children may be destroyed or moved meanwhile.
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 localPosition { get => lpos; set => lpos = value; }
        public Vector3 localScale { get => lscale; set => lscale = value; }
        public Vector3 lossyScale => parentT == null ? lscale : Vector3.Scale(parentT.lossyScale, lscale);

        public Vector3 position
        {
            get => parentT == null ? lpos : parentT.position + Vector3.Scale(parentT.lossyScale, lpos);
            set => lpos = parentT == null ? value : Div(value - parentT.position, parentT.lossyScale);
        }

        internal Vector3 RawEuler => parentT == null ? leuler : parentT.RawEuler + leuler;

        public Vector3 localEulerAngles { get => Quaternion.Euler(leuler).eulerAngles; set => leuler = value; }
        public Vector3 eulerAngles
        {
            get => Quaternion.Euler(RawEuler).eulerAngles;
            set => leuler = value - (parentT?.RawEuler ?? Vector3.zero);
        }
        public Quaternion localRotation { get => Quaternion.Euler(leuler); set => leuler = value.euler; }
        public Quaternion rotation { get => Quaternion.Euler(RawEuler); set => eulerAngles = value.euler; }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set
            {
                Vector3 f = value.normalized;
                if (f == Vector3.zero) return;
                eulerAngles = new Vector3((float)-Math.Asin(f.y) * Mathf.Rad2Deg, (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
            }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;
        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) =>
            Translate(new Vector3(x, y, z), relativeTo);

        private static float Div(float a, float b) => b == 0 ? 0 : a / b;
        private static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}
