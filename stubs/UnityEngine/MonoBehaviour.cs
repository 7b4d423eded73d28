// Stand-in for the game engine: script components with their timed calls and coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledState, started;

        /// <summary>Calls the method (any access) by name after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Scheduler.AddInvoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Scheduler.AddInvoke(this, methodName, time, Math.Max(0f, repeatRate));

        public void CancelInvoke(string methodName) => Scheduler.CancelInvoke(this, methodName);

        /// <summary>Runs the body at once up to its first yield, then on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Scheduler.StartRoutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!gameObject.activeInHierarchy) return Scheduler.StartRoutine(this, null);
            var routine = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            return Scheduler.StartRoutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine != null) Scheduler.StopRoutines(this, routine);
        }

        public void StopAllCoroutines() => Scheduler.StopRoutines(this, null);
    }

    public sealed class Coroutine
    {
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
