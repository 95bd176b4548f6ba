// Stand-in for the Unity engine's scene bookkeeping and script messages (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy, OnTransformChildrenChanged, OnApplicationQuit), activation and end-of-frame Destroy, written for this
// project from its calls; not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SceneGraph
    {
        /// <summary>Scene objects with no parent, in creation order.</summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();
        /// <summary>Components of scene objects, in creation order (the Update order).</summary>
        internal static readonly List<Component> live = new List<Component>();
        private static readonly List<Behaviour> pendingStarts = new List<Behaviour>();
        private static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // ---- messages ----

        /// <summary>Calls the message method of that name (any access level, base types too) if the type has one.
        /// An exception is logged and the run goes on.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = FindMessage(c.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                      BindingFlags.DeclaredOnly))
                {
                    if (m.Name != message || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != argCount) continue;
                    // A one-parameter method is matched only when that parameter is a bool, and
                    // its parameter count must equal the argument count. Unity's own message
                    // lookup is looser: it calls, for example, OnCollisionEnter whether that
                    // method is declared with a Collision parameter or with none.
                    if (argCount == 1 && ps[0].ParameterType != typeof(bool)) continue;
                    found = m;
                    break;
                }
                if (found != null) break;
            }
            messages[(type, message)] = found;
            return found;
        }

        // ---- activation ----

        /// <summary>Awake/OnEnable for what became active under g, parent first.</summary>
        internal static void Activate(GameObject g)
        {
            if (g.destroyed || !g.inScene || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                if (!g.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform child in g.rectTransform.children.ToArray())
                if (child.go.active) Activate(child.go);
        }

        /// <summary>Awake (once) then OnEnable of one component of an active scene object.</summary>
        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b) Enable(b);
        }

        /// <summary>OnEnable when the behaviour is enabled, awoken and active, and not yet enabled; Start is queued.</summary>
        internal static void Enable(Behaviour b)
        {
            if (b.destroyed || b.onEnabled || !b.enabledFlag || !b.awoken || !b.go.inScene || !b.go.activeInHierarchy) return;
            b.onEnabled = true;
            Send(b, "OnEnable");
            if (!b.started && !b.startPending)
            {
                b.startPending = true;
                pendingStarts.Add(b);
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.onEnabled) return;
            b.onEnabled = false;
            Send(b, "OnDisable");
        }

        /// <summary>OnDisable for what is no longer active under g.</summary>
        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && !g.activeInHierarchy) Disable(b);
            foreach (Transform child in g.rectTransform.children.ToArray())
                Deactivate(child.go);
        }

        /// <summary>OnTransformChildrenChanged to the components of an active scene object.</summary>
        internal static void ChildrenChanged(Transform parent)
        {
            GameObject g = parent.go;
            if (g.destroyed || !g.inScene || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c.awoken && !c.destroyed) Send(c, "OnTransformChildrenChanged");
        }

        // ---- frame ----

        /// <summary>Start for every queued behaviour still enabled and active; again until none is queued.</summary>
        internal static void RunStarts()
        {
            while (pendingStarts.Count > 0)
            {
                Behaviour[] batch = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (Behaviour b in batch)
                {
                    b.startPending = false;
                    if (b.destroyed || b.started || !b.onEnabled) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        internal static void RunUpdates()
        {
            foreach (Component c in live.ToArray())
                if (c is Behaviour b && b.started && b.onEnabled && !b.destroyed) Send(b, "Update");
        }

        internal static void SendToAll(string message)
        {
            foreach (Component c in live.ToArray())
                if (!c.destroyed) Send(c, message);
        }

        // ---- destroy ----

        internal static void Destroy(Object obj)
        {
            if (Object.IsDead(obj)) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroy: a Transform cannot be destroyed; destroy its GameObject");
                return;
            }
            foreach (Object o in pendingDestroys)
                if (ReferenceEquals(o, obj)) return;
            pendingDestroys.Add(obj);
        }

        /// <summary>End of frame: the objects given to Destroy go (and those that their OnDestroy destroys).</summary>
        internal static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject g) DestroyGameObject(g);
                    else if (o is Component c) DestroyComponent(c);
                    else o.destroyed = true;
                }
            }
            live.RemoveAll(c => c.destroyed);
        }

        private static void DestroyGameObject(GameObject g)
        {
            List<GameObject> all = new List<GameObject>();
            Collect(g, all);
            foreach (GameObject x in all)
                foreach (Component c in x.components.ToArray())
                    if (c is Behaviour b) Disable(b);
            foreach (GameObject x in all)
                foreach (Component c in x.components.ToArray())
                    if (c.awoken && !c.destroyed && x.inScene) Send(c, "OnDestroy");

            Transform parent = g.rectTransform.parentT;
            if (parent != null) RemoveRef(parent.children, g.rectTransform);
            else RemoveRef(roots, g);
            g.rectTransform.parentT = null;
            foreach (GameObject x in all)
            {
                x.destroyed = true;
                foreach (Component c in x.components) c.destroyed = true;
            }
            if (parent != null) ChildrenChanged(parent);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b) Disable(b);
            if (c.awoken && c.go.inScene) Send(c, "OnDestroy");
            RemoveRef(c.go.components, c);
            c.destroyed = true;
        }

        private static void Collect(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (Transform child in g.rectTransform.children) Collect(child.go, all);
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = IndexOfRef(list, item);
            if (i >= 0) list.RemoveAt(i);
        }

        internal static int IndexOfRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++)
                if (ReferenceEquals(list[i], item)) return i;
            return -1;
        }

        /// <summary>Drops every scene object at once, with no messages.</summary>
        internal static void Reset()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject r in roots) Collect(r, all);
            foreach (GameObject x in all)
            {
                x.destroyed = true;
                foreach (Component c in x.components) c.destroyed = true;
            }
            foreach (Component c in live) c.destroyed = true;
            roots.Clear();
            live.Clear();
            pendingStarts.Clear();
            pendingDestroys.Clear();
        }
    }
}
