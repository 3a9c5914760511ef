// Stand-in for UnityEngine.Events (UnityEvent, UnityEvent<T..>, UnityAction) and UnityEditor.Events.UnityEventTools: persistent
// calls (what a scene serializes; Instantiate copies them) and runtime listeners (AddListener); Invoke runs persistent calls first.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_PersistentCalls = new();
        [NoCopy] internal List<Delegate> m_Calls = new();
        public int GetPersistentEventCount() => m_PersistentCalls.Count;
        public void RemoveAllListeners() => m_Calls.Clear();
        protected void Call(params object[] args)
        {
            foreach (var d in m_PersistentCalls.Concat(m_Calls).ToArray())
                try { d.DynamicInvoke(args); } catch (System.Reflection.TargetInvocationException e) { Host.Error(e.InnerException); }
        }
    }
    [Serializable] public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public void Invoke() => Call();
    }
    [Serializable] public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void Invoke(T0 arg0) => Call(arg0);
    }
    /// <summary>
    /// Unlike Unity's UnityEvent&lt;T0, T1&gt;, this class has no AddListener.
    /// </summary>
    [Serializable] public class UnityEvent<T0, T1> : UnityEventBase { public void Invoke(T0 arg0, T1 arg1) => Call(arg0, arg1); }
}

namespace UnityEditor.Events
{
    // What the inspector does when a call is wired on an event: a persistent call, which the scene keeps.
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEngine.Events.UnityEvent unityEvent, UnityEngine.Events.UnityAction call) => unityEvent.m_PersistentCalls.Add(call);
        public static void AddPersistentListener<T0>(UnityEngine.Events.UnityEvent<T0> unityEvent, UnityEngine.Events.UnityAction<T0> call) => unityEvent.m_PersistentCalls.Add(call);
    }
}
