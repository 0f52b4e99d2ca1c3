// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction). Unity itself is not here.
// Runtime listeners (AddListener) are not copied by Instantiate; persistent listeners stand for the
// inspector wiring of scenes and prefabs and are re-targeted onto the clone.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase : IEngineCloneable
    {
        sealed class PersistentCall
        {
            public Object target;
            public string methodName;
            public object[] args;
        }

        readonly List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        internal readonly List<Delegate> m_Calls = new List<Delegate>();

        /// <summary>Inspector wiring: calls the public method <paramref name="methodName"/> of
        /// <paramref name="target"/> with <paramref name="args"/> (with none, an event's own argument
        /// goes to a one-parameter method).</summary>
        public void AddPersistentListener(Object target, string methodName, params object[] args)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, args = args ?? new object[0] });
        }

        public void RemoveAllListeners() { m_Calls.Clear(); }

        internal void InvokePersistent(bool hasArg, object arg)
        {
            foreach (var c in m_PersistentCalls.ToArray())
            {
                if (c.target == null) continue;
                object[] args = c.args;
                MethodInfo m = null;
                if (args.Length == 0 && hasArg)
                {
                    m = Find(c.target, c.methodName, 1);
                    if (m != null) args = new[] { arg };
                }
                if (m == null) m = Find(c.target, c.methodName, args.Length);
                if (m == null) throw new MissingMethodException(c.target.GetType().Name, c.methodName);
                try { m.Invoke(c.target, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        /// <summary>
        /// Matches on name and parameter count only and takes the first public instance method
        /// found, whereas Unity's persistent calls are bound to a method with the exact parameter
        /// types.
        /// </summary>
        static MethodInfo Find(Object target, string name, int parameters)
        {
            foreach (var m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                if (m.Name == name && m.GetParameters().Length == parameters) return m;
            return null;
        }

        object IEngineCloneable.EngineClone(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var c in m_PersistentCalls)
            {
                var args = new object[c.args.Length];
                for (int i = 0; i < args.Length; i++) args[i] = c.args[i] is Object o ? remap(o) : c.args[i];
                copy.m_PersistentCalls.Add(new PersistentCall { target = ReferenceEquals(c.target, null) ? null : remap(c.target), methodName = c.methodName, args = args });
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }

        public void Invoke()
        {
            InvokePersistent(false, null);
            foreach (var d in m_Calls.ToArray()) ((UnityAction)d)();
        }
    }

    /// <summary>
    /// This stub declares no AddListener or RemoveListener, unlike Unity's UnityEvent&lt;T0&gt;, so
    /// through this class only persistent listeners can be added to it.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            InvokePersistent(true, arg0);
            foreach (var d in m_Calls.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
