// Stand-in for the Unity engine's object model: Object, GameObject, components, Transform and
// RectTransform, MonoBehaviour with its lifecycle. Not the engine: only what the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string mName = string.Empty;
        internal bool destroyed;
        public virtual string name { get => mName; set => mName = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x && this == x;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Destroyed at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object o)
        {
            if (o is null) return;
            Engine.destroyQueue.Add(o);
        }

        internal virtual void DestroyNow() { destroyed = true; }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Deep copy of the hierarchy, named "Name(Clone)"; local values are kept under parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject src = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.CloneTree(src, map);
            foreach (var t in copy.transform.SelfAndBelow()) t.gameObject.isAsset = false;
            copy.name = src.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            Engine.Refresh(copy);
            return (T)map[original];
        }
    }

    public enum SystemLanguage { Chinese, English }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool mActive = true;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Unity gives a new GameObject a plain Transform and only UI objects a RectTransform;
            // here every object, and so every copy, gets a RectTransform.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            if (!asset) Engine.roots.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => mActive;
        public bool activeInHierarchy => mActive && !destroyed && (transform.parent == null ? !isAsset && Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        internal void SetActiveSilently(bool value) => mActive = value;
        public void SetActive(bool value)
        {
            if (mActive == value) return;
            mActive = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>The first active object of that name in the scene, or null.</summary>
        public static GameObject Find(string name)
        {
            // Unity's GameObject.Find treats a name containing '/' as a path down the hierarchy;
            // here the whole string must equal one object's name.
            foreach (var r in Engine.roots.ToList())
                foreach (var t in r.transform.SelfAndBelow())
                    if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
            return null;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Unity calls OnDisable and then OnDestroy on each destroyed behaviour; here only
            // OnDisable is sent, through SetLive, and OnDestroy never is.
            foreach (var t in transform.SelfAndBelow().ToList())
                foreach (var c in t.gameObject.components.ToList()) Engine.SetLive(c, false);
            foreach (var t in transform.SelfAndBelow().ToList())
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
            Engine.roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void DestroyNow()
        {
            // Unity refuses to destroy a Transform and logs an error; here destroying one destroys
            // the whole object.
            if (this is Transform) { gameObject.DestroyNow(); return; }
            Engine.SetLive(this, false);
            destroyed = true;
            gameObject.components.Remove(this);
        }

        /// <summary>Copy made for Instantiate; runtime listeners and delegates are not copied.</summary>
        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }

        /// <summary>After a whole tree is copied: fields pointing into the source tree point into the copy.</summary>
        internal virtual void Remap(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(this, null);
                    else if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) f.SetValue(this, Activator.CreateInstance(f.FieldType));
                    else if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(this) is Object o && map.TryGetValue(o, out var n)) f.SetValue(this, n);
                }
        }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled { get => mEnabled; set { if (mEnabled == value) return; mEnabled = value; Engine.Refresh(gameObject); } }
        public bool isActiveAndEnabled => mEnabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        /// <summary>
        /// The project's behaviours are copied as Unity serializes them: a fresh instance given the
        /// public fields (lists copied); private state starts anew.
        /// </summary>
        internal override Component CloneFor(GameObject owner)
        {
            if (GetType().Assembly == typeof(MonoBehaviour).Assembly)
            {
                var m = (MonoBehaviour)base.CloneFor(owner);
                m.awoken = m.live = m.started = false;
                m.invokes = new List<(string, float)>();
                return m;
            }
            // Unity also copies private fields marked SerializeField and leaves public fields of
            // types it cannot serialize, such as dictionaries, unset; here every public field is
            // copied and no private one, with generic lists copied one level deep and other values
            // shared.
            var c = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
            c.gameObject = owner;
            c.enabled = enabled;
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(this);
                    if (v is System.Collections.IList list && f.FieldType.IsGenericType) v = Activator.CreateInstance(f.FieldType, list);
                    f.SetValue(c, v);
                }
            return c;
        }

        internal List<(string method, float at)> invokes = new List<(string, float)>();
        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time));

        /// <summary>Calls a lifecycle or message method, private ones included, declared by the most derived type that has one.</summary>
        internal void Send(string method, params object[] args)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    try { m.Invoke(this, args); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                    return;
                }
            }
        }
    }

    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Quaternion mRotation = Quaternion.identity;
        Vector3 mEuler;

        public Transform parent { get => mParent; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        public Quaternion localRotation { get => mRotation; set { mRotation = value; mEuler = value.eulerAngles; } }
        /// <summary>Reads back in [0, 360), so -30 reads 330.</summary>
        public Vector3 localEulerAngles
        {
            get => mEuler;
            set { mEuler = new Vector3(Mathf.Repeat360(value.x), Mathf.Repeat360(value.y), Mathf.Repeat360(value.z)); mRotation = Quaternion.Euler(value); }
        }

        public Quaternion rotation
        {
            get => mParent == null ? mRotation : mParent.rotation * mRotation;
            set => localRotation = mParent == null ? value : mParent.rotation.Inverse() * value;
        }
        public Vector3 lossyScale => mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);
        public Vector3 position
        {
            get => mParent == null ? localPosition : mParent.TransformPoint(localPosition);
            set => localPosition = mParent == null ? value : mParent.InverseTransformPoint(value);
        }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = rotation.Inverse() * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (mParent != null) mParent.children.Remove(this); else Engine.roots.Remove(gameObject);
            mParent = p;
            if (p != null) p.children.Add(this); else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            Engine.Refresh(gameObject);
        }

        /// <summary>
        /// Unity also reorders root objects within the scene; here a root keeps its place.
        /// </summary>
        public void SetAsFirstSibling() { if (mParent == null) return; mParent.children.Remove(this); mParent.children.Insert(0, this); }

        /// <summary>A direct child by name, or a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>Turns +z towards the target, as Unity's LookAt does.</summary>
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);

        internal IEnumerable<Transform> SelfAndBelow()
        {
            yield return this;
            foreach (var c in children.ToList())
                foreach (var d in c.SelfAndBelow()) yield return d;
        }
    }

    /// <summary>anchoredPosition is localPosition's x and y; the pivot is the centre.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => new Vector2(localPosition.x, localPosition.y); set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    /// <summary>The scene and its frame loop: lifecycle calls, Invoke timers, tweens and deferred destruction.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        /// <summary>Per-frame work of other stand-ins (tweens).</summary>
        public static event Action FrameUpdate;

        static IEnumerable<MonoBehaviour> AllBehaviours() =>
            roots.ToList().SelectMany(r => r.transform.SelfAndBelow()).SelectMany(t => t.gameObject.components.ToList()).OfType<MonoBehaviour>();

        /// <summary>Brings every behaviour below go in step with its object's activity: Awake when first active, OnEnable and OnDisable on each change.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (var t in go.transform.SelfAndBelow().ToList())
                foreach (var c in t.gameObject.components.ToList())
                    if (c is MonoBehaviour mb) SetLive(mb, mb.isActiveAndEnabled);
        }

        internal static void SetLive(Component c, bool live)
        {
            if (!(c is MonoBehaviour mb) || mb.live == live || mb.destroyed) return;
            if (live && !mb.awoken)
            {
                mb.awoken = true;
                mb.Send("Awake");
                if (!mb.isActiveAndEnabled) return;
            }
            mb.live = live;
            mb.Send(live ? "OnEnable" : "OnDisable");
        }

        /// <summary>Copies the tree as an asset, its fields pointing into the copy; map takes each original to its copy.</summary>
        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject copy = CloneNode(src, map);
            foreach (var t in copy.transform.SelfAndBelow())
                foreach (var c in t.gameObject.components.Skip(1)) c.Remap(map);
            return copy;
        }

        static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.name, true) { tag = src.tag };
            copy.SetActiveSilently(src.activeSelf);
            map[src] = copy;
            var t = (RectTransform)copy.transform;
            var st = src.transform;
            t.localPosition = st.localPosition; t.localScale = st.localScale; t.localRotation = st.localRotation;
            t.localEulerAngles = st.localEulerAngles;
            if (st is RectTransform rs) t.sizeDelta = rs.sizeDelta;
            map[st] = t;
            foreach (var c in src.components.Skip(1))
            {
                var cc = c.CloneFor(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var ch in st.children)
            {
                var cg = CloneNode(ch.gameObject, map);
                cg.transform.mParent = t;
                t.children.Add(cg.transform);
            }
            return copy;
        }

        /// <summary>One frame: Start for new behaviours, Update, due Invokes, tweens, then the frame's destructions.</summary>
        public static void RunFrame()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var fresh = AllBehaviours().Where(b => b.live && !b.started).ToList();
                if (fresh.Count == 0) break;
                foreach (var b in fresh) if (b.live && !b.started) { b.started = true; b.Send("Start"); }
            }
            // Unity also sends FixedUpdate and LateUpdate each frame; here only Start and Update
            // are sent.
            foreach (var b in AllBehaviours().ToList()) if (b.live && b.started) b.Send("Update");
            foreach (var b in AllBehaviours().ToList())
                foreach (var inv in b.invokes.Where(i => i.at <= Time.time + 1e-6f).ToList())
                {
                    b.invokes.Remove(inv);
                    // Unity still runs a due Invoke on a disabled behaviour; here one that comes
                    // due while the behaviour is not live is removed without being called.
                    if (b.live) b.Send(inv.method);
                }
            FrameUpdate?.Invoke();
            Time.time += Time.deltaTime;
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                o.DestroyNow();
            }
        }

        /// <summary>Empties the scene (used between tests).</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToList()) r.DestroyNow();
            roots.Clear();
            destroyQueue.Clear();
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Unity's deltaTime follows the real length of each frame; here every frame lasts exactly
        /// one sixtieth of a second, and time moves only when RunFrame adds it.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Out.WriteLine(message);
        public static void LogError(object message) => Host.Out.WriteLine("Error: " + message);
        /// <summary>
        /// Unity's console also keeps the stack trace; here only the exception's type name and
        /// message are written.
        /// </summary>
        public static void LogException(Exception e) => Host.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
        /// <summary>
        /// Unity draws this line in the Scene view; here the call does nothing.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
    }
}
