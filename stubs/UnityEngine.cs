// Stand-in for the Unity engine's object model (UnityEngine): objects, components, transforms and the
// script lifecycle. Unity itself is not here; Host runs the frames that Unity's player loop would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Header : Attribute
    {
        /// <summary>
        /// The header text is discarded here; Unity's HeaderAttribute keeps it in its header field.
        /// </summary>
        public Header(string header)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// Settable here and "." by default; Unity's persistentDataPath is read-only and names a
        /// per-user folder chosen by the platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = ".";
    }

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (Dead(a) && Dead(b));

        public static bool operator !=(Object a, Object b) => !(a == b);

        static bool Dead(Object o) => o is null || o.destroyed;

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace = false) where T : Object
            => Clone(original, t => t.SetParent(parent, instantiateInWorldSpace));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, t =>
            {
                t.SetParent(parent, false);
                t.position = position;
                t.rotation = rotation;
            });
        }

        /// <summary>
        /// Copies the object, its children and components with their fields as they stand; the copy
        /// wakes once placed.
        /// </summary>
        static T Clone<T>(T original, Action<Transform> place) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Copy(source);
            copy.activeSelf = false;
            place(copy.transform);
            copy.SetActive(source.activeSelf);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        static GameObject Copy(GameObject source)
        {
            var go = new GameObject(source.name) { activeSelf = source.activeSelf };
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.rotation = source.transform.rotation;
            foreach (var c in source.components.Skip(1))
            {
                // Every field is copied shallowly here, and references into the copied hierarchy
                // still reach the original; Unity copies serialized fields only and points such
                // references at the copies.
                var n = (Component)c.MemberwiseClone();
                n.gameObject = go;
                if (n is MonoBehaviour m)
                {
                    m.awoken = m.started = false;
                }
                go.components.Add(n);
            }
            foreach (var child in source.transform.children)
            {
                Copy(child.gameObject).transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>
        /// Takes only a GameObject here and destroys it at once, without OnDisable or OnDestroy;
        /// Unity accepts any Object, sends those messages and delays destruction until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            go.destroyed = true;
            go.components.ForEach(x => x.destroyed = true);
            go.transform.SetParent(null);
            Host.objects.Remove(go);
        }

        /// <summary>
        /// Does nothing here; Unity moves the root object into a scene that is kept when other
        /// scenes load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy)
            {
                c.Activate();
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // Switching an object off sends no OnDisable here, unlike Unity.
            var was = activeInHierarchy;
            activeSelf = value;
            Wake(this, was);
        }

        /// <summary>
        /// Wakes a hierarchy that has just become active: Awake the first time, OnEnable each time.
        /// </summary>
        internal static void Wake(GameObject go, bool wasActive)
        {
            if (wasActive || !go.activeInHierarchy)
            {
                return;
            }
            foreach (var c in go.components.ToArray())
            {
                if (!c.destroyed && go.activeInHierarchy)
                {
                    c.Activate();
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                Wake(child.gameObject, false);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            GetComponentsInChildren(list);
            return list.ToArray();
        }

        /// <summary>
        /// This object and its descendants; a descendant whose own active flag is off is skipped with
        /// its children.
        /// </summary>
        public void GetComponentsInChildren<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(gameObject.components.OfType<T>());
            foreach (var child in transform.children.Where(x => x.gameObject.activeSelf))
            {
                results.AddRange(child.GetComponentsInChildren<T>());
            }
        }

        internal virtual void Activate()
        {
        }

        internal virtual void Tick(float deltaTime)
        {
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Begin()
        {
            if (!started)
            {
                started = true;
                Call("Start");
            }
        }

        internal override void Tick(float deltaTime) => Call("Update");

        /// <summary>
        /// Calls a method without parameters by name, as Unity calls messages and animation events.
        /// </summary>
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // World position here is the sum of local positions up the chain; Unity also applies
            // each parent's rotation and scale.
            get => (parent is null ? Vector3.zero : parent.position) + localPosition;
            set => localPosition = value - (parent is null ? Vector3.zero : parent.position);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var pos = position;
            var wasActive = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
            }
            GameObject.Wake(gameObject, wasActive);
        }

        /// <summary>
        /// Matches a direct child by exact name only; Unity's Transform.Find also accepts a
        /// slash-separated path.
        /// </summary>
        public Transform FindChild(string childName) => children.Find(c => c.name == childName);
    }

    /// <summary>
    /// The host's part, not Unity's API: runs frames as Unity's player loop would and clears the scene.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// One frame: Start where due, Update, then animators, particle systems, clocks and tweens.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Each(c => (c as MonoBehaviour)?.Begin());
            Each(c => c.Tick(deltaTime));
            Chronos.Timeline.Advance(deltaTime);
            DG.Tweening.DOTween.Advance(deltaTime);
        }

        static void Each(Action<Component> action)
        {
            foreach (var c in objects.ToArray().SelectMany(go => go.components.ToArray()))
            {
                if (!c.destroyed && c.gameObject.activeInHierarchy)
                {
                    action(c);
                }
            }
        }

        /// <summary>
        /// Sets a serialized field as a scene file would, before the object wakes.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static void Clear()
        {
            objects.Where(x => x.transform.parent is null).ToList().ForEach(Object.Destroy);
            Chronos.Timeline.clocks.Clear();
            DG.Tweening.DOTween.sequences.Clear();
            UnityEngine.Purchasing.StoreController.paid = false;
        }
    }
}
