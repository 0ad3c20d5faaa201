// Stand-in for the Unity engine, the host that would load the game's scripts: its object model
// (Object, GameObject, Component, MonoBehaviour, Transform), its player loop and its scenes. Unity is
// not rebuilt; this plays its part plainly, with the members that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        private string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;

        /// A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object CopyFields() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original);

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which also sets the copy's
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Host.Clone(original);
            ((copy as GameObject)?.transform ?? ((Component)(Object)copy).transform).position = position;
            return copy;
        }

        /// <summary>
        /// Only a GameObject is destroyed here, and at once. Unity also destroys a component passed
        /// in, and it defers destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Host.Destroy(go);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        private bool m_active = true;

        public GameObject(string name) : this(name, true) { Attach(new Transform()); }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            m_active = active;
            Host.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => m_active;
        public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating here only awakes scripts not yet awoken. Unity also calls OnEnable on
        /// activation and OnDisable on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            m_active = value;
            if (value) Host.AwakeTree(this);
        }

        /// Adding a UI component turns the Transform into a RectTransform, as in Unity.
        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(UIBehaviour).IsAssignableFrom(typeof(T)) && !(transform is RectTransform)) UseRectTransform();
            T c = new T();
            Attach(c);
            if (c is MonoBehaviour mb) Host.Awake(mb);
            return c;
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        void UseRectTransform()
        {
            Transform old = transform;
            RectTransform rt = new RectTransform { go = this, localPosition = old.localPosition, localScale = old.localScale, localEulerAngles = old.localEulerAngles };
            rt.m_parent = old.m_parent;
            rt.m_children = old.m_children;
            if (!(old.m_parent is null)) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
            foreach (Transform child in rt.m_children) child.m_parent = rt;
            components[0] = rt;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// Calls the named method on every MonoBehaviour of this object.
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>()) received |= Host.Call(mb, methodName);
            // This stub prints a plain log line, whereas Unity, by default, logs a missing
            // receiver as an error.
            if (!received) Debug.Log(string.Format("SendMessage {0} has no receiver!", methodName));
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() => go.GetComponent<T>();

        /// This object's and its active children's components of type T.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.m_children) Collect(child, found);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag in this stub: changing it calls no OnEnable or OnDisable, as Unity would.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent => m_parent;
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];

        /// <summary>
        /// Only the parent's position is added here. Unity's world position also applies the
        /// parents' rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return m_parent is null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent is null ? value : value - m_parent.position; }
        }

        /// Keeps the world position, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            newParent?.m_children.Add(this);
            position = world;
            Host.AwakeTree(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
    }

    /// <summary>
    /// The player loop that Unity runs: the host registers its scene builders, then runs frames.
    /// </summary>
    public static class Host
    {
        public const float Step = 0.02f;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static double now;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Action> nextFrame = new List<Action>();
        static string pendingScene;
        static bool building;

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// The scene's objects that have no parent, in the order they were made.
        public static GameObject[] Roots => scene.Where(g => g.transform.parent == null).ToArray();

        internal static void LoadScene(string name) => pendingScene = name;
        internal static void NextFrame(Action action) => nextFrame.Add(action);

        /// One frame, with the given keys down: a scene load asked for, Start, Update, due invokes.
        public static void Frame(params KeyCode[] keysDown)
        {
            Input.down = new HashSet<KeyCode>(keysDown);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            // A frame here runs only Start, Update, due invokes and queued actions. Unity's player
            // loop also calls FixedUpdate, LateUpdate and coroutines, among others.
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject root in Roots) Behaviours(root.transform, live);
            foreach (MonoBehaviour mb in live)
            {
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in live) if (Runs(mb) && mb.started) Call(mb, "Update");
            foreach (Invocation inv in invokes.Where(i => i.due <= now + 1e-6).ToList())
            {
                if (inv.repeat < 0) invokes.Remove(inv);
                else inv.due += inv.repeat;
                if (!inv.target.destroyed) Call(inv.target, inv.method);
            }
            List<Action> actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (Action action in actions) Guard(action);
            now += Step;
            Input.down.Clear();
        }

        /// Runs an action as Unity runs a script's code: an exception is logged and play goes on.
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { LogException(e); }
        }

        static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Debug.Log(string.Format("{0}: {1} {2}", e.GetType().Name, e.Message, at));
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static void Behaviours(Transform t, List<MonoBehaviour> found)
        {
            found.AddRange(t.gameObject.GetComponents<MonoBehaviour>());
            foreach (Transform child in t.m_children.ToList()) Behaviours(child, found);
        }

        static void Load(string name)
        {
            // A name with no registered builder still clears the scene here. Unity instead logs an
            // error for a scene that is not in the build and keeps the current scene.
            foreach (GameObject go in Roots) Destroy(go);
            Action build;
            if (!builders.TryGetValue(name, out build))
            {
                Debug.Log("Loaded scene " + name + ": it is not in this code, so it is empty");
                return;
            }
            Debug.Log("Loaded scene " + name);
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in Roots) AwakeTree(go);
        }

        /// Calls a parameterless method, public or private, by name; false when there is none.
        internal static bool Call(MonoBehaviour mb, string method)
        {
            MethodInfo m;
            if (!methods.TryGetValue((mb.GetType(), method), out m))
            {
                for (Type t = mb.GetType(); m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(mb.GetType(), method)] = m;
            }
            if (m == null) return false;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (building || mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Awake(mb);
            foreach (Transform child in go.transform.m_children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = mb, method = method, due = now + time, repeat = repeat });
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.m_children.ToList()) Destroy(child.gameObject);
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) if (mb.awoken) Call(mb, "OnDestroy");
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            invokes.RemoveAll(i => ReferenceEquals(i.target.go, go));
            go.transform.m_parent?.m_children.Remove(go.transform);
            scene.Remove(go);
        }

        /// Copies a GameObject, or a component's GameObject, with its children and components.
        /// References into the copied hierarchy, in fields, lists and event listeners, point to the copies.
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().ToList())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsNotSerialized) f.SetValue(c, Remap(f.GetValue(c), map));
                    }
                }
            }
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.activeSelf);
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy = (Component)c.CopyFields();
                copy.go = go;
                if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
                if (copy is Transform t)
                {
                    t.m_parent = null;
                    t.m_children = new List<Transform>();
                }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_children)
            {
                Transform childCopy = CloneTree(child.gameObject, map).transform;
                childCopy.m_parent = go.transform;
                go.transform.m_children.Add(childCopy);
            }
            return go;
        }

        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is UnityEventBase e) return e.Copy(map);
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copyList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copyList.Add(Remap(item, map));
                return copyList;
            }
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// Scenes load at the next frame, built by the builder that the host registered under the name.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
        /// <summary>
        /// LoadSceneAsync returns nothing in this stub, unlike Unity, which returns an
        /// AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Host.LoadScene(sceneName);
    }
}
