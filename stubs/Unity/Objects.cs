// Stand-in for the Unity engine's objects (Object, GameObject, Component, Behaviour, MonoBehaviour), written for
// this project from its calls; not Unity's code. Messages, activation and destruction live in Scene.cs, copying in
// Instantiate.cs.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns. A destroyed object compares equal to null.</summary>
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public Object() { }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value ?? ""; }

        internal static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aDead = IsDead(a), bDead = IsDead(b);
            if (aDead || bDead) return aDead && bDead;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsDead(o); }

        // Same object, or null against a destroyed object. (Two distinct destroyed objects are not equal here, so
        // lists of objects keep removing the right item.)
        public override bool Equals(object other)
        {
            if (other == null) return destroyed;
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Copies the whole hierarchy of a GameObject (or of a component's GameObject) into the scene.</summary>
        public static T Instantiate<T>(T original) where T : Object { return Cloner.Instantiate(original, null); }

        /// <summary>As Instantiate(original), with the copy as the last child of parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Cloner.Instantiate(original, parent);
        }

        /// <summary>Destroys a GameObject (with its children) or a component at the end of the frame.</summary>
        public static void Destroy(Object obj) { SceneGraph.Destroy(obj); }
    }

    /// <summary>An object of the scene: a name, a transform (always a RectTransform here) and components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        internal bool active = true;
        /// <summary>False for Resources templates: they get no messages and are not found.</summary>
        internal bool inScene;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            rectTransform = new RectTransform();
            rectTransform.go = this;
            components.Add(rectTransform);
            if (inScene) SceneGraph.roots.Add(this);
        }

        public Transform transform { get { return rectTransform; } }

        /// <summary>The object itself.</summary>
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = rectTransform; t != null; t = t.parentT)
                    if (!t.go.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!inScene || destroyed) return;
            bool now = activeInHierarchy;
            if (now && !was) SceneGraph.Activate(this);
            else if (was && !now) SceneGraph.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the [RequireComponent] types first when missing; Awake/OnEnable at once when active.</summary>
        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return rectTransform;
            foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type required = ((RequireComponent)a).m_Type0;
                if (required != null && GetComponent(required) == null) AddComponent(required);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (inScene)
            {
                SceneGraph.live.Add(c);
                if (activeInHierarchy) SceneGraph.Wake(c);
            }
            return c;
        }

        /// <summary>First component that is a T (a class, a base class or an interface).</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T found) list.Add(found);
            return list.ToArray();
        }

        /// <summary>Self, then the descendants depth first; inactive objects are skipped.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            return InChildren<T>(this);
        }

        private static T InChildren<T>(GameObject g)
        {
            T found = g.GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in g.rectTransform.children)
            {
                if (!child.go.active) continue;
                found = InChildren<T>(child.go);
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Self, then the ancestors; objects not active in the hierarchy are skipped.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = rectTransform; t != null; t = t.parentT)
            {
                if (!t.go.activeInHierarchy) continue;
                T found = t.go.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// An active object of the scene by name, or by path ("a/b": a "b" whose parent is "a"; a leading '/' means
        /// the path starts at a root). Null when none.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool fromRoot = name[0] == '/';
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in SceneGraph.roots.ToArray())
            {
                GameObject found = FindIn(root, parts, fromRoot);
                if (found != null) return found;
            }
            return null;
        }

        private static GameObject FindIn(GameObject g, string[] parts, bool fromRoot)
        {
            if (g.destroyed || !g.active) return null;
            if (Matches(g, parts, fromRoot)) return g;
            foreach (Transform child in g.rectTransform.children.ToArray())
            {
                GameObject found = FindIn(child.go, parts, fromRoot);
                if (found != null) return found;
            }
            return null;
        }

        private static bool Matches(GameObject g, string[] parts, bool fromRoot)
        {
            Transform t = g.rectTransform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.go.name != parts[i]) return false;
                t = t.parentT;
            }
            return !fromRoot || t == null;
        }
    }

    /// <summary>Something attached to a GameObject; its name is the GameObject's.</summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;      // Awake sent
        internal bool onEnabled;   // OnEnable sent and no OnDisable since

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.rectTransform; } }

        internal override string GetName() { return go != null ? go.name : base.GetName(); }

        internal override void SetName(string value)
        {
            if (go != null) go.name = value;
            else base.SetName(value);
        }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T[] GetComponents<T>() { return go.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool started;
        internal bool startPending;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (go == null) return;
                if (value) SceneGraph.Enable(this);
                else SceneGraph.Disable(this);
            }
        }
    }

    /// <summary>Base of the game's scripts; the engine finds their messages (Awake, Update ...) by name.</summary>
    public class MonoBehaviour : Behaviour
    {
    }
}
