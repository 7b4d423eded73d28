// Stand-in for the game engine: finds script messages by name and calls them, reporting what they throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A message method of one script type; takes the argument or not.</summary>
    sealed class Handler
    {
        readonly MethodInfo method;
        readonly bool withArg;

        Handler(MethodInfo method) { this.method = method; withArg = method.GetParameters().Length == 1; }

        internal static Handler For(Type type, string name, Type argType)
        {
            MethodInfo m = argType == null ? null : Messages.Find(type, name, 1, argType);
            m ??= Messages.Find(type, name, 0);
            return m == null ? null : new Handler(m);
        }

        /// <summary>Calls the message; an exception is printed and the caller goes on.</summary>
        internal void Call(MonoBehaviour target, object arg = null)
        {
            try
            {
                object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null,
                    withArg ? new[] { arg } : null, null);
                // Any message that returns an IEnumerator is started as a coroutine here, Awake
                // and Update included, whereas Unity runs only some messages, such as Start, as
                // coroutines.
                if (result is IEnumerator routine) target.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Messages.Report(e);
            }
        }
    }

    /// <summary>The messages of one script type, looked up once.</summary>
    sealed class Messages
    {
        internal Handler Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy, OnTriggerEnter2D, OnTriggerStay2D;

        static readonly Dictionary<Type, Messages> byType = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static Messages Of(MonoBehaviour b)
        {
            Type t = b.GetType();
            if (byType.TryGetValue(t, out Messages m)) return m;
            m = new Messages
            {
                Awake = Handler.For(t, "Awake", null),
                OnEnable = Handler.For(t, "OnEnable", null),
                Start = Handler.For(t, "Start", null),
                Update = Handler.For(t, "Update", null),
                FixedUpdate = Handler.For(t, "FixedUpdate", null),
                OnDisable = Handler.For(t, "OnDisable", null),
                OnDestroy = Handler.For(t, "OnDestroy", null),
                OnTriggerEnter2D = Handler.For(t, "OnTriggerEnter2D", typeof(Collider2D)),
                OnTriggerStay2D = Handler.For(t, "OnTriggerStay2D", typeof(Collider2D)),
            };
            byType[t] = m;
            return m;
        }

        /// <summary>An instance method of the script (any access, base types too) taking argCount arguments.</summary>
        internal static MethodInfo Find(Type type, string name, int argCount, Type argType = null)
        {
            if (argCount == 0 && methods.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != argCount) continue;
                    if (argCount == 1 && !ps[0].ParameterType.IsAssignableFrom(argType)) continue;
                    found = m;
                    break;
                }
            if (argCount == 0) methods[(type, name)] = found;
            return found;
        }

        /// <summary>Prints an exception the way the engine's console shows it, then play goes on.</summary>
        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException { InnerException: not null } wrapped) e = wrapped.InnerException;
            // Only the first frame of the stack trace is printed, whereas Unity's console keeps
            // the whole trace.
            Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
            string trace = e.StackTrace;
            if (!string.IsNullOrEmpty(trace)) Console.Out.WriteLine("  " + trace.Split('\n')[0].Trim());
        }
    }
}
