// Stand-in for the Unity engine API (UnityEngine): objects, game objects, components, behaviours.
// Only the members the game's scripts call; the frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    /// <summary>
    /// The type passed is ignored, so adding a component never adds the component it requires,
    /// unlike Unity, which adds it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    public class Object
    {
        static int nextId = 1;
        int id = nextId++;
        internal bool destroyed;
        string objectName = "";

        internal void NewIdentity() { id = nextId++; destroyed = false; }
        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        /// <summary>
        /// The delay t is ignored and the object goes to Engine.Destroy just as without one, unlike
        /// Unity, which waits t seconds first.
        /// </summary>
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Engine.Clone(original, null);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                found.AddRange(go.components.Where(type.IsInstanceOfType));
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, asset;
        /// <summary>
        /// A plain field that takes any string, and CompareTag only compares strings, unlike Unity,
        /// where setting or comparing a tag that is not defined raises an error.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Engine.AddRoot(this);
            foreach (Type t in types) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            Engine.SerializedDefaults(c);
            components.Add(c);
            if (activeInHierarchy) Engine.Activated(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                list.AddRange(components.OfType<T>());
                foreach (Transform child in transform) list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return list.ToArray();
        }

        public void SendMessage(string method) { SendMessage(method, null); }
        public void SendMessage(string method, object value)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) Engine.CallMethod(c, method, value);
        }

        /// <summary>An active object by name, or by a path of names from a root ("a/b").</summary>
        public static GameObject Find(string name) { return Engine.Find(name, activeOnly: true); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.ActiveObjects().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        GameObject owner;
        internal virtual void Attach(GameObject go) { owner = go; }
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string t) { return owner.tag == t; }
        public void SendMessage(string method) { owner.SendMessage(method); }
        public void SendMessage(string method, object value) { owner.SendMessage(method, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && gameObject.activeInHierarchy) Engine.Activated(gameObject);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal MonoBehaviour owner;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void Invoke(string method, float time) { Engine.Invoke(this, method, time); }
        public static void print(object message) { Debug.Log(message); }
    }
}
