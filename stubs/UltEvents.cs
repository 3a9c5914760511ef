// Stand-in for UltEvents: serialized persistent calls (AddPersistentCall, copied by Instantiate) plus DynamicCalls (+=, -=);
// Invoke runs persistent calls first, then dynamic ones.
using System;
using System.Collections.Generic;
using UnityEngine;
namespace UltEvents
{
    [Serializable]
    public sealed class PersistentCall
    {
        internal Delegate method;
        public PersistentCall() { }
        public PersistentCall(Delegate method) { this.method = method; }
        public UnityEngine.Object Target => method?.Target as UnityEngine.Object;
        public string MethodName => method?.Method.Name;
        public object Invoke(params object[] args)
        {
            try { return method?.DynamicInvoke(method.Method.GetParameters().Length == 0 ? null : args); }
            catch (System.Reflection.TargetInvocationException e) { Host.Error(e.InnerException); return null; }
        }
    }

    [Serializable]
    public abstract class UltEventBase
    {
        internal List<PersistentCall> _PersistentCalls = new List<PersistentCall>();
        public List<PersistentCall> PersistentCallsList => _PersistentCalls;
        public PersistentCall AddPersistentCall(Delegate method) { var c = new PersistentCall(method); _PersistentCalls.Add(c); return c; }
        public void RemovePersistentCall(Delegate method) => _PersistentCalls.RemoveAll(c => Equals(c.method, method));
        public abstract bool HasCalls { get; }
        public virtual void Clear() => _PersistentCalls.Clear();
        internal void InvokePersistent(params object[] args) { foreach (var c in _PersistentCalls.ToArray()) c.Invoke(args); }
        internal static void Run(Delegate d, params object[] args)
        {
            if (d == null) return;
            foreach (var x in d.GetInvocationList())
                try { x.DynamicInvoke(args); } catch (System.Reflection.TargetInvocationException e) { Host.Error(e.InnerException); }
        }
    }

    [Serializable]
    public class UltEvent : UltEventBase
    {
        public event Action DynamicCalls;
        public override bool HasCalls => _PersistentCalls.Count > 0 || DynamicCalls != null;
        public virtual void Invoke() { InvokePersistent(); Run(DynamicCalls); }
        public override void Clear() { base.Clear(); DynamicCalls = null; }
        public static UltEvent operator +(UltEvent e, Action method) { e ??= new UltEvent(); e.DynamicCalls += method; return e; }
        public static UltEvent operator -(UltEvent e, Action method) { if (e != null) e.DynamicCalls -= method; return e; }
    }

    [Serializable]
    public class UltEvent<T0> : UltEventBase
    {
        public event Action<T0> DynamicCalls;
        public override bool HasCalls => _PersistentCalls.Count > 0 || DynamicCalls != null;
        public virtual void Invoke(T0 parameter0) { InvokePersistent(parameter0); Run(DynamicCalls, parameter0); }
        public override void Clear() { base.Clear(); DynamicCalls = null; }
        public static UltEvent<T0> operator +(UltEvent<T0> e, Action<T0> method) { e ??= new UltEvent<T0>(); e.DynamicCalls += method; return e; }
        public static UltEvent<T0> operator -(UltEvent<T0> e, Action<T0> method) { if (e != null) e.DynamicCalls -= method; return e; }
    }

    [Serializable]
    public class UltEvent<T0, T1> : UltEventBase
    {
        public event Action<T0, T1> DynamicCalls;
        public override bool HasCalls => _PersistentCalls.Count > 0 || DynamicCalls != null;
        public virtual void Invoke(T0 parameter0, T1 parameter1) { InvokePersistent(parameter0, parameter1); Run(DynamicCalls, parameter0, parameter1); }
        public override void Clear() { base.Clear(); DynamicCalls = null; }
        public static UltEvent<T0, T1> operator +(UltEvent<T0, T1> e, Action<T0, T1> method) { e ??= new UltEvent<T0, T1>(); e.DynamicCalls += method; return e; }
        public static UltEvent<T0, T1> operator -(UltEvent<T0, T1> e, Action<T0, T1> method) { if (e != null) e.DynamicCalls -= method; return e; }
    }
}
