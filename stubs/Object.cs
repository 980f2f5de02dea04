// Stand-in for Unity: UnityEngine.Object — name, "destroyed equals null" semantics, Instantiate (deep copy of a
// GameObject hierarchy with its serialized component fields), Destroy and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        // if (obj) — true while the object exists and has not been destroyed
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Cloner.Clone(original, parent); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target) { }   // one scene only: nothing to do

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    // What Unity's serializer would keep: public / [SerializeField] instance fields of serializable types.
    internal static class Ser
    {
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        internal static List<FieldInfo> Fields(Type type)
        {
            lock (cache)
            {
                if (cache.TryGetValue(type, out var list)) return list;
                var chain = new List<Type>();
                for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                     && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) chain.Insert(0, t);
                list = new List<FieldInfo>();
                foreach (var t in chain)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                            && IsSerializable(f.FieldType)) list.Add(f);
                cache[type] = list;
                return list;
            }
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(UnityEventBase).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            // Nested collections such as List<int[]> or List<List<int>> pass this check, because
            // the element test recurses, whereas Unity's serializer skips fields of nested
            // collection types.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }
    }

    // Instantiate: copies objects, then serialized fields, remapping references that point inside the copied hierarchy.
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // A non-GameObject original, such as a ScriptableObject, gets a member-wise copy,
                // so its lists and other reference fields stay shared with the original, whereas
                // Unity's Instantiate gives the copy its own serialized data.
                var o = original.ShallowCopy();
                o.name = original.name + "(Clone)";
                return (T)o;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var copy = CopyTree(src, map, pairs);
            copy.name = src.name + "(Clone)";
            foreach (var p in pairs)
                foreach (var f in Ser.Fields(p.Key.GetType()))
                    f.SetValue(p.Value, Copy(f.GetValue(p.Key), map));
            Engine.Place(copy, parent);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var d = new GameObject(s.name, false);
            d.self = s.self;
            d.rt.localPosition = s.rt.localPosition;
            d.rt.localScale = s.rt.localScale;
            d.rt.localEulerAngles = s.rt.localEulerAngles;
            map[s] = d;
            map[s.rt] = d.rt;
            foreach (var c in s.comps)
            {
                if (c is Transform) continue;
                var n = d.AddRaw(c.GetType());
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var ch in s.rt.children)
            {
                var cc = CopyTree(ch.go, map, pairs);
                cc.rt.parentT = d.rt;
                d.rt.children.Add(cc.rt);
            }
            return d;
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList l)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in l) nl.Add(Copy(x, map));
                return nl;
            }
            var n = Ser.New(t);
            foreach (var f in Ser.Fields(t)) f.SetValue(n, Copy(f.GetValue(v), map));
            return n;
        }
    }
}
