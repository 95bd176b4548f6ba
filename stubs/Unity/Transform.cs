// Stand-in for the Unity engine's Transform and RectTransform, written for this project from its calls; not
// Unity's code. Positions are plain offsets: world position = parent's world position + localPosition (rotation
// and scale are kept as values but do not move children).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Place of an object and its children. Every object's transform is a RectTransform here.</summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Vector3 euler;
        internal Vector3 scale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        /// <summary>Moves this object under p (last child), or to the roots when p is null. The old and the new
        /// parent's components get OnTransformChildrenChanged.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (IsDead(p)) p = null;
            if (ReferenceEquals(p, parentT)) return;
            for (Transform t = p; t != null; t = t.parentT)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: a transform cannot be put under its own child");
                    return;
                }
            }
            GameObject g = go;
            Vector3 world = position;
            bool wasActive = g.activeInHierarchy;
            Transform old = parentT;

            if (old != null) SceneGraph.RemoveRef(old.children, this);
            else SceneGraph.RemoveRef(SceneGraph.roots, g);
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (g.inScene && !g.destroyed) SceneGraph.roots.Add(g);
            if (worldPositionStays) position = world;

            if (old != null) SceneGraph.ChildrenChanged(old);
            if (p != null) SceneGraph.ChildrenChanged(p);
            if (g.inScene && !g.destroyed)
            {
                bool nowActive = g.activeInHierarchy;
                if (nowActive && !wasActive) SceneGraph.Activate(g);
                else if (wasActive && !nowActive) SceneGraph.Deactivate(g);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A descendant by a path of child names ("a/b"), inactive ones too; null when missing.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.go.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.position + localPos; }
            set { localPos = parentT == null ? value : value - parentT.position; }
        }

        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 TransformPoint(Vector3 point) { return position + point; }

        /// <summary>Moves this object among its siblings; the parent's components get OnTransformChildrenChanged.</summary>
        public void SetSiblingIndex(int index)
        {
            if (parentT == null)
            {
                Move(SceneGraph.roots, go, index);
                return;
            }
            if (Move(parentT.children, this, index)) SceneGraph.ChildrenChanged(parentT);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        private static bool Move<T>(List<T> list, T item, int index) where T : class
        {
            int from = SceneGraph.IndexOfRef(list, item);
            if (from < 0) return false;
            if (index < 0) index = 0;
            if (index > list.Count - 1) index = list.Count - 1;
            if (index == from) return false;
            list.RemoveAt(from);
            list.Insert(index, item);
            return true;
        }
    }

    /// <summary>A Transform with a size (UI element).</summary>
    public class RectTransform : Transform
    {
        internal Vector2 size;

        internal RectTransform() { }

        public Vector2 sizeDelta
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>The rectangle around the pivot (the centre): its size is sizeDelta.</summary>
        public Rect rect { get { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }
    }
}
