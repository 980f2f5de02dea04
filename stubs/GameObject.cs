// Stand-in for Unity: UnityEngine.GameObject — scene objects with active flags, components and searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly RectTransform rt;
        internal bool self = true;   // activeSelf
        internal bool live;          // active in hierarchy and in the scene (life-cycle state)
        internal bool asset;         // part of a Resources prefab: never in the scene
        internal bool dying;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every GameObject gets a RectTransform in this stub, including ones made with new
            // GameObject(), whereas in Unity a plain GameObject gets a Transform and only UI
            // objects get a RectTransform.
            rt = new RectTransform();
            rt.go = this;
            comps.Add(rt);
            if (inScene) { Engine.roots.Add(this); live = true; }
        }

        public Transform transform { get { return rt; } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return ChainActive && !asset; } }

        internal bool ChainActive { get { return self && (rt.parentT == null || rt.parentT.go.ChainActive); } }
        internal bool InScene
        {
            get
            {
                Transform r = rt;
                while (r.parentT != null) r = r.parentT;
                return !r.go.destroyed && Engine.roots.Contains(r.go);
            }
        }

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return rt;
            var c = AddRaw(type);
            if (live && c is MonoBehaviour mb) Engine.Sync(mb);
            return c;
        }

        // creates and attaches a component without life-cycle calls (Instantiate / prefab loading)
        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var res = new List<T>();
            // the object itself always counts (even when inactive); below it only active objects unless asked
            var gos = new List<GameObject> { this };
            foreach (var ch in rt.children) ch.go.Walk(gos, includeInactive);
            foreach (var g in gos)
                foreach (var c in g.comps)
                    if (c is T t) res.Add(t);
            return res.ToArray();
        }

        // pre-order depth-first, the object itself first; skips inactive subtrees unless asked
        internal void Walk(List<GameObject> list, bool includeInactive)
        {
            if (!includeInactive && !self) return;
            list.Add(this);
            foreach (var ch in rt.children) ch.go.Walk(list, includeInactive);
        }

        /// <summary>
        /// The name is compared only as a whole object name, so a path such as "Canvas/Panel"
        /// matches only an object with that literal name, whereas Unity's GameObject.Find walks the
        /// hierarchy when the name contains '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var r in Engine.roots.ToArray())
            {
                var list = new List<GameObject>();
                r.Walk(list, false);
                foreach (var g in list) if (g.name == name) return g;
            }
            return null;
        }
    }
}
