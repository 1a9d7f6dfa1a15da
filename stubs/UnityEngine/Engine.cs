// Stand-in for the Unity engine's player loop: the scene's objects, Awake/Start/Update/OnGUI by
// name, coroutines, Invoke, Destroy at the end of the frame, scene switches, Instantiate and the
// input of the frame. The host program (host/) drives it frame by frame and builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame at a time scale of 1.</summary>
        public const float Step = 0.05f;
        /// <summary>Unscaled game time an asynchronous scene load takes.</summary>
        public const float AsyncLoadSeconds = 1f;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingAsync;
        static float pendingSince;
        static bool loading;

        /// <summary>Builds a scene by name; false when the host has no such scene.</summary>
        public static Func<string, bool> SceneBuilder;
        /// <summary>Tells what the screen shows, such as a scene that is not built here.</summary>
        public static Action<string> Say = Console.WriteLine;
        public static string LoadedScene { get; private set; } = "";
        /// <summary>The frame in which the last scene was built.</summary>
        public static int SceneFrame { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static int PendingRequests;

        internal static float time, unscaledTime, timeScale = 1;
        public static int frameCount { get; internal set; }
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
        internal static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3], mouseHeld = new bool[3];
        internal static Vector3 mousePosition;

        static Engine() { System.Net.Http.HttpClient.DefaultProxy = new WWW.Proxy(); }

        internal static void AddRoot(GameObject go) { if (!go.asset && !roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        /// <summary>Takes a prefab out of the scene: it is found by Resources.Load and Instantiate only.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            go.asset = true;
            roots.Remove(go);
            return go;
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToList()) Collect(r.transform, list, false);
            return list;
        }
        public static IEnumerable<GameObject> ActiveObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToList()) Collect(r.transform, list, true);
            return list;
        }
        static void Collect(Transform t, List<GameObject> list, bool activeOnly)
        {
            if (activeOnly && !t.gameObject.activeSelf) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children) Collect(c, list, activeOnly);
        }

        /// <summary>An object by name, or by a path from a root through names or, where
        /// <paramref name="indexes"/>, child indexes.</summary>
        public static GameObject Find(string name, bool activeOnly, bool indexes = false)
        {
            IEnumerable<GameObject> pool = activeOnly ? ActiveObjects() : AllObjects();
            if (!name.Contains('/')) return pool.FirstOrDefault(g => g.name == name);
            string[] parts = name.Split('/');
            foreach (GameObject root in roots.Where(r => r.name == parts[0] && (!activeOnly || r.activeSelf)))
            {
                Transform t = root.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    int index;
                    if (indexes && int.TryParse(parts[i], out index)) t = index < t.childCount ? t.GetChild(index) : null;
                    else t = t.children.Find(c => c.gameObject.name == parts[i]);
                    if (t != null && activeOnly && !t.gameObject.activeSelf) t = null;
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // ---- calls by name ----
        static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = m;
            return m;
        }

        public static bool HasMethod(object target, string name) { return Method(target.GetType(), name) != null; }

        /// <summary>Calls a method by name as the engine does: an exception is logged and the frame goes on.</summary>
        public static object CallMethod(object target, string name, object arg)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && target is MonoBehaviour mb && name != "StartCoroutine")
                    return mb.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        /// <summary>Runs an action as the engine runs an event handler: an exception is logged.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- activation and destruction ----
        internal static void Activated(GameObject go)
        {
            if (loading || go.asset || !go.activeInHierarchy || go.destroyed) return;
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.awoken)
                {
                    mb.awoken = true;
                    CallMethod(mb, "Awake", null);
                }
            }
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.enabled && go.activeInHierarchy) CallMethod(mb, "OnEnable", null);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activated(child.gameObject);
        }

        internal static void Destroy(Object obj) { if (obj && !toDestroy.Contains(obj)) toDestroy.Add(obj); }

        /// <summary>
        /// Destruction here calls only OnDestroy, and only on behaviours that have had Awake; Unity
        /// also calls OnDisable on enabled behaviours of active objects before OnDestroy.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                Transform t = go.transform;
                if (t.parent != null) t.parent.children.Remove(t);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb && mb.awoken) CallMethod(mb, "OnDestroy", null);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb && mb.awoken) CallMethod(mb, "OnDestroy", null);
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
            go.destroyed = true;
        }

        /// <summary>As the engine's serialization leaves them: inspector strings empty, lists and
        /// arrays empty rather than null.</summary>
        internal static void SerializedDefaults(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only strings, arrays and List<> fields are filled here. Unity also fills
                    // serialized fields of serializable class types with new instances, so such
                    // fields stay null in this stub but not in Unity.
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        // ---- Instantiate ----
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is Component comp)
            {
                var copyGo = (GameObject)Clone(comp.gameObject, parent);
                return copyGo.components[comp.gameObject.components.IndexOf(comp)];
            }
            var source = (GameObject)original;
            var map = new Dictionary<object, object>();
            var wasLoading = loading;
            loading = true;
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) Remap((Component)pair.Value, map);
            loading = wasLoading;
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            Activated(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.active = source.active;
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            map[source] = copy;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and unserialized ones included.
                // Unity's Instantiate carries over only serialized fields and leaves the rest at
                // their initial values. References that point into the copied tree are redirected
                // afterwards by Remap.
                var cc = (Component)memberwiseClone.Invoke(c, null);
                cc.NewIdentity();
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                cc.Attach(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                roots.Remove(cg);
                cg.transform.SetParentRaw(ct);
            }
            return copy;
        }

        static void Remap(Component copy, Dictionary<object, object> map)
        {
            for (Type t = copy.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v == null || f.IsInitOnly) continue;
                    object mapped;
                    if (map.TryGetValue(v, out mapped)) f.SetValue(copy, mapped);
                    else if (v is Events.UnityEventBase ev) f.SetValue(copy, ev.Copy());
                    else if (v is IList list && !(v is string) && f.FieldType.IsGenericType || v is Array)
                    {
                        var fresh = v is Array arr ? (IList)Array.CreateInstance(arr.GetType().GetElementType(), arr.Length) : (IList)Activator.CreateInstance(v.GetType());
                        var src = (IList)v;
                        for (int i = 0; i < src.Count; i++)
                        {
                            object e = src[i];
                            if (e != null && map.TryGetValue(e, out mapped)) e = mapped;
                            if (fresh.IsFixedSize) fresh[i] = e; else fresh.Add(e);
                        }
                        f.SetValue(copy, fresh);
                    }
                }
            }
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            co.waiting = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
                if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (current is WaitForSeconds w) co.waiting = time + w.seconds;
                else co.waiting = current ?? co;
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            object w = co.waiting;
            if (w == co) return true;
            if (w is float due) return time >= due;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation op) return op.isDone;
            if (w is Coroutine other) return other.done;
            return true;
        }


        internal static void Invoke(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, time + delay)); }

        // ---- scenes and quitting ----
        internal static AsyncOperation LoadScene(string name, bool async)
        {
            pendingScene = name;
            pendingSince = unscaledTime;
            pendingAsync = new AsyncOperation();
            if (!async) pendingAsync.progress = 0.9f;
            return pendingAsync;
        }

        /// <summary>Removes every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static bool SwitchTo(string name, Func<bool> build)
        {
            foreach (GameObject go in roots.Where(r => !r.keep).ToList()) DestroyNow(go);
            coroutines.RemoveAll(c => !c.owner);
            invokes.RemoveAll(i => !i.owner);
            LoadedScene = name;
            SceneFrame = frameCount;
            loading = true;
            bool built;
            try { built = build(); }
            finally { loading = false; }
            foreach (GameObject go in roots.ToList()) if (go.activeSelf) Activated(go);
            return built;
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (GameObject go in AllObjects())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) CallMethod(mb, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        /// <summary>Empties the world: every object, coroutine, pending load and input, and time.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) MarkDestroyed(go);
            roots.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            pendingScene = null; pendingAsync = null; LoadedScene = "";
            QuitRequested = false; time = unscaledTime = 0; timeScale = 1; frameCount = 0;
            ClearInput(); keysHeld.Clear();
            GUI.labels.Clear();
        }

        // ---- input ----
        public static void PressKey(KeyCode key) { keysDown.Add(key); keysHeld.Add(key); }
        public static void HoldKey(KeyCode key, bool held) { if (held) keysHeld.Add(key); else keysHeld.Remove(key); }
        public static void Click(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            mouseDown[0] = mouseHeld[0] = true;
        }
        static void ClearInput()
        {
            foreach (KeyCode k in keysDown) keysHeld.Remove(k);
            keysDown.Clear();
            for (int i = 0; i < 3; i++)
            {
                mouseUp[i] = mouseHeld[i];
                if (mouseDown[i]) mouseHeld[i] = false;
                mouseDown[i] = false;
            }
        }

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();
        }

        public static void Frame()
        {
            frameCount++;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b) { b.started = true; CallMethod(b, "Start", null); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b && b.isActiveAndEnabled) CallMethod(b, "Update", null);
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b && b.isActiveAndEnabled) CallMethod(b, "LateUpdate", null);

            // Coroutines resume after LateUpdate here. In Unity, those waiting on null or
            // WaitForSeconds resume after Update and before LateUpdate, so LateUpdate sees their
            // work in the same frame there but only in the next frame here.
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co)) Resume(co);
            }
            coroutines.RemoveAll(c => c.done);

            foreach (var inv in invokes.ToList())
            {
                if (!inv.owner) { invokes.Remove(inv); continue; }
                if (inv.due > time) continue;
                invokes.Remove(inv);
                CallMethod(inv.owner, inv.method, null);
            }

            GUI.labels.Clear();
            // OnGUI runs once per frame here, while Unity calls it several times a frame, once per
            // GUI event such as layout and repaint.
            foreach (MonoBehaviour b in Behaviours())
                if (b && b.isActiveAndEnabled && HasMethod(b, "OnGUI")) CallMethod(b, "OnGUI", null);

            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            ClearInput();
            // Game time advances by the fixed Step scaled by timeScale, unlike Unity, where each
            // frame's delta follows the real elapsed time; with timeScale 0.5, twenty frames add
            // 0.5 seconds of game time.
            time += Step * timeScale;
            unscaledTime += Step;

            if (pendingScene != null)
            {
                AsyncOperation op = pendingAsync;
                // Unlike Unity, where an asynchronous load takes as long as the scene needs,
                // progress here grows linearly with unscaled time and the scene is built once it
                // reaches 0.9, after AsyncLoadSeconds; a synchronous load starts at 0.9 and so
                // builds at the end of the frame that requested it.
                op.progress = Math.Max(op.progress, Math.Min(0.9f, 0.9f * (unscaledTime - pendingSince) / AsyncLoadSeconds));
                if (op.progress >= 0.9f)
                {
                    string name = pendingScene;
                    pendingScene = null;
                    if (SceneBuilder == null || !SceneBuilder(name)) Say("Scene '" + name + "' is not built here.");
                    op.progress = 1;
                    op.isDone = true;
                }
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
