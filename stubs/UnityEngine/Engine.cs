// Stand-in for the game engine: the world's objects, activation messages, scene builds and the frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();        // creation order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // order added
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool building;       // a scene builder is running: no messages
        internal static int frameCount;
        internal static string pendingScene;
        static List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static List<Action> posted = new List<Action>();
        static bool dirty;

        internal static bool IsEngineType(Type t) =>
            t.Namespace == "UnityEngine" || (t.Namespace?.StartsWith("UnityEngine.") ?? false);

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            else if (c is Collider2D col) Physics2D.colliders.Add(col);
            else if (c is Camera cam) cameras.Add(cam);
        }

        // ---- activation ----

        /// <summary>After an object's own flag or parent changed: wake or disable what changed with it.</summary>
        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive || building) return;
            List<GameObject> subtree = Subtree(go);
            if (now)
            {
                foreach (GameObject g in subtree)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour b) Enable(b);
            }
            else
            {
                foreach (GameObject g in subtree)
                    foreach (Component c in g.components.ToArray())
                        Disable(c);
            }
        }

        internal static void WakeCreated(GameObject root) => ActivationChanged(root, false);

        /// <summary>Awake the first time, then OnEnable, if the object is (still) active.</summary>
        internal static void Enable(MonoBehaviour b)
        {
            if (b.destroyed || !b.go.activeInHierarchy) return;
            Messages m = Messages.Of(b);
            if (!b.awoken)
            {
                b.awoken = true;
                pendingStarts.Add(b);
                m.Awake?.Call(b);
            }
            if (!b.enabledState && !b.destroyed && b.go.activeInHierarchy)
            {
                b.enabledState = true;
                m.OnEnable?.Call(b);
            }
        }

        static void Disable(Component c)
        {
            if (c is Collider2D col) col.contactEpoch++;
            if (c is not MonoBehaviour b || !b.enabledState) return;
            b.enabledState = false;
            Scheduler.StopRoutines(b, null);
            Messages.Of(b).OnDisable?.Call(b);
        }

        static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            void Walk(Transform t)
            {
                list.Add(t.go);
                foreach (Transform child in t.children) Walk(child);
            }
            Walk(root.transformRef);
            return list;
        }

        /// <summary>Depth-first from the roots in creation order.</summary>
        internal static List<GameObject> SceneOrder(bool activeOnly)
        {
            var list = new List<GameObject>();
            void Walk(Transform t)
            {
                if (activeOnly && !t.go.activeSelfFlag) return;
                list.Add(t.go);
                foreach (Transform child in t.children) Walk(child);
            }
            foreach (GameObject go in objects)
                if (!go.destroyed && go.transformRef.parentT is null) Walk(go.transformRef);
            return list;
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object o) => destroyQueue.Add(o);

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            if (o is Component c)
            {
                Disable(c);
                if (c is MonoBehaviour b && b.awoken) Messages.Of(b).OnDestroy?.Call(b);
                c.go.components.Remove(c);
                c.destroyed = true;
                dirty = true;
                return;
            }
            var go = (GameObject)o;
            List<GameObject> subtree = Subtree(go);
            if (go.activeInHierarchy)
                foreach (GameObject g in subtree)
                    foreach (Component comp in g.components.ToArray()) Disable(comp);
            foreach (GameObject g in subtree)
                foreach (Component comp in g.components.ToArray())
                    if (comp is MonoBehaviour b && b.awoken && !b.destroyed) Messages.Of(b).OnDestroy?.Call(b);
            go.transformRef.parentT?.children.Remove(go.transformRef);
            go.transformRef.parentT = null;
            foreach (GameObject g in subtree)
            {
                g.destroyed = true;
                foreach (Component comp in g.components) comp.destroyed = true;
            }
            dirty = true;
        }

        static void RunDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Compact();
        }

        static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            cameras.RemoveAll(c => c.destroyed);
            Physics2D.colliders.RemoveAll(c => c.destroyed);
            pendingStarts.RemoveAll(b => b.destroyed);
            Scheduler.Compact();
        }

        // ---- scenes ----

        /// <summary>Destroys the roots not kept on load, runs the builder, then Awake/OnEnable and Start.</summary>
        internal static void BuildScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
                throw new ArgumentException("No scene registered under the name '" + name + "'.");
            pendingScene = null;
            foreach (GameObject root in SceneOrder(false).FindAll(g => g.transformRef.parentT is null))
                if (!root.keepOnLoad) DestroyNow(root);
            Compact();
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b) Enable(b);
            RunPendingStarts();
        }

        // ---- the frame ----

        static void RunPendingStarts()
        {
            bool progress = true;
            while (progress && pendingStarts.Count > 0)
            {
                progress = false;
                List<MonoBehaviour> batch = pendingStarts;
                pendingStarts = new List<MonoBehaviour>();
                var waiting = new List<MonoBehaviour>();
                foreach (MonoBehaviour b in batch)
                {
                    if (b.destroyed || b.started) continue;
                    if (!b.enabledState || !b.go.activeInHierarchy) { waiting.Add(b); continue; }
                    b.started = true;
                    progress = true;
                    Messages.Of(b).Start?.Call(b);
                }
                waiting.AddRange(pendingStarts);
                pendingStarts = waiting;
            }
        }

        static void Send(MonoBehaviour[] targets, Func<Messages, Handler> pick)
        {
            foreach (MonoBehaviour b in targets)
            {
                if (b.destroyed || !b.started || !b.enabledState || !b.go.activeInHierarchy) continue;
                pick(Messages.Of(b))?.Call(b);
            }
        }

        internal static void Post(Action action) => posted.Add(action);

        internal static void RunFrame()
        {
            frameCount++;
            List<Action> actions = posted;
            posted = new List<Action>();
            foreach (Action a in actions)
            {
                try { a(); }
                catch (Exception e) { Messages.Report(e); }
            }
            Input.BeginFrame();
            Time.BeginFrame(Host.frameTime);
            RunPendingStarts();
            while (Time.NextFixedStep())
            {
                try
                {
                    Send(behaviours.ToArray(), m => m.FixedUpdate);
                    Physics2D.Step();
                }
                finally { Time.EndFixedStep(); }
            }
            RunPendingStarts();
            // This loop sends Update but never LateUpdate, unlike Unity, which also calls
            // LateUpdate on each enabled, started behaviour later in every frame.
            Send(behaviours.ToArray(), m => m.Update);
            Scheduler.RunInvokes();
            Scheduler.RunRoutines();
            // Behaviours made active during this frame start before it ends.
            RunPendingStarts();
            RunDestroys();
            if (pendingScene != null) BuildScene(pendingScene);
        }

        /// <summary>Forgets the world without messages; scene registrations stay.</summary>
        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            cameras.Clear();
            Physics2D.Reset();
            pendingStarts.Clear();
            destroyQueue.Clear();
            posted.Clear();
            pendingScene = null;
            building = false;
            dirty = false;
            frameCount = 0;
            Scheduler.Reset();
        }
    }
}
