// Stand-in for the game engine: the base of every engine object, with clone, destroy and the engine's null test.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value ?? ""; }

        // A destroyed object compares equal to null, as in the engine.
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>Clones the whole hierarchy at the scene root, named NAME(Clone).</summary>
        public static GameObject Instantiate(GameObject original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original);
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            // Only GameObjects and components are queued; any other Object is marked destroyed at
            // once, whereas Unity delays every Destroy until after the current Update loop.
            if (obj is GameObject || obj is Component) Engine.QueueDestroy(obj);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            if (go.transform.parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            go.keepOnLoad = true;
        }
    }

    /// <summary>Copies a hierarchy: new objects, new component instances, copied fields, references remapped.</summary>
    static class Cloner
    {
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CloneObject(original, null, map, pairs);
            Transform t = root.transform, src = original.transform;
            t.localPosition = src.position;
            t.localRotation = src.rotation;
            t.localScale = src.localScale;
            root.name = original.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            Engine.WakeCreated(root);
            return root;
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map,
            List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform is RectTransform);
            go.tag = src.tag;
            go.activeSelfFlag = src.activeSelf;
            go.keepOnLoad = false;
            map[src] = go;
            Transform t = go.transform, st = src.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (parent != null) t.AttachTo(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = go.AttachNew(c.GetType(), wake: false);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in st.children.ToArray())
                CloneObject(child.gameObject, t, map, pairs);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = Engine.IsEngineType(from.GetType());
            for (Type type = from.GetType(); type != null && type != typeof(Component) && type != typeof(Behaviour)
                 && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                // For scripts, only public fields of primitive, enum, struct, string,
                // engine-object or one-dimensional array type are copied; Unity also copies
                // private [SerializeField] fields and List<T> fields, and leaves out
                // [NonSerialized] ones.
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
                if (engineType) flags |= BindingFlags.NonPublic;
                foreach (FieldInfo f in type.GetFields(flags))
                {
                    if (f.IsInitOnly || (!engineType && !Copyable(f.FieldType))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static bool Copyable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
            return t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object to) ? to : o;
            if (value is Array a && a.Rank == 1)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
