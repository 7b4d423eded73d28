// Stand-in for the game engine: Invoke timers and coroutines on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Scheduler
    {
        const double Epsilon = 1e-6;

        sealed class Timer
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;       // < 0: once
            internal int frame;        // frame it was (re)scheduled in; fires on a later one
            internal long order;
            internal bool done;
        }

        sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal double resumeAt;
            internal int resumeFrame;
            internal bool done;
        }

        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static long nextOrder;

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            if (owner.destroyed) return;
            timers.Add(new Timer
            {
                owner = owner, method = method, due = Time.Now + delay, rate = rate,
                frame = Engine.frameCount, order = ++nextOrder,
            });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (Timer t in timers)
                if (ReferenceEquals(t.owner, owner) && (method == null || t.method == method)) t.done = true;
            timers.RemoveAll(t => t.done);
        }

        /// <summary>Fires the timers due now, earliest first; one set during this phase waits for a later frame.</summary>
        internal static void RunInvokes()
        {
            double now = Time.Now;
            int frame = Engine.frameCount;
            var due = timers.FindAll(t => !t.done && !t.owner.destroyed && t.frame < frame && t.due <= now + Epsilon);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (Timer t in due)
            {
                if (t.done || t.owner.destroyed) continue;
                if (t.rate < 0) t.done = true;
                else
                {
                    t.due += t.rate;
                    t.frame = frame;
                }
                MethodInfo m = Messages.Find(t.owner.GetType(), t.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                    continue;
                }
                try { m.Invoke(t.owner, BindingFlags.DoNotWrapExceptions, null, null, null); }
                catch (Exception e) { Messages.Report(e); }
            }
            timers.RemoveAll(t => t.done || t.owner.destroyed);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                Messages.Report(e);
                more = false;
            }
            if (!more) r.done = true;
            if (r.done) return;
            r.resumeFrame = Engine.frameCount + 1;
            // Only WaitForSeconds delays the resume here, and any other yielded value resumes on
            // the next frame. That includes a nested IEnumerator or Coroutine, which Unity waits
            // on until it finishes.
            r.resumeAt = r.body.Current is WaitForSeconds w ? Time.Now + w.seconds : double.NegativeInfinity;
        }

        internal static void StopRoutines(MonoBehaviour owner, IEnumerator body)
        {
            foreach (Routine r in routines)
                if (ReferenceEquals(r.owner, owner) && (body == null || ReferenceEquals(r.body, body))) r.done = true;
        }

        /// <summary>Resumes the coroutines due now, in the order they were started.</summary>
        internal static void RunRoutines()
        {
            double now = Time.Now;
            int frame = Engine.frameCount;
            foreach (Routine r in routines.ToArray())
                if (!r.done && !r.owner.destroyed && r.resumeFrame <= frame && r.resumeAt <= now + Epsilon) Step(r);
            Compact();
        }

        internal static void Compact()
        {
            timers.RemoveAll(t => t.done || t.owner.destroyed);
            routines.RemoveAll(r => r.done || r.owner.destroyed);
        }

        internal static void Reset()
        {
            timers.Clear();
            routines.Clear();
        }
    }
}
