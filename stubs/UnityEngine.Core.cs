// Stand-in for the Unity engine's core (UnityEngine): objects, game objects, components and
// transforms in a named hierarchy with active state, cloning, destruction and lookup, plus the
// value types, time, input and coroutines the plug-in uses. It does the engine's work on its own
// objects; StandIn.Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Il2CppInterop.Runtime.InteropTypes.Arrays;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Object : Il2CppSystem.Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public HideFlags hideFlags { get; set; }

        private static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => $"{name} ({GetType().Name})";

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, default, default);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Clone(original, parent, true, position, rotation);

        private static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            // CopyTree builds the copies without Attach, so no copied component gets Awake here;
            // Unity runs Awake on the components of the new instance's active objects.
            GameObject copy = source.CopyTree(map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            foreach (Object o in map.Values)
                if (o is Component component)
                    component.RemapReferences(map);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                StandIn.Engine.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            if (obj is Transform)
                throw new InvalidOperationException("Destroying the transform component is not permitted.");
            obj.DestroyNow();
        }

        internal virtual void DestroyNow() => destroyed = true;

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null)
                go.transform.root.gameObject.scene = Scene.DontDestroyOnLoad;
        }

        public static Il2CppArrayBase<T> FindObjectsOfType<T>() where T : Object
            => new Il2CppReferenceArray<T>(GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.Where(x => x is not Behaviour b || b.enabled)).OfType<T>().ToArray());
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal readonly List<Component> components = new();
        private bool selfActive = true;
        internal Scene scene;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            scene = SceneManager.active;
            Attach(new Transform());
            all.Add(this);
        }

        private GameObject(bool _) { }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted here; Unity throws when the tag is not defined in the project's
        /// tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => selfActive;

        public bool activeInHierarchy => selfActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value)
                return;
            var before = ActiveComponents();
            selfActive = value;
            StandIn.Engine.NotifyActivation(before, ActiveComponents());
        }

        internal List<Component> ActiveComponents() => activeInHierarchy
            ? transform.Walk().SelectMany(t => t.gameObject.components)
                .Where(c => (c is not Behaviour b || b.enabled) && c.gameObject.activeInHierarchy).ToList()
            : new List<Component>();

        internal T Attach<T>(T component) where T : Component
        {
            component.go = this;
            components.Add(component);
            component.Awake();
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
                return transform.ToRect();
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            if (activeInHierarchy)
                component.OnEnableInternal();
            return component;
        }

        public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T && !c.destroyed) as T;

        /// <summary>Searches this object, then its children depth first; inactive children only when asked.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class
            => transform.Walk(includeInactive, true).Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null);

        public Il2CppArrayBase<T> GetComponentsInChildren<T>(bool includeInactive = false) where T : class
            => new Il2CppArrayBase<T>(transform.Walk(includeInactive, true)
                .SelectMany(t => t.gameObject.components.Where(c => !c.destroyed).OfType<T>()).ToArray());

        /// <summary>Finds an active object by name, or by a path of names whose first part may be any object.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in all.Where(g => !g.destroyed && g.activeInHierarchy && g.name == parts[0])
                         .OrderBy(g => g.transform.parent is null ? 0 : 1).ToList())
            {
                if (name.StartsWith("/") && go.transform.parent is not null)
                    continue;
                Transform found = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                if (found != null && found.gameObject.activeInHierarchy)
                    return found.gameObject;
            }
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = Mesh.Primitive(type);
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            // Only Cube gets a collider here; Unity also gives Sphere a sphere collider, Capsule
            // and Cylinder capsule colliders, and Plane and Quad mesh colliders.
            if (type == PrimitiveType.Cube)
                go.AddComponent<BoxCollider>();
            return go;
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(true) { name = name, tag = tag, hideFlags = hideFlags, selfActive = selfActive, scene = SceneManager.active };
            map[this] = copy;
            foreach (Component c in components.Where(c => !c.destroyed))
            {
                Component cc = c.CloneComponent();
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            all.Add(copy);
            foreach (Transform child in transform.children.ToList())
            {
                GameObject childCopy = child.gameObject.CopyTree(map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyNow();
            var before = ActiveComponents();
            transform.parent?.children.Remove(transform);
            foreach (Component c in components)
                c.destroyed = true;
            destroyed = true;
            all.Remove(this);
            StandIn.Engine.NotifyActivation(before, new List<Component>());
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go?.transform;

        public override string name { get => go.name; set => go.name = value; }

        internal virtual void Awake() { }

        internal virtual void OnEnableInternal() { }

        internal virtual void OnDisableInternal() { }

        internal virtual Component CloneComponent() => (Component)MemberwiseClone();

        /// <summary>Points references into the cloned hierarchy at their copies, and gives each event its own listener list.</summary>
        internal virtual void RemapReferences(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(this);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(this, mapped);
                    else if (value is Events.UnityEventBase e)
                        f.SetValue(this, e.Copy());
                }
        }

        internal override void DestroyNow()
        {
            if (go != null && go.activeInHierarchy && (this is not Behaviour b || b.enabled))
                OnDisableInternal();
            destroyed = true;
            go?.components.Remove(this);
        }

        public T GetComponent<T>() where T : class => go.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class => go.GetComponentInChildren<T>(includeInactive);

        public Il2CppArrayBase<T> GetComponentsInChildren<T>(bool includeInactive = false) where T : class => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        internal override Component CloneComponent()
        {
            var copy = (Transform)base.CloneComponent();
            typeof(Transform).GetField(nameof(children), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, new List<Transform>());
            copy.parentTransform = null;
            return copy;
        }

        internal override void RemapReferences(Dictionary<Object, Object> map) { }

        internal RectTransform ToRect()
        {
            if (this is RectTransform rect)
                return rect;
            rect = new RectTransform { localPosition = localPosition, localRotation = localRotation, localScale = localScale, go = go, parentTransform = parentTransform };
            rect.children.AddRange(children);
            foreach (Transform child in children)
                child.parentTransform = rect;
            if (parentTransform != null)
                parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
            go.components[0] = rect;
            destroyed = true;
            return rect;
        }

        internal IEnumerable<Transform> Walk(bool includeInactive = true, bool self = false)
        {
            if (!includeInactive && !self && !gameObject.activeSelf)
                yield break;
            yield return this;
            foreach (Transform child in children.ToList())
                foreach (Transform t in child.Walk(includeInactive))
                    yield return t;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public Transform root => parentTransform is null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            var before = gameObject.ActiveComponents();
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (p is not null)
                gameObject.scene = p.gameObject.scene;
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p is null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            StandIn.Engine.NotifyActivation(before, gameObject.ActiveComponents());
        }

        private static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current is null)
                    return null;
            }
            return current;
        }

        public int GetSiblingIndex() => parentTransform?.children.IndexOf(this) ?? 0;

        public void SetSiblingIndex(int index)
        {
            if (parentTransform is null)
                return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Clamp(index, 0, parentTransform.children.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform is null) { localPosition = value; return; }
                Vector3 d = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                bool active = go != null && go.activeInHierarchy;
                isEnabled = value;
                if (active && value) OnEnableInternal();
                if (active && !value) OnDisableInternal();
            }
        }

        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;


        /// <summary>
        /// Starts even when the object is inactive here; Unity logs an error and does not start a
        /// coroutine on an inactive game object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            StandIn.Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    /// <summary>A running routine: yield null waits a frame, a yielded IEnumerator runs to its end first.</summary>
    public sealed class Coroutine
    {
        private readonly Stack<IEnumerator> stack = new();
        internal readonly MonoBehaviour owner;
        internal bool done;
        internal int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Step()
        {
            steppedFrame = StandIn.Engine.FrameCount;
            waitingFor = null;
            while (!done)
            {
                if (owner.destroyed) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    done = true;
                    Debug.LogException(e);
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (top.Current is Coroutine other && !other.done)
                    waitingFor = other;
                // Any yielded value other than an unfinished Coroutine, such as a WaitForSeconds,
                // only waits a frame here, while Unity waits by the rules of that yield
                // instruction.
                return;
            }
        }

        internal Coroutine waitingFor;
    }

    public static class Debug
    {
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;

        public static float unscaledDeltaTime { get; internal set; } = 1f / 60f;
    }

    public static class Input
    {
        internal static readonly HashSet<int> buttonsDown = new();
        internal static readonly Dictionary<string, float> axes = new();

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static class Random
    {
        private static readonly System.Random random = new();

        /// <summary>
        /// Uses System.Random, which throws when minInclusive is greater than maxExclusive; Unity
        /// swaps the two bounds instead.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);

        public static float Max(float a, float b) => Math.Max(a, b);

        public static float Abs(float f) => Math.Abs(f);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new(0f, 0f, 0f);
        public static Vector3 one => new(1f, 1f, 1f);
        public static Vector3 up => new(0f, 1f, 0f);
        public static Vector3 right => new(1f, 0f, 0f);
        public static Vector3 forward => new(0f, 0f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// The squared-distance threshold is 1e-9 here, ten times Unity's 1e-10 (the square of its
        /// 1e-5 epsilon).
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-9f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public float sqrMagnitude => x * x + y * y + z * z;

        public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);

        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public static Vector4 zero => default;
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new(0f, 0f, 0f, 1f);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static bool operator ==(Quaternion a, Quaternion b) => Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.999999f;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

        public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float len = (float)Math.Sqrt(axis.sqrMagnitude);
            if (len == 0f)
                return identity;
            double half = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(half) / len;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>Rotates about z, then x, then y, as the engine does.</summary>
        public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public override bool Equals(object o) => o is Quaternion q && this == q;
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new(1f, 1f, 1f);
        public static Color black => new(0f, 0f, 0f);
        public static Color red => new(1f, 0f, 0f);
        public static Color green => new(0f, 1f, 0f);
        public static Color clear => new(0f, 0f, 0f, 0f);

        public static bool operator ==(Color x, Color y) => Math.Abs(x.r - y.r) + Math.Abs(x.g - y.g) + Math.Abs(x.b - y.b) + Math.Abs(x.a - y.a) < 1e-5f;
        public static bool operator !=(Color x, Color y) => !(x == y);

        public override bool Equals(object o) => o is Color c && this == c;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public static class ColorUtility
    {
        public static string ToHtmlStringRGB(Color c) => $"{To8(c.r):X2}{To8(c.g):X2}{To8(c.b):X2}";

        private static int To8(float v) => (int)Math.Round(Math.Clamp(v, 0f, 1f) * 255f);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public Vector2 position { get => new(x, y); set { x = value.x; y = value.y; } }

        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;

        public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
    }
}
