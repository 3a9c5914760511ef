// Stand-in for UnityEngine.Events (UnityEvent, UnityEvent<T..>, UnityAction) and UnityEditor.Events.UnityEventTools: persistent
// calls (what a scene serializes; copied by Instantiate) and runtime listeners (AddListener), invoked persistent first.
using System;
using System.Collections.Generic;
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_PersistentCalls = new List<Delegate>();
        [NoCopy] internal List<Delegate> m_Calls = new List<Delegate>();
        public int GetPersistentEventCount() => m_PersistentCalls.Count;
        public Object GetPersistentTarget(int index) => m_PersistentCalls[index].Target as Object;
        public string GetPersistentMethodName(int index) => m_PersistentCalls[index].Method.Name;
        public void RemoveAllListeners() => m_Calls.Clear();
        internal void Add(Delegate d) => m_Calls.Add(d);
        internal void Remove(Delegate d) => m_Calls.Remove(d);
        internal void Call(params object[] args)
        {
            var all = new List<Delegate>(m_PersistentCalls); all.AddRange(m_Calls ?? new List<Delegate>());
            foreach (var d in all)
            {
                try { d.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e) { Host.Error(e.InnerException); }
            }
        }
    }
    [Serializable] public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Call();
    }
    [Serializable] public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => Call(arg0);
    }
    [Serializable] public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1) => Call(arg0, arg1);
    }
    [Serializable] public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) => Call(arg0, arg1, arg2);
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;
    // What the inspector does when a call is wired on an event: adds a persistent call, which the scene keeps.
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) => unityEvent.m_PersistentCalls.Add(call);
        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call) => unityEvent.m_PersistentCalls.Add(call);
        public static void AddPersistentListener<T0, T1>(UnityEvent<T0, T1> unityEvent, UnityAction<T0, T1> call) => unityEvent.m_PersistentCalls.Add(call);
        public static void RemovePersistentListener(UnityEventBase unityEvent, int index) => unityEvent.m_PersistentCalls.RemoveAt(index);
    }
}
