// Stand-in for the game engine (UnityEngine): objects, components and behaviours.
// A plain replacement that lets the game's scripts run; no rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.IsDestroyed;
        }

        internal virtual bool IsDestroyed { get { return destroyed; } }

        public static GameObject Instantiate(GameObject original)
        {
            return original.Clone(null);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// This stub only stores the flag. Unity also calls OnEnable or OnDisable on the object's
        /// behaviours when the active state changes.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.name == name && g.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent r in typeof(T).GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.type) == null) Add((Component)Activator.CreateInstance(r.type));
            return (T)Add(new T());
        }

        Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Here inactive objects still receive the message, and a missing receiver passes silently.
        /// Unity sends nothing to inactive objects and reports an error when no method takes the
        /// message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
                if (!(c is Transform)) copy.Add(c.Copy());
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Clone(copy.transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal override bool IsDestroyed { get { return gameObject == null || gameObject.destroyed; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component Copy()
        {
            // This is a shallow copy, so a cloned behaviour keeps its awoken and started flags and
            // gets no Awake or Start of its own. Its references also still point at the original's
            // objects, whereas Unity remaps references within the copied hierarchy and calls Awake
            // on the clone.
            Component c = (Component)MemberwiseClone();
            c.gameObject = null;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.Start(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int lastFrame = -1;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
