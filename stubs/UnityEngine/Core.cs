// Stand-in for Unity's engine API (not Unity itself): objects, components, the transform
// hierarchy and MonoBehaviour with its messages, Invoke and coroutines, as Unity documents them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string nameValue;
        internal bool destroyed;

        public virtual string name { get => nameValue; set => nameValue = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Returns the bare name, while Unity's ToString appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Clones a whole hierarchy (or a component's object) and returns the clone.</summary>
        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only GameObjects and components clone here; a ScriptableObject fails the cast to
            // Component, unlike Unity, which copies it.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = Cloner.Clone(source, parent);
            if (original is GameObject) return (T)(Object)clone;
            return (T)(Object)clone.GetComponent(original.GetType());
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Host.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public class ScriptableObject : Object { }

    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        /// <summary>A prefab or other asset: never part of a scene and never sent messages.</summary>
        internal bool asset;
        internal bool kept;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.Created(this);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;

        internal bool InScene => !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.InScene);

        public bool activeInHierarchy => activeSelfValue && InScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) b.Refresh();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
        public Quaternion rotation => parentValue == null ? localRotation : parentValue.rotation * localRotation;

        /// <summary>World position: the parent's position plus the local position in the parent's scale.</summary>
        public Vector3 position
        {
            // Parent rotation is not applied, unlike Unity; e.g. parent at the origin turned 90°
            // about y and child local (1,0,0) gives (1,0,0) here, (0,0,-1) in Unity.
            get => parentValue == null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition);
            set => localPosition = parentValue == null ? value : Unscale(value - parentValue.position, parentValue.lossyScale);
        }

        static Vector3 Unscale(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Vector3 worldScale = lossyScale;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            // Position and scale are kept in world space, but localRotation is left as is, so
            // world rotation changes under a rotated parent, whereas Unity keeps it.
            if (worldPositionStays)
            {
                localScale = p == null ? worldScale : Unscale(worldScale, p.lossyScale);
                position = world;
            }
            Host.Refresh(gameObject);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            // Only turns about one axis at a time are asked for: the vector's length is the angle.
            Quaternion q = Quaternion.AngleAxis(eulers.magnitude, eulers);
            localRotation = relativeTo == Space.World ? q * localRotation : localRotation * q;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            localRotation = q * localRotation;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Reads and writes localPosition directly, ignoring anchors and pivot, unlike Unity, where
        /// anchoredPosition is relative to the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledValue = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => enabledValue;
            set { enabledValue = value; Refresh(); }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object enters or leaves the live scene.</summary>
        internal void Refresh()
        {
            if (Host.building) return;
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
            }
            bool now = active && enabledValue && !destroyed;
            if (now == live) return;
            live = now;
            // Leaving the live state drops every coroutine even when only enabled is set false;
            // Unity stops coroutines on deactivating the GameObject but keeps them running on a
            // merely disabled component.
            if (now)
            {
                Host.Send(this, "OnEnable");
            }
            else
            {
                (this as MonoBehaviour)?.coroutines.Clear();
                Host.Send(this, "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal string name;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<(string method, double at)> invokes = new List<(string, double)>();

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.timeDouble + time));

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.Find(GetType(), methodName);
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Run(methodName, routine);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Run(null, routine);

        Coroutine Run(string methodName, IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { name = methodName, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        public void StopCoroutine(string methodName) => coroutines.RemoveAll(c => c.name == methodName);

        /// <summary>Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else one frame.</summary>
        internal void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = Host.frame;
            // A yielded Coroutine or IEnumerator resumes after one frame here instead of waiting
            // for it to finish as in Unity.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.timeDouble + w.seconds : 0;
        }
    }
}
