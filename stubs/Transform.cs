// Stand-in for Unity: UnityEngine.Transform / RectTransform — parent and child order, local and world position
// (parent's position plus local, no rotation or scale), scale, Euler angles, anchoredPosition.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // keeps the local values (position, scale, angles)
        public void SetParent(Transform p) { Engine.Reparent(this, p); }

        public void SetAsLastSibling()
        {
            if (parentT != null) { parentT.children.Remove(this); parentT.children.Add(this); }
            else if (Engine.roots.Remove(go)) Engine.roots.Add(go);
        }

        // direct children by name, "a/b" for deeper levels; inactive children included
        public Transform Find(string path)
        {
            Transform cur = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in cur.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
