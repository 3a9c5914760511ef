// Stand-in for UnityEngine.MonoBehaviour, Coroutine and the yield instructions: coroutines stepped by the host frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    [NoCopy] internal bool awoken, started, live;
    public static void print(object message) => Debug.Log(message);
    /// <summary>
    /// Only the IEnumerator form exists here; Unity's StartCoroutine also takes a method name, and
    /// Unity's MonoBehaviour also has Invoke and CancelInvoke, which this stub lacks.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (destroyed || !go.activeInHierarchy) { Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!"); return null; }
        var c = new Coroutine(this, routine); Host.coroutines.Add(c); c.Step(); return c;
    }
    /// <summary>
    /// Only a Coroutine handle is taken here; Unity's StopCoroutine also accepts an IEnumerator or
    /// a method name.
    /// </summary>
    public void StopCoroutine(Coroutine routine) => routine.done = true;
    public void StopAllCoroutines() { foreach (var c in Host.coroutines) if (c.owner == this) c.done = true; }
}

public class YieldInstruction { }

// Runs as Unity: the first step inside StartCoroutine; a nested IEnumerator runs at once as a sub-coroutine.
public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    readonly Stack<IEnumerator> stack = new();
    internal bool done, endOfFrame;
    int frame; double until, untilReal; Coroutine wait;
    internal Coroutine(MonoBehaviour owner, IEnumerator r) { this.owner = owner; stack.Push(r); }
    internal bool Ready(bool eof) => !done && endOfFrame == eof && (eof || frame <= Time.frames) && Time.t >= until - 1e-6 && Time.ut >= untilReal - 1e-6 && (wait == null || wait.done);
    internal void Step()
    {
        endOfFrame = false; wait = null; until = untilReal = 0; frame = Time.frames + 1;
        while (!done)
        {
            var top = stack.Peek(); bool moved;
            try { moved = top.MoveNext(); }
            catch (Exception e) { Host.Error(e); done = true; return; }
            if (!moved) { stack.Pop(); done = stack.Count == 0; continue; }
            switch (top.Current)
            {
                case WaitForSeconds w: until = Time.t + w.seconds; return;
                case WaitForSecondsRealtime w: untilReal = Time.ut + w.seconds; return;
                case WaitForEndOfFrame: endOfFrame = true; return;
                case Coroutine c: if (!c.done) wait = c; return;
                case IEnumerator e: stack.Push(e); continue;
                default: return;
            }
        }
    }
}

public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public sealed class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
public sealed class WaitForEndOfFrame : YieldInstruction { }
