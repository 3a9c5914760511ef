// Stand-in for UnityEngine.MonoBehaviour, Coroutine and the yield instructions: coroutines stepped by the host frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NoCopy] internal bool awoken, started, live;
        public bool useGUILayout = true;
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (go == null || destroyed || !go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine); Host.coroutines.Add(c); c.Step(); return c;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Host.Find(GetType(), methodName, value == null ? 0 : 1);
            var r = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            var c = StartCoroutine(r); if (c != null) c.methodName = methodName; return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Host.coroutines) if (c.owner == this && c.stack.Count > 0 && c.stack.ToArray()[c.stack.Count - 1] == routine) c.done = true; }
        public void StopCoroutine(string methodName) { foreach (var c in Host.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in Host.coroutines) if (c.owner == this) c.done = true; }

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.timeAsDouble + time, repeat = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.timeAsDouble + time, repeat = repeatRate });
        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking() => Host.invokes.Exists(i => i.owner == this);
        public bool IsInvoking(string methodName) => Host.invokes.Exists(i => i.owner == this && i.method == methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal string methodName;
        internal int frame; internal double until, untilReal; internal Coroutine wait;
        internal Coroutine(MonoBehaviour owner, IEnumerator r) { this.owner = owner; stack.Push(r); }

        internal bool Ready(bool eof) =>
            !done && endOfFrame == eof && (eof || frame <= Time.frameCount && Time.timeAsDouble >= until - 1e-6 && Time.unscaledTimeAsDouble >= untilReal - 1e-6 && (wait == null || wait.done));

        internal void Step()
        {
            endOfFrame = false; wait = null; until = untilReal = 0; frame = Time.frameCount + 1;
            while (!done)
            {
                var top = stack.Peek(); bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Host.Error(e); done = true; return; }
                if (!moved) { stack.Pop(); if (stack.Count == 0) done = true; continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: until = Time.timeAsDouble + w.m_Seconds; return;
                    case WaitForSecondsRealtime w: untilReal = Time.unscaledTimeAsDouble + w.waitTime; return;
                    case WaitForEndOfFrame _: endOfFrame = true; frame = Host.inEndOfFrame ? Time.frameCount + 1 : Time.frameCount; return;
                    case Coroutine c: if (!c.done) wait = c; return;
                    case IEnumerator e: stack.Push(e); continue;
                    default: return;
                }
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting => false;
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; }
        public override bool keepWaiting => !p();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> p; public WaitWhile(Func<bool> predicate) { p = predicate; }
        public override bool keepWaiting => p();
    }
}
