// Stand-in for the Unity engine's Object.Instantiate (copying a hierarchy with its serialized fields), written for
// this project from its calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Copies the hierarchy with no messages, puts it into the scene (last child of parent, or a root): the parent
        /// gets one OnTransformChildrenChanged, then the copy, if active, gets Awake/OnEnable parent first.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (Object.IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component comp) source = comp.go;
            if (source == null) throw new ArgumentException("Instantiate copies a GameObject or a component, not " + original.GetType().Name);
            if (Object.IsDead(parent)) parent = null;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(source, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);

            bool inScene = parent == null || parent.go.inScene;
            if (inScene) Register(copy);
            if (parent != null)
            {
                copy.rectTransform.parentT = parent;
                parent.children.Add(copy.rectTransform);
                SceneGraph.ChildrenChanged(parent);
            }
            else
            {
                SceneGraph.roots.Add(copy);
            }
            if (inScene) SceneGraph.Activate(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.active = source.active;
            RectTransform st = source.rectTransform, ct = copy.rectTransform;
            // The source's local position, rotation and scale are copied as they are, even when a
            // child object is copied into a new root; Unity's Instantiate without a parent keeps
            // the original's world position and rotation instead.
            ct.localPos = st.localPos;
            ct.euler = st.euler;
            ct.scale = st.scale;
            ct.size = st.size;
            map[source] = copy;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                copy.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in source.rectTransform.children)
            {
                GameObject childCopy = CopyTree(child.go, map, pairs);
                childCopy.rectTransform.parentT = ct;
                ct.children.Add(childCopy.rectTransform);
            }
            return copy;
        }

        private static void Register(GameObject g)
        {
            g.inScene = true;
            foreach (Component c in g.components)
                if (!(c is Transform)) SceneGraph.live.Add(c);
            foreach (Transform child in g.rectTransform.children) Register(child.go);
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map));
        }

        /// <summary>Public fields and [SerializeField] ones, of serializable types, declared on the type and its bases.</summary>
        private static FieldInfo[] SerializedFields(Type type)
        {
            if (serializedFields.TryGetValue(type, out FieldInfo[] cached)) return cached;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (IsSerializable(f.FieldType)) list.Add(f);
                }
            }
            cached = list.ToArray();
            serializedFields[type] = cached;
            return cached;
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }

        private static bool IsSerializableElement(Type t)
        {
            // Only these element types, and lists and one-dimensional arrays of them, are copied.
            // A field of a [Serializable] class or struct, or of a type such as Quaternion, Rect
            // or Vector4, keeps the value the copy's constructor gave it, where Unity would copy
            // it.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3) ||
                   t == typeof(Color) || t == typeof(AnimationCurve) || typeof(Object).IsAssignableFrom(t);
        }

        /// <summary>Values are copied; references into the copied hierarchy point at the copy; arrays and lists are new.
        /// (AnimationCurve is immutable here, so the copy shares it.)</summary>
        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array n = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) n.SetValue(Copy(array.GetValue(i), map), i);
                return n;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) n.Add(Copy(item, map));
                return n;
            }
            return value;
        }
    }
}
