// Stand-in for the Unity engine, written from the calls in src/: objects, components, the scene and
// the frame loop that runs the scripts. It is not Unity; it does only what these scripts ask of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original) => ((GameObject)original).Clone(null);

        /// <summary>
        /// Unity's Destroy takes any Object, a component too. This one takes only a GameObject and
        /// just marks it, and RunFrame removes it from the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj) => obj.destroyed = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type) =>
            GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool gone => destroyed || transform.parent != null && transform.parent.gameObject.gone;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a script as soon as it is added to an active object. Here Awake
            // is never sent, and nothing runs until RunFrame sends Start.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity's GameObject.Find also takes a path with "/" separators. This one matches the
        /// exact name only.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.components.AddRange(components.Skip(1).Select(c => c.CopyTo(copy)));
            foreach (var child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // Unity also applies the parent's rotation and scale. Here a child's world position is
            // only its parent's position plus localPosition.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, PlayerLoop.Any).Invoke(this, null));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) PlayerLoop.routines.Add((this, routine, PlayerLoop.frame));
        }
    }

    public class WaitForSeconds
    {
        internal float left;
        public WaitForSeconds(float seconds) => left = seconds;
    }

    public class WaitUntil
    {
        internal Func<bool> done;
        public WaitUntil(Func<bool> predicate) => done = predicate;
    }

    /// <summary>The part of the Unity player that runs the scripts, one frame a call.</summary>
    public static class PlayerLoop
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        internal static int frame;
        static HashSet<string> logged = new HashSet<string>();

        /// <summary>Runs one frame; true when it ended by loading a scene.</summary>
        public static bool RunFrame(float step)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            var live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var b in live)
                if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in live) if (b.started && Runs(b)) Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.frame == frame) continue;
                if (r.owner.gameObject.gone || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (r.routine.Current is WaitForSeconds w && (w.left -= Time.deltaTime) > 0) continue;
                if (r.routine.Current is WaitUntil u && !u.done()) continue;
                bool more = false;
                Safe(r.owner, () => more = r.routine.MoveNext());
                if (!more) routines.Remove(r);
            }
            foreach (var b in live) if (b.started && Runs(b)) Send(b, "LateUpdate");
            // Bodies move by velocity alone. Unity's Rigidbody falls under gravity by default, but
            // here nothing pulls bodies down or checks collisions.
            foreach (var body in Object.FindObjectsOfType<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
            foreach (var g in GameObject.scene.Where(g => g.gone).ToList())
            {
                GameObject.scene.Remove(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            Input.mouseDown = false;
            if (SceneManagement.SceneManager.pending is string name)
            {
                SceneManagement.SceneManager.pending = null;
                GameObject.scene.Clear();
                routines.Clear();
                Application.loadedLevelName = name;
                SceneManagement.SceneManager.sceneBuilder(name);
                return true;
            }
            return false;
        }

        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.gone;

        static void Send(MonoBehaviour b, string message)
        {
            var method = b.GetType().GetMethod(message, Any, Type.EmptyTypes);
            if (method != null) Safe(b, () => method.Invoke(b, null));
        }

        // As in Unity, a script's exception is logged and the frame goes on; each message is printed once.
        static void Safe(MonoBehaviour b, Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException ? e.InnerException : e;
                var message = $"{cause.GetType().Name}: {cause.Message} ({b.GetType().Name})";
                // Unity logs an error every time it is thrown. Here a repeated message, with the
                // same type, text and script, is printed only once.
                if (logged.Add(message)) Debug.LogError(message);
            }
        }
    }
}
