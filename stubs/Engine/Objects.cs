// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components and
// scripts. The engine itself is not rebuilt; this runs the scripts' messages as the engine would.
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
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj) { if (obj) EngineLoop.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject clone = source.CloneTree(parent);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.Activate(null);
            return original is GameObject ? clone as T : clone.components[source.components.IndexOf(original as Component)] as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Instantiate(original, position, rotation, null);

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        private bool active = true;
        public string tag = "Untagged";
        public int layer;

        /// <summary>
        /// Every object gets a RectTransform here; in Unity a new GameObject gets a plain
        /// Transform.
        /// </summary>
        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Add(new RectTransform()); // every object can be laid out as a UI element here
            all.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> before = transform.Tree().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList();
            active = value;
            if (value) Activate(before);
            else foreach (GameObject g in before.Where(g => !g.activeInHierarchy))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
                {
                    EngineLoop.StopCoroutines(b);
                    if (b.enabled) b.Disable();
                }
        }

        // Gives Awake and OnEnable to every script of the tree that has just become active.
        internal void Activate(List<GameObject> wereActive)
        {
            foreach (GameObject g in transform.Tree().Select(t => t.gameObject).ToList())
            {
                if (!g.activeInHierarchy || (wereActive != null && wereActive.Contains(g))) continue;
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) b.Wake();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Add(c);
            if (activeInHierarchy && c is MonoBehaviour b) b.Wake();
            return c;
        }

        private void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => transform.Tree().SelectMany(t => t.gameObject.components).OfType<T>().ToArray();

        /// <summary>
        /// Matches the whole name only; Unity's Find also accepts a path through parent objects.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that no object uses gives null here; Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        /// <summary>
        /// Objects with no method of that name are skipped silently; Unity's SendMessage logs an
        /// error by default when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        internal GameObject CloneTree(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, layer = layer, active = active };
            clone.transform.SetParent(parent, false);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            foreach (Component c in components.Skip(1)) clone.Add(c.Clone());
            foreach (Transform child in transform) child.gameObject.CloneTree(clone.transform);
            return clone;
        }

        // Removes the object and its children from the scene, as the end of a frame or a scene load does.
        internal void DestroyNow()
        {
            foreach (Transform t in transform.Tree().Reverse().ToList())
            {
                GameObject g = t.gameObject;
                if (g.destroyed) continue;
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.enabled)) b.Disable();
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) { b.Call("OnDestroy"); b.destroyed = true; }
                g.destroyed = true;
                all.Remove(g);
                EngineLoop.Drop(g);
            }
            transform.SetParent(null, true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        /// <summary>
        /// Fields are copied as they stand, so a reference to another part of the copied tree still
        /// points at the original; Unity's Instantiate redirects such references to the copies.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && gameObject.activeInHierarchy && b.awake)
                {
                    if (value) b.Call("OnEnable");
                    else b.Disable();
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal override Component Clone()
        {
            MonoBehaviour b = (MonoBehaviour)base.Clone();
            b.awake = b.started = false;
            return b;
        }

        internal void Wake()
        {
            if (!awake) { awake = true; Call("Awake"); }
            if (enabled && gameObject.activeInHierarchy && !destroyed) Call("OnEnable");
        }

        internal void Disable() => Call("OnDisable");

        // Calls a message or an invoked method by name, private ones included, as the engine does.
        internal object Call(string methodName, object arg = null)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName);
                if (m == null) continue;
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                try
                {
                    object result = m.Invoke(this, args);
                    if (result is IEnumerator routine) StartCoroutine(routine);
                    return result;
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return null;
        }

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineLoop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
    }

    public class UnassignedReferenceException : Exception
    {
        public UnassignedReferenceException(string message) : base(message) { }
    }
}
