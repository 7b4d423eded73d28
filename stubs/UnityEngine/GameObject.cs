// Stand-in for the game engine: game objects, their components, activation and tag search.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            transformRef = rectTransform ? new RectTransform() : new Transform();
            transformRef.go = this;
            components.Add(transformRef);
            Engine.Register(this);
        }

        public Transform transform => transformRef;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, and null becomes "Untagged"; Unity throws a
        /// UnityException when the tag is not defined in its tag list.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value ?? "Untagged"; }
        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = transformRef; t is not null; t = t.parentT)
                    if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }

        /// <summary>Turning an object on wakes it and the children that come on with it; off disables them.</summary>
        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Engine.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(T) == typeof(RectTransform)) return (T)(Component)MakeRectTransform();
            if (typeof(T) == typeof(Transform)) return (T)(Component)transformRef;
            return (T)AttachNew(typeof(T), wake: true);
        }

        /// <summary>First component assignable to T, the Transform included; null when none.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed) return found;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        /// <summary>The first active object carrying the tag, in scene order; null when none.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An unknown tag just finds no object here, so this gives null and the array form
            // gives an empty array; Unity throws a UnityException for a tag that is not defined.
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Every active object carrying the tag, in scene order.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.SceneOrder(activeOnly: true).FindAll(go => go.tag == tag).ToArray();

        internal Component AttachNew(Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.RegisterComponent(c);
            if (wake && c is MonoBehaviour b && activeInHierarchy && !Engine.building) Engine.Enable(b);
            return c;
        }

        // Swaps the Transform for a RectTransform with the same parent, children and local values.
        RectTransform MakeRectTransform()
        {
            if (transformRef is RectTransform existing) return existing;
            Transform old = transformRef;
            var rt = new RectTransform { go = this };
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.parentT = old.parentT;
            if (old.parentT is not null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (Transform child in old.children)
            {
                child.parentT = rt;
                rt.children.Add(child);
            }
            old.children.Clear();
            old.parentT = null;
            old.destroyed = true;
            components[components.IndexOf(old)] = rt;
            transformRef = rt;
            return rt;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transformRef;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
    }

    public class Behaviour : Component { }
}
